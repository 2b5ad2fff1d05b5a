/*
 * Shows a reward as a money icon plus the Xmark symbol and count; the GameReward and string
 * overloads both feed SetItemData(int, int).
 */
using UnityEngine;
using System;

public class RewardItem : MonoBehaviour
{
    public UILabel LabCount;
    public UISprite SprIcon;

    public void SetItemData(GameReward reward)
    {
        SetItemData(reward.Type, reward.Count);
    }

    public void SetItemData(string str)
    {
        // A string such as "3,100" gives type 3 and count 100. Empty parts are dropped, any other
        // part count is logged, and int.Parse throws on non-numbers.
        string[] s = str.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        if (s.Length == 2)
        {
            int type = int.Parse(s[0]);
            int count = int.Parse(s[1]);
            SetItemData(type, count);
        }
        else
        {
            GameDebug.LogError("RewardItem  Data  Error  " + str);
        }
    }

    public void SetItemData(int type, int count)
    {
        LabCount.text = GameLanguageHelp.GetLangSymbol(EnumSymbolType.Xmark) + count;
        SprIcon.spriteName = GameIconNameTools.GetMoney(type);
    }
}
