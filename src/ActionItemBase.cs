/**
 * @Desc   : 互动对象Item的基类
 */
using UnityEngine;

public class ActionItemBase : MonoBehaviour {
    #region 成员变量

    //玩家头像
    public UITexture texture_Icon;
    //玩家选择按钮
    public UIToggle toggle_Self;

    /// <summary>
    /// Kept from the last SetPlayerItemInfo call so subclasses can read the player on display.
    /// </summary>
    protected BattlePlayerData PlayerData;
    //玩家名称
    public UILabel label_name;
    #endregion

    #region 自定义函数

    //设置玩家数据
    public virtual void SetPlayerItemInfo(BattlePlayerData playerInfo)
    {
        // playerInfo must not be null here; both subclasses return early on null before calling
        // this.
        PlayerData = playerInfo;
        label_name.text = PlayerData.Name;//设置名称
        // The icon texture is optional, so entries without one only get the name and its colour.
        if(texture_Icon!=null)
        {
            GameIconNameTools.SetPlayerIcon(texture_Icon, playerInfo,true); //设置头像
        }
       
        Utilities.SetLabMineNameColor(label_name, playerInfo.RoleID);//根据玩家自己的RoleID设置名称颜色
    }

    //设置玩家头像是否响应用户交互
    public virtual void SetEventState(bool b)
    {
        // Needs a BoxCollider on this same object; passing false stops the entry from taking
        // clicks.
        BoxCollider box_collider = gameObject.GetComponent<BoxCollider>();

        box_collider.enabled = b;
    }
    #endregion
}
