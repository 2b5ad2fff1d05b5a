/// <summary>
/// 发言状态
/// </summary>
public enum EnumSpeakStatus
{
    /// <summary>
    /// None is 0 and so the default; the other states run 1 to 3.
    /// </summary>
    None = 0,
    ReadySpeak = 1,
    Speaking = 2,
    Waiting = 3
}
