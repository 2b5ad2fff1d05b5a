/// <summary>
/// 符号类型
/// 0 :
/// 1 X
/// 2 -
/// 3 +
/// </summary>
public enum EnumSymbolType
{
    /// <summary>
    /// :
    /// </summary>
    Colon = 0,
    /// <summary>
    /// X
    /// </summary>
    Xmark =1,
    /// <summary>
    /// -
    /// </summary>
    Minus =2,
    /// <summary>
    /// +
    /// </summary>
    Plus =3
}
