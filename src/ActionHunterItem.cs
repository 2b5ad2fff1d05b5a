/**
 * @Desc   : 卧底的Item的对象
 */
using UnityEngine;

/// <summary>
/// Fills a player entry for the hunter action with the player's index and name, and shows the
/// out-of-game sign whenever the entry's toggle is off; Awake hides the sign and hooks OnChoice to
/// the toggle's change event.
/// </summary>
public class ActionHunterItem : ActionItemBase
{
    public UILabel label_Num; //玩家序号
    public UILabel label_Sign; //出局标记
    #region 系统函数
    //初始化unity对象
    void Awake()
    {
        Utilities.SetActive(label_Sign.gameObject, false);
        EventDelegate.Add(toggle_Self.onChange, OnChoice);
    }
    #endregion
    #region 自定义函数

    //设置玩家信息
    public override void SetPlayerItemInfo(BattlePlayerData playerInfo)
    {
        if (playerInfo == null)
        {
            return;
        }
        //更改玩家索引
        label_Num.text = string.Empty + playerInfo.Index;
        //更改玩家姓名
        base.SetPlayerItemInfo(playerInfo);
    }

    #endregion

    #region 事件函数

    //点击单选按钮响应的事件
    void OnChoice()
    {
        Utilities.SetActive(label_Sign.gameObject, !toggle_Self.value);
    }
    #endregion
}
