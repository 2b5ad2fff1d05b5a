/// <summary>
/// 邮件状态
/// </summary>
public enum EnumEmailState
{
    /// <summary>
    /// None is -1, so the default value 0 reads as CanTake, not None.
    /// </summary>
    None = -1,
    CanTake = 0,
    Normal = 1
}
