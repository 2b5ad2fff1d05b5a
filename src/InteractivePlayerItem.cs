/*
 * A player row that can hold one tag. Clicking the row while a tag is selected places a copy of
 * that tag under the row. The copy is built from the prefab given to Init on first use and reused
 * after that. The selected tag's source pays for the copy: a bar tag loses one, while a copy on
 * another row is hidden instead. GetMessage reports the placed camp for the chat summary.
 */
using UnityEngine;

public class InteractivePlayerItem : MonoBehaviour
{
    /// <summary>
    /// 玩家选择选项
    /// </summary>
    public UIButton button_Self;

    /// <summary>
    /// 角色数据
    /// </summary>
    protected BattlePlayerData playerData;

    /// <summary>
    /// 名称文本
    /// </summary>
    public UILabel label_name;

    /// <summary>
    /// 座位号
    /// </summary>
    public UILabel label_Index;

    /// <summary>
    /// 角色头像
    /// </summary>
    public UITexture texture_Icon;

    /// <summary>
    /// The one tag copy under this row, null until the first placement.
    /// </summary>
    private InteractiveItem interactiveItem;

    private GameObject interactiveItemObj;

    public void Init(BattlePlayerData playerInfo,GameObject itemObj)
    {
        playerData = playerInfo;
        label_name.text = playerData.Name;
        label_Index.text = playerData.Index.ToString();

        interactiveItemObj = itemObj;
        GameIconNameTools.SetPlayerIcon(texture_Icon, playerInfo, true);

        UIExtraManager.SetButtonEventHandler(button_Self.gameObject, EnumButtonEvent.OnClick, ButtonSelf_Click, null);
    }

    /// <summary>
    /// 单击方法
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="args"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    private void ButtonSelf_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // This local shadows the static property, so reassigning it below does not change the
        // shared selection until the end of the method.
        InteractiveItem CurrentSelect = InteractiveItem.CurrentSelect;

        //如果没有选中对象
        if (CurrentSelect == null)
        {
            return;
        }

        // A parent with an InteractivePlayerItem means the selected tag is a copy on another row,
        // not a bar tag.
        var _InteractivePlayerItem = CurrentSelect.gameObject.transform.parent.GetComponent<InteractivePlayerItem>();

        //如果移动的物品在玩家标签中
        if (_InteractivePlayerItem !=null )
        {
            //处理当前的条目
            CurrentSelect.gameObject.SetActive(false);

            CurrentSelect = CurrentSelect.sourceInteractiveItem;//选择被移动物件的来源

        }
        else//否则移动的物品在标签栏中
        {
            CurrentSelect = CurrentSelect.sourceInteractiveItem;//选择被移动物件的来源

            CurrentSelect.minusNum();//修改其数量

        }

        //如果玩家标签中还没有条目则生成条目
        if (this.interactiveItem == null)
        {
            // First placement on this row: a copy is made from the tag prefab and its collider is
            // enlarged to 120 by 120.
            GameObject itemObj = NGUITools.AddChild(this.gameObject, interactiveItemObj);
            this.interactiveItem = itemObj.GetComponent<InteractiveItem>();

            //修改碰撞框大小
            BoxCollider _BoxCollider = this.interactiveItem.GetComponent<BoxCollider>();
            _BoxCollider.size = new Vector3(120, 120, 1);
        }
        else if (this.interactiveItem.gameObject.activeSelf)
        {
            // A copy still shown here gives its tag back before it takes the new one.
            this.interactiveItem.sourceInteractiveItem.AddNum();
        }

        this.interactiveItem.gameObject.SetActive(true);
        // The source is passed so that later moves find the bar tag. The count label is hidden on
        // the row.
        this.interactiveItem.Init(CurrentSelect.GetIdentityData(), CurrentSelect.GetIdentityNum(), CurrentSelect,false);

        InteractiveItem.CurrentSelect = null;
    }

    /// <summary>
    /// For seat 3 holding a good tag this gives "3号(好人) "; a row with no visible copy gives an
    /// empty string.
    /// </summary>
    public string GetMessage()
    {
        if (interactiveItem!=null&& interactiveItem.isActiveAndEnabled==true)
        {
            return playerData.Index + "号(" + ((interactiveItem.GetIdentityData()) ? "好人" : "坏人") + ") ";
        }
        else
        {
            return string.Empty;
        }
    }
}
