/*
 * Shows a player entry for the seer's check: index and name, plus a good or wolf marker once the
 * player has a result in the game module's seer dictionary. When a result exists, the toggle's
 * collider is switched off so that player cannot be picked again.
 */
using System;
using UnityEngine;
/**
 * @Desc   : 预言家 交换对象Item视图
 */

public class ActionSeerItem : ActionItemBase
{
    #region 成员变量
    //玩家序号
    public UILabel label_Num;
    //完成预言对象操作的
    public UISprite sprite_Nice;

    public UISprite sprite_Wolf;//狼人图标
    #endregion

    #region 关键函数

    //初始化Unity对象,隐藏不需要的ui
    void Awake()
    {
        Utilities.SetActive(sprite_Nice.gameObject, false);
        Utilities.SetActive(sprite_Wolf.gameObject, false);
    }
    #endregion

    #region 自定义函数

    /****
	 * @Desc : 设置预言家对象
	 * @Param: 玩家数据
	 * @Return:无
	 */
    public override void SetPlayerItemInfo(BattlePlayerData playerInfo)
    {
        if(playerInfo==null)
        {
            return;
        }

        // The base call comes first so the name and icon are set even when no result exists.
        base.SetPlayerItemInfo(playerInfo);
        //更改玩家索引
        label_Num.text = string.Empty + playerInfo.Index;
        GameModule module = ModuleManager.Instance.GetModule<GameModule>();
        if( module!= null && module.SeerPlayersDict.ContainsKey(playerInfo.RoleID))
        {
            // Any stored value other than Good shows the wolf marker.
            if(module.SeerPlayersDict[playerInfo.RoleID] == (int)EnumWorldNode.Good)
            {
                Utilities.SetActive(sprite_Nice.gameObject, true);
            }
            else
            {
                Utilities.SetActive(sprite_Wolf.gameObject, true);
            }
            BoxCollider box = toggle_Self.GetComponent<BoxCollider>();
            box.enabled = false;
        }
    }
    #endregion
}
