/// <summary>
/// 角色UI类型
/// </summary>
public enum EnumRoleUIType
{
    /// <summary>
    /// None is 0 and so the default; the values are implicit, up to Album at 3.
    /// </summary>
    None,
    Social,
    Game,
	Album
}
