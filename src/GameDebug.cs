/// <summary>
/// 调试输出，受Game.isPrintDebugInfo（是否输出Debug信息）控制
/// </summary>
public static class GameDebug
{
    /// <summary>
    /// Printing stays on while no Game instance exists, so messages logged before Game is created
    /// still appear; after that the isPrintDebugInfo flag decides.
    /// </summary>
    private static bool IsPrint
    {
        get { return Game.Instance == null || Game.Instance.isPrintDebugInfo; }
    }

    public static void Log(object message)
    {
        if (IsPrint)
            UnityEngine.Debug.Log(message);
    }

    public static void LogError(object message)
    {
        if (IsPrint)
            UnityEngine.Debug.LogError(message);
    }

    public static void LogWarning(object message)
    {
        if (IsPrint)
            UnityEngine.Debug.LogWarning(message);
    }
}
