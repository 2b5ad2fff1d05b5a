/// <summary>
/// A two-value readiness flag whose default value 0 is NotReady.
/// </summary>
public enum EnumIdentityStatus
{
    NotReady = 0,
    Ready = 1
}
