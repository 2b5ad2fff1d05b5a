/*
 * Keeps the login name and password stored on this device. ReadData fills them from an "account"
 * JSON object, SaveAccount writes them to SettingManager and persists them, and LoadAccountInfo
 * reads them back.
 */
using UnityEngine;

//本地游戏信息
public class AccountSp : IReadJsonData
{
	public string UserName = null;
	public string Password = null;

	public AccountSp()
    {
    }

    public bool IsAutoLogin = false;
    public void ReadData(JSONObject data)
    {
        // If "account" is absent, both fields keep their previous values.
        if (data.HasField("account"))
        {
            JSONObject accountData = data.GetField("account");
            UserName= Utilities.TryReadJsonString("username", accountData);
            Password = Utilities.TryReadJsonString("password", accountData);
        }
    }

    //保存本地登陆的账号
    public void SaveAccount()
    {
		Singleton<SettingManager>.Instance.SetValue(EnumSettingType.UserName,UserName);
		Singleton<SettingManager>.Instance.SetValue(EnumSettingType.Password,Password);
		// Save is called once, after both values are set, so the name and the password are
		// persisted in a single call.
		Singleton<SettingManager>.Instance.Save();
    }

    public void LoadAccountInfo()
    {
		UserName=Singleton<SettingManager>.Instance.GetValue(EnumSettingType.UserName);
		Password = Singleton<SettingManager>.Instance.GetValue(EnumSettingType.Password);
    }
}
