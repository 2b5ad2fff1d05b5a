/// <summary>
/// 音频类型
/// </summary>
public enum EnumAudioType
{
    /// <summary>
    /// 背景音乐
    /// </summary>
    Background = 0,
    /// <summary>
    /// 场景音效
    /// </summary>
    Environmental = 1,
    /// <summary>
    /// 系统提示
    /// </summary>
    System = 2,
    /// <summary>
    /// UI音效
    /// </summary>
    UI = 3,
}
