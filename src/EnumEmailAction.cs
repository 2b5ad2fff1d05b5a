/// <summary>
/// 邮件操作类型
/// </summary>
public enum EnumEmailAction
{
    /// <summary>
    /// Values start at 1, so 0, the default, names no action.
    /// </summary>
    GetAll = 1,
    DeleteAll = 2,
    Get = 3,
    Delete = 4
}
