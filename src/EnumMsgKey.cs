/// <summary>
/// 通知消息名称
/// </summary>
public static class EnumMsgKey
{
    /// <summary>
    /// 每秒一次的计时通知（Game.GameTimerCount）
    /// </summary>
    public const string GameTimeCount_OneSecond = "gametimecount_onesecond";
}
