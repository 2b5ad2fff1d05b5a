/// <summary>
/// Supplies fixed string keys through a lazily created shared instance: account name, password,
/// guest nickname, identity, server id, sound, music, race and order. Each property returns a
/// constant literal, so changing one means values saved under the old literal are no longer reached
/// through it.
/// </summary>
public class PlayerPrefsKeyManager
{
    private static PlayerPrefsKeyManager   instance;
    
    public PlayerPrefsKeyManager()
    {

    }
    
    public static PlayerPrefsKeyManager Instance
    {
        get {
            // The object is built on first access; a call to Release makes the next access build a
            // fresh one.
            if (instance == null)	{

                instance = new PlayerPrefsKeyManager();

            }
            return instance;
        }
    }

    public static void Release()
    {
         instance = null;
    }

    //存储用户帐号名
    public string SaveNameKey
    {
        get { return "name"; }
    }

    //存储密码
    public string SavePwdKey
    {
        get { return "pwd"; }
    }

   //存储游客昵称
    public string SaveTouristNameKey
    {
        get { return "touristName"; }
    }


    //标识用户身份的key
    public string SaveIdentityKey
    {
        get { return "identity"; }
    }
    

    //存储服务器 id
    public string SaveServerIdKey
    {
        get { return "serverListKey1"; }
    }

    //存储音效Key
    public string SaveSoundKey
    {
        get { return "Sound"; }
    }
    //存储背景音乐Key
    public string SaveMusicKey
    {
        get { return "Music"; }
    }

    //存储种族key
    public string SaveRaceKey
    {
        get { return "race"; }
    }
    //随机生种或注册时候的说
    public string SaveOrderKey
    {
        get { return "order"; }
    }
}
