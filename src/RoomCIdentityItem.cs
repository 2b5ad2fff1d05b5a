/*
 * Renders one identity entry: its localized name, its icon and a count marker. When the entry is
 * built from IdentityData, tapping it opens an identity view with that data as the parameter.
 */
using UnityEngine;

/// <summary>
/// 创建房间 身份item
/// </summary>
public class RoomCIdentityItem : MonoBehaviour
{
    public UILabel LabIdentity;
    public UILabel LabCount;
    public UISprite SprIdentity;
    public GameObject ObjSelect;
    public GameObject background;
        
    /// <summary>
    /// id 身份
    /// count 人数
    /// </summary>
    /// <param name="id"></param>
    /// <param name="count"></param>
    public void SetItemData(EnumPlayerIdentity id, int count)
    {

        // A count above one shows the multiply symbol followed by the number, plus the select
        // marker; for example, a count of 3 shows the symbol followed by "3". A count of 0 or 1
        // clears the label and hides the marker.
        bool showNum = count > 1;
        if (showNum)
        {
            LabCount.text = GameLanguageHelp.GetLangSymbol(EnumSymbolType.Xmark) + count;
        }
        else
        {
            LabCount.text = string.Empty;
        }
        LabIdentity.text = GameLanguageHelp.GetLangIdentity(id);
        SprIdentity.spriteName = GameIconNameTools.GetIdentityName(id);
        NGUITools.SetActive(ObjSelect, showNum);
    }

    public void SetItemData(IdentityData data)
    {
        SetItemData(data.Identity, data.Num);
        // The IdentityData travels as param1 and is handed unchanged to the UI opened in
        // Event_ClickIdenity.
        UIExtraManager.SetButtonEventHandler(background, EnumButtonEvent.OnClick, Event_ClickIdenity, data, null);
    }

    void Event_ClickIdenity(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.OpenMutexUI(false,EnumUIType.theIdentityTween, param1);
    }
}
