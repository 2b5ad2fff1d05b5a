/*
 * Shows a tag for the good or bad camp with a count, which the player moves onto player rows by
 * clicking. One static selection, CurrentSelect, is shared by every tag, and InteractivePlayerItem
 * reads it as well. Tags in the tag bar are sources that hold counts. A copy placed under an
 * InteractivePlayerItem points back to its source through sourceInteractiveItem. Moving or
 * removing a copy gives one back to the source with AddNum or takes one from it with minusNum.
 * Init must run before any click, since it is what binds the handlers.
 */
using UnityEngine;

public class InteractiveItem : MonoBehaviour
{
    /// <summary>
    /// 角色头像
    /// </summary>
    public UIButton button_Self;

    /// <summary>
    /// 身份图标
    /// </summary>
    public UISprite sprite_Identity;

    /// <summary>
    /// 被选择标识
    /// </summary>
    public UISprite sprite_Select;

    /// <summary>
    /// 人数
    /// </summary>
    public UILabel label_Num;

    /// <summary>
    /// 数量
    /// </summary>
    private int num;

    /// <summary>
    /// 是否是好人 true：好人 false：坏人
    /// </summary>
    private bool isNice;

    /// <summary>
    /// Points at the tag-bar tag this copy came from, or at this tag itself when it is a source.
    /// </summary>
    [HideInInspector]
    public InteractiveItem sourceInteractiveItem;

    /// <summary>
    /// 被选择的item
    /// </summary>
    private static InteractiveItem currentSelect;
    /// <summary>
    /// Static, so one selection spans every tag in the scene.
    /// </summary>
    public static InteractiveItem CurrentSelect
    {
        get { return currentSelect; }
        // The old marker is hidden before the new one is shown, so at most one tag looks selected;
        // assigning null only clears the old marker.
        set
        {
            // 如果之前已经指定过某张牌，则把那张牌之前的选中状态取消
            if (currentSelect != null)
            {
                currentSelect.sprite_Select.gameObject.SetActive(false);
            }
            currentSelect = value;

            // 如果是有效赋值，则显示选中状态
            if (currentSelect != null)
            {
                currentSelect.sprite_Select.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Source tags in the bar call this with the count label shown. Placed copies call it with
    /// isShowNum false, so a copy keeps its source's count in num but hides the label.
    /// </summary>
    public void Init(bool isNice, int playerNum, InteractiveItem source = null, bool isShowNum = true)
    {
        if (isNice)
        {
            sprite_Identity.spriteName = "lrs_ui_haoren";
        }
        else
        {
            sprite_Identity.spriteName = "lrs_ui_huairen";
        }
        num = playerNum;
        this.isNice = isNice;
        // A count of 3 shows "X3", while a count of 1 or less shows no text.
        if (num > 1)
        {
            label_Num.text = "X" + num;
        }
        else
        {
            //隐藏
            label_Num.text = string.Empty;
        }

        label_Num.gameObject.SetActive(isShowNum);

        UIExtraManager.SetButtonEventHandler(button_Self.gameObject, EnumButtonEvent.OnDoubleClick, ButtonSelf_DoubleClick, null);
        UIExtraManager.SetButtonEventHandler(button_Self.gameObject, EnumButtonEvent.OnClick, ButtonSelf_Click, null);


        // A null source makes this tag its own source, which is what marks it as a bar tag.
        if (source == null)
        {
            source = this;
        }
        sourceInteractiveItem = source;
    }

    /// <summary>
    /// 双击方法
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="args"></param>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    private void ButtonSelf_DoubleClick(ButtonScript obj, object args, object param1, object param2)
    {
        // Being a child of an InteractivePlayerItem marks this tag as a placed copy, so double
        // clicking a bar tag does nothing.
        var _InteractivePlayerItem = this.gameObject.transform.parent.GetComponent<InteractivePlayerItem>();

        //现在是玩家标签栏
        if (_InteractivePlayerItem != null)
        {
            //把信息放回去
            this.sourceInteractiveItem.AddNum();
            this.gameObject.SetActive(false);

            CurrentSelect = null;
        }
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
        //如果没有选中对象
        if (CurrentSelect == null)
        {
            //自己选中
            CurrentSelect = this;
            return;
        }

        //如果是两次选中了同一个对象
        if (CurrentSelect.Equals(this))
        {
            //取消选中
            CurrentSelect = null;
            return;
        }

        // The first click selects a tag and a second click on the same tag deselects it. Only a
        // placed copy can then take on the selected tag; clicking a bar tag while another tag is
        // selected keeps the old selection.
        var _InteractivePlayerItem = this.gameObject.transform.parent.GetComponent<InteractivePlayerItem>();

        //现在是玩家标签栏
        if (_InteractivePlayerItem != null)
        {
            InteractiveItem _CurrentSelect = CurrentSelect;

            if (_CurrentSelect == null)
            {
                return;
            }

            // If the selected tag comes from the same source as this copy, nothing changes and the
            // selection is kept.
            if (this.sourceInteractiveItem.Equals(_CurrentSelect.sourceInteractiveItem)== true )
            {
                return;
            }

            var _CurrentSelectInteractivePlayerItem = _CurrentSelect.gameObject.transform.parent.GetComponent<InteractivePlayerItem>();

            // The selected tag is another placed copy. This copy's old tag goes back to its source
            // and the other copy is hidden, so the tag moves here without changing the bar count.
            if (_CurrentSelectInteractivePlayerItem != null)
            {
                //把之前的加回去
                this.sourceInteractiveItem.AddNum();
                _CurrentSelect.gameObject.SetActive(false);

                _CurrentSelect = _CurrentSelect.sourceInteractiveItem;//选择被移动物件的来源

            }
            else
            {
                // The selected tag is in the bar, so this copy's old tag goes back to its source
                // and the bar tag gives up one.
                this.sourceInteractiveItem.AddNum();
                _CurrentSelect = _CurrentSelect.sourceInteractiveItem;//选择被移动物件的来源

                _CurrentSelect.minusNum();
            }
            // Re-running Init turns this copy into the new identity. Passing the source means
            // later moves still count against the bar tag.
            this.Init(_CurrentSelect.GetIdentityData(), _CurrentSelect.GetIdentityNum(), _CurrentSelect, false);

            CurrentSelect = null;
        }

    }


    /// <summary>
    /// When a source hidden at zero comes back to 1, it is shown again and "RefreshTagGrid" is sent
    /// so the bar re-lays out.
    /// </summary>
    public void AddNum()
    {
        num++;
        if (num > 0 && this.isActiveAndEnabled == false)
        {
            this.gameObject.SetActive(true);
            Singleton<MessageController>.Instance.SendNotification("RefreshTagGrid", null);
        }
        if (num > 1)
        {
            label_Num.text = "X" + num;
        }
        else
        {
            //隐藏
            label_Num.text = string.Empty;
        }

    }
    /// <summary>
    /// Only an exact drop to zero hides the tag: a count of 1 becomes 0, the tag is hidden and the
    /// grid is refreshed.
    /// </summary>
    public void minusNum()
    {
        num--;
        if (num == 0)
        {
            this.gameObject.SetActive(false);
            Singleton<MessageController>.Instance.SendNotification("RefreshTagGrid", null);
        }
        if (num > 1)
        {
            label_Num.text = "X" + num;
        }
        else
        {
            //隐藏
            label_Num.text = string.Empty;
        }

    }

    /// <summary>
    /// Returns true for the good camp and false for the bad camp.
    /// </summary>
    public bool GetIdentityData()
    {
        return this.isNice;
    }
    public int GetIdentityNum()
    {
        return num;
    }
}
