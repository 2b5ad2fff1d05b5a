/// <summary>
/// Holds numeric command identifiers as static fields; LOGIN is 1001.
/// </summary>
public class CommandID
{
    public static int LOGIN = 1001; //登录
}
