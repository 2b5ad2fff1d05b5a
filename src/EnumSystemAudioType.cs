/// <summary>
/// 系统语音提示中用到的男女说话类型
/// </summary>
public enum EnumSystemAudioType
{
    /// <summary>
    /// 男
    /// </summary>
    male,
    /// <summary>
    /// 女
    /// </summary>
    female,
}
