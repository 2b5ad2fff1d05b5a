/// <summary>
/// Six HTTP error kinds numbered 0 to 5, so the default value 0 is GetServerInfo.
/// </summary>
public enum EnumHttpErrorType
{
    GetServerInfo = 0,
    LoginFreshServerList = 1,
    LoginNotice = 2,
    LoginServerList = 3,
    SDKLoginError = 4,
    SelectServer = 5
}
