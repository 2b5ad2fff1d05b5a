/*
 * The search bar on the friend panel. The search button trims the input, shows a tip and stops
 * when the input is empty, and otherwise sends an ID search if the text parses as an int or a name
 * search if it does not. The recommend button only shows a tip. Awake wires both buttons and
 * caches the FriendModule.
 */
using System;
using UnityEngine;

public class FriendSearchTool : MonoBehaviour
{
    public UIButton BtnSearch;
    public UIButton BtnRecommend;
    public UIInput InputContent;

    FriendModule _fm;

    // Use this for initialization
    void Awake()
    {
        UIExtraManager.SetButtonEventHandler(BtnSearch.gameObject,
            EnumButtonEvent.OnClick, BtnSearch_Click);
        UIExtraManager.SetButtonEventHandler(BtnRecommend.gameObject,
          EnumButtonEvent.OnClick, BtnRecommend_Click);
        _fm = ModuleManager.Instance.GetModule<FriendModule>();
    }

    void BtnSearch_Click(ButtonScript obj, object args, object param1, object param2)
    {
        string conten = InputContent.value.Trim();
        if (string.IsNullOrEmpty(conten))
        {
            UIPanelManager.Instance.OpenMessageTips("搜索的名字或ID不能为空", 3f);
            return;
        }
        int result = -1;
        // Example: "  1024 " trims to "1024" and is sent as IdSearch 1024, while "abc" or a number
        // too large for int fails TryParse and goes out as a name search.
        if (int.TryParse(conten, out result))
        {
            _fm.SendMsgADS(FriendModule.ActionId.IdSearch, result);
        }
        else
        {
            _fm.SendMsgSearchName(conten);
        }
    }

    void BtnRecommend_Click(ButtonScript obj, object args, object param1, object param2)
    {
        UIPanelManager.Instance.OpenMessageTips("敬请期待。", 3f);
    }
}
