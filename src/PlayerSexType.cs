public enum PlayerSexType
{
    /// <summary>
    /// Female is 0, so a default or zero value reads as Female.
    /// </summary>
    Female = 0,
    Male = 1,
    /// <summary>
    /// Not yet known (RoleInfo's default before the server sends the sex).
    /// </summary>
    None = -1
}
