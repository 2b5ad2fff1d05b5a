/// <summary>
/// Two HTTP request methods; the default value 0 is GET.
/// </summary>
public enum EnumRequestType
{
    GET,
    POST
}
