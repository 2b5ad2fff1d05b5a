/*
 * Result states for a response, from Begin through Success, Fail or Cancel.
 */
namespace cn.sharesdk.unity3d
{
    public enum ResponseState
    {
        Begin = 0,
        Success = 1,
        Fail = 2,
        Cancel = 3
    }
}
