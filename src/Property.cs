/// <summary>
/// 角色属性键，与EnumSpriteProperties.ID/Index同值（不与Position、Tag、Type冲突）
/// </summary>
public enum Property
{
    /// <summary>
    /// Reusing the EnumSpriteProperties values lets the same integer key reach a sprite property
    /// through either enum.
    /// </summary>
    RoleID = (int)EnumSpriteProperties.ID,
    RoleIndex = (int)EnumSpriteProperties.Index
}
