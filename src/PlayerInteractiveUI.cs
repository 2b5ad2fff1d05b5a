/*
 * A panel where the player marks others as good or bad and posts the guesses to chat. OnLoad loads
 * two prefabs, subscribes to "RefreshTagGrid" and starts two coroutines. One coroutine builds an
 * InteractivePlayerItem row for each battle player; the other builds two source tags holding the
 * good and bad camp sizes. Tags move between the bar and the rows through InteractiveItem's shared
 * selection. Confirm joins every row's GetMessage into one line, sent only while the local player
 * may speak.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家互动UI
/// </summary>
public class PlayerInteractiveUI : BaseUI
{
    /// <summary>
    /// 确认按钮
    /// </summary>
    public UIButton button_Confirm;

    /// <summary>
    /// 取消按钮
    /// </summary>
    public UIButton button_Cancel;

    /// <summary>
    /// 标题
    /// </summary>
    public UILabel label_Title;

    /// <summary>
    /// 角色容器
    /// </summary>
    public UIGrid grid_Player;
    /// <summary>
    /// Row prefab, loaded in OnLoad.
    /// </summary>
    private GameObject playerItemObj;

    /// <summary>
    /// 身份容器
    /// </summary>
    public UIGrid grid_Tag;
    /// <summary>
    /// Tag prefab, used for the bar and also passed to each row for its copies.
    /// </summary>
    private GameObject interactiveItemObj;

    private GameModule gameModule;
    private RoomModule roomModule;
    private VoiceModule voiceModule;
    /// <summary>
    /// Rows in build order; confirm reads them in this order.
    /// </summary>
    private List<InteractivePlayerItem> interactivePlayerItemList = new List<InteractivePlayerItem>();

    public override EnumUIType GetUIType()
    {
        return EnumUIType.thePlayerInteractiveUI;
    }

    protected override void OnLoad()
    {
        UIExtraManager.SetUIToMessageBlock(this.gameObject, ButtonOnClick_Cancel, true, true,0.8f);
        UIManager.Instance.Set2Top(this.gameObject);

        playerItemObj = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/PlayerInteractiveItem") as GameObject;

        interactiveItemObj = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/InteractiveItem") as GameObject;

        UIExtraManager.SetButtonEventHandler(button_Confirm.gameObject, EnumButtonEvent.OnClick, ButtonConfirm_Click, null);
        UIExtraManager.SetButtonEventHandler(button_Cancel.gameObject, EnumButtonEvent.OnClick, ButtonCancel_Click, null);

        // InteractiveItem sends this when a tag is shown or hidden, so the tag bar re-packs.
        Singleton<MessageController>.Instance.AddNotification("RefreshTagGrid", RefreshTagGrid);

        gameModule = ModuleManager.Instance.GetModule<GameModule>();
        roomModule = ModuleManager.Instance.GetModule<RoomModule>();
        voiceModule = ModuleManager.Instance.GetModule<VoiceModule>();


        // The modules are fetched first because both coroutines read them. Each coroutine runs up
        // to its first yield during the StartCoroutine call itself.
        StartCoroutine(RefreshPlayerItems());
        StartCoroutine(RefreshInteractiveItems());
        base.OnLoad();
    }

    protected override void OnLoadData()
    {
        base.OnLoadData();
    }

    private void RefreshTagGrid(Notification notify)
    {
        grid_Tag.Reposition();
    }

    /// <summary>
    /// 刷新玩家条目
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator RefreshPlayerItems()
    {
        for (int i = 0; i < gameModule.BattlePlayers.Count; i++)
        {
            GameObject go = NGUITools.AddChild(grid_Player.gameObject, playerItemObj);
            InteractivePlayerItem item = go.GetComponent<InteractivePlayerItem>();
            item.Init(gameModule.BattlePlayers[i],interactiveItemObj);

            interactivePlayerItemList.Add(item);
        }

        // Waits for end of frame before repositioning so the new children are laid out.
        yield return new WaitForEndOfFrame();
        grid_Player.Reposition();
    }

    /// <summary>
    /// 刷新身份标签
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator RefreshInteractiveItems()
    {
        // With no current room the game module's list is used; otherwise the room's shown
        // identities are used.
        List<IdentityData> identityList = null;
        RoomData data = roomModule.GetCurrentRoomData;

        if (data == null)
        {
            identityList = gameModule.IdentityList;
        }
        else
        {
            identityList = RoomHelp.GetShowIdentites(data.RoomNum, true);
        }

        // Index 0 counts the good camp and index 1 the werewolves. For example, Werewolf Num 3
        // plus two other entries with Num 4 and 1 give 5 and 3.
        int[] campNums = new int[2];
        for (int i = 0; i < identityList.Count; i++)
        {
            if (identityList[i].Identity == EnumPlayerIdentity.Werewolf)
            {
                campNums[1] += identityList[i].Num;
            }
            else
            {
                campNums[0] += identityList[i].Num;
            }

        }
        GameObject go = NGUITools.AddChild(grid_Tag.gameObject, interactiveItemObj);
        InteractiveItem item = go.GetComponent<InteractiveItem>();
        // Good is added first and bad second, both as sources with their count labels shown.
        item.Init(true, campNums[0]);

        go = NGUITools.AddChild(grid_Tag.gameObject, interactiveItemObj);
        item = go.GetComponent<InteractiveItem>();
        item.Init(false, campNums[1]);


        yield return new WaitForEndOfFrame();
        grid_Tag.Reposition();
    }

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
    }

    private void ButtonConfirm_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // With two marked rows this becomes, for example, "我的推断信息:3号(好人) 5号(坏人) "; rows without a
        // tag add nothing.
        string str = "我的推断信息:";
        for (int i = 0; i < interactivePlayerItemList.Count; i++)
        {
            var message = interactivePlayerItemList[i].GetMessage();
            if (!string.IsNullOrEmpty(message))
            {
                str += message;
            }
        }

        ChatModule chatModule = ModuleManager.Instance.GetModule<ChatModule>() ;


        // The message is sent only while IsMineSpeak is true; otherwise a tip is shown and nothing
        // is sent.
        if (voiceModule.IsMineSpeak() == true)
        {
            chatModule.SendGameChatMessage(str);
        }else
        {
            UIPanelManager.Instance.OpenMessageTips("您现在还不能发送信息", 3);
        }
    }

    private void ButtonCancel_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // Cancel only deactivates the panel. The rows and tags stay as they are, and OnRelease is
        // not called here.
        this.gameObject.SetActive(false);
    }

    private void ButtonOnClick_Cancel(GameObject go)
    {
        this.gameObject.SetActive(false);
    }

    protected override void OnRelease()
    {
        Singleton<MessageController>.Instance.RemoveNotification("RefreshTagGrid", RefreshTagGrid);
        base.OnRelease();
    }
}
