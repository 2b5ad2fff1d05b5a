/// <summary>
/// Currency kinds 1 to 3, plus Succeed at 100; the value 0 names no member.
/// </summary>
public enum EnumMoneyType
{
    Money = 1,
    Gold = 2,
    RMB = 3,
    Succeed = 100
}
