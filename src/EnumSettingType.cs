/// <summary>
/// 设置信息的类型
/// </summary>
public enum EnumSettingType
{
    /// <summary>
    /// Setting kinds start at 1, so the default value 0 names none of them.
    /// </summary>
    UserName = 1,
    Password = 2,
    GameQuality = 3,
    Music = 4,
    Sound = 5,
    MacthType = 6,
    SystemAudioType = 7,
}
