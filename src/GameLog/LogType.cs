/*
 * Log severity levels, numbered from Debug 0 up to Assert 4.
 */
namespace GameLog
{
    public enum LogType
    {
        Debug = 0,
        Info = 1,
        Warn = 2,
        Error = 3,
        Assert = 4
    }
}
