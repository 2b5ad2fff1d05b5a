/*
 * Level-filtered console logging: a message prints only when its LogType's integer value is at
 * least MinLevel's. Both Debug and Info write through UnityEngine.Debug.Log, so they differ only
 * in the level checked.
 */
namespace GameLog
{
    /// <summary>
    /// 分级日志：低于MinLevel的级别不输出
    /// </summary>
    public static class LogCtrl
    {
        public static LogType MinLevel = LogType.Debug;

        private static bool IsPrint(LogType type)
        {
            return (int)type >= (int)MinLevel;
        }

        public static void Debug(string message)
        {
            if (IsPrint(LogType.Debug))
                UnityEngine.Debug.Log(message);
        }

        public static void Info(string message)
        {
            if (IsPrint(LogType.Info))
                UnityEngine.Debug.Log(message);
        }
    }
}
