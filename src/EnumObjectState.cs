/// <summary>
/// Object states numbered 0 to 5 with no gaps, from None through Closing.
/// </summary>
public enum EnumObjectState
{
    None = 0,
    Initial = 1,
    Loading = 2,
    Ready = 3,
    Disabled = 4,
    Closing = 5
}
