/*
 * Stores settings in Unity PlayerPrefs under the name of each EnumSettingType value. It reads them
 * back as strings, integers, floats or a MatchGameType, falling back to defaults.
 */
using System.Text;
using UnityEngine;
public class SettingManager : Singleton<SettingManager>
{
    public bool AutoRefuseFriend = false;
    public MatchGameType CompeteType = MatchGameType.TwelveRoom;
    public void SetAccountInfo(string account,string pwd)
    {
        SetValue(EnumSettingType.UserName, account);
        SetValue(EnumSettingType.Password, pwd);
        // Both values are written to disk together after being set.
        Save();
    }

    public string GetValue(EnumSettingType type)
    {
        // A missing key yields an empty string, which the typed getters treat as unparsable.
        return PlayerPrefs.GetString(type.ToString());
    }

    public void SetValue(EnumSettingType type, string value)
    {
        PlayerPrefs.SetString(type.ToString(), value);
    }

    public void DelValue(EnumSettingType type)
    {
        PlayerPrefs.DeleteKey(type.ToString());
    }

    public void Save()
    {
        PlayerPrefs.Save();
    }

    public MatchGameType GetMatchGameType()
    {
        // NineRoom is returned when the stored value is empty or not an integer, although the
        // CompeteType field starts as TwelveRoom.
        MatchGameType type = MatchGameType.NineRoom;
        string typeValue = GetValue(EnumSettingType.MacthType);
        int value;
        if (!string.IsNullOrEmpty(typeValue) && int.TryParse(typeValue, out value))
        {
            type = (MatchGameType)value;
        }
        return type;
    }

    public int GetIntValue(EnumSettingType type, int def = 1)
    {
        string value =  GetValue(type);
        int ret = 0;
        // A missing or non-numeric value returns def, which is 1 unless given; for example "abc"
        // gives 1 and "7" gives 7.
        if (!int.TryParse(value, out ret))
        {
            ret = def;
        }
        return ret;
    }

    public float GetFloatValue(EnumSettingType type, float def = 1)
    {
        string value = GetValue(type);
        float ret = 0;
        if (!float.TryParse(value, out ret))
        {
            ret = def;
        }
        return ret;
    }
    
}
