/*
 * Hosts five swipe pages, loaded from prefabs into a centering grid, with bottom toggles that
 * scroll the grid to a page. When the grid reports a centered page, OnCenterPanel cancels the
 * previous page, lays out the new one and records it in currentCenterPanel. Page indexes, toggle
 * indexes and EnumMainDragPanelType values are cast back and forth, so they must share one order.
 * Red dots show unread friend messages and a pending compete entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Serializable so the Inspector can edit one array of split-line marker objects per page, which a
/// plain jagged array would not allow.
/// </summary>
[Serializable]
public class SplitLinePositionGroup
{
    public GameObject[] splitLinePositions;
}


public class MainUI : BaseUI
{

    public UIScrollView scrollView_AllPanels;
    public UICenterOnChild grid_AllPanels;


    [HideInInspector]
    public PanelDragControl[] dragPanelList;
    /// <summary>
    /// The array order is the page index used throughout, which is cast to and from
    /// EnumMainDragPanelType.
    /// </summary>
    private string[] panelNameList = new string[] { "Panel_Compete", "Panel_RoomListUI", "Panel_Fight", "Panel_FriendMyUI", "Panel_Shop" };

    [SerializeField]
    public SplitLinePositionGroup[] splitLinePositionList;

    public UIToggle[] toggle_FunctionList;
    public UISprite[] sprite_SplitLineList;

    public GameObject sprite_ArrowRight;
    public GameObject sprite_ArrowLeft;

    public GameObject objPendingFriend;
    public GameObject objPendingCompete;

    public const string PREFAB_ROLE_INFO_ITEM = "RoleInfoItem";

    private EnumUIType _preOpenTog;

    /// <summary>
    /// Panel_null means no page has been centered yet, so OnCenterPanel skips CancelCenterPanel on
    /// the first switch.
    /// </summary>
    private EnumMainDragPanelType currentCenterPanel = EnumMainDragPanelType.Panel_null;

    #region 主界面初始设置
    public override EnumUIType GetUIType()
    {
        return EnumUIType.theMainUI;
    }

    private PlayerModule pm;
    private GameModule gm;

    protected override void OnLoad()
    {
        pm = ModuleManager.Instance.GetModule<PlayerModule>();
        gm = ModuleManager.Instance.GetModule<GameModule>();

        Singleton<MessageController>.Instance.AddNotification("friend_unread", EventFriendUnread);

        base.OnLoad();
    }

    protected override void OnLoadData()
    {

        // The prefab loads run synchronously inside StartCoroutine, up to the coroutine's first
        // yield.
        dragPanelList = new PanelDragControl[5];
        StartCoroutine(InitDragPanel());

        base.OnLoadData();
        RefreshCompetePending();
    }

    /// <summary>
    /// 初始化滑动子面板
    /// </summary>
    IEnumerator InitDragPanel()
    {
        for (int i = 0; i < panelNameList.Length; i++)
        {
            GameObject Control = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/" + panelNameList[i]) as GameObject;
            Control = NGUITools.AddChild(grid_AllPanels.gameObject, Control);
            dragPanelList[i] = Control.GetComponent<PanelDragControl>();
        }
        // Hooking the center callback, repositioning the grid and calling page Init all wait one
        // fixed update after the pages are added.
        yield return new WaitForFixedUpdate();
        grid_AllPanels.onCenter = OnCenterPanel;
        grid_AllPanels.GetComponent<UIGrid>().Reposition();

        // This loop runs over the toggles, so dragPanelList and splitLinePositionList need at
        // least as many entries as there are toggles. The index i travels to the handler as
        // param1.
        for (int i = 0; i < toggle_FunctionList.Length; i++)
        {
            UIExtraManager.SetButtonEventHandler(toggle_FunctionList[i].gameObject, EnumButtonEvent.OnClick, ButtonFunction_Click, i, null);
            dragPanelList[i].Init(i, splitLinePositionList[i].splitLinePositions);
        }

        // Starts on the Fight page; the actual switch happens in OnCenterPanel when the grid
        // reports the centering.
        CenterPanel(EnumMainDragPanelType.Panel_Fight);
    }

    protected override void SetUI(params object[] uiParams)
    {
        base.SetUI(uiParams);
    }


    protected override void OnRelease()
    {
        // Clearing onCenter stops the grid calling back into this UI after release.
        grid_AllPanels.onCenter = null;
        Singleton<MessageController>.Instance.RemoveNotification("friend_unread", EventFriendUnread);

        base.OnRelease();

    }
    #endregion

    #region 界面点击事件回调
    /// <summary>
    /// 底部切换功能按钮 打开界面事件 
    /// </summary>
    void ButtonFunction_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // param1 carries the toggle index i; only a page other than the current one is scrolled
        // to.
        if (currentCenterPanel != (EnumMainDragPanelType)param1)
        {
            grid_AllPanels.CenterOn(dragPanelList[(int)param1].transform);

        }

    }

    /// <summary>
    /// 居中某个子面板
    /// </summary>
    void OnCenterPanel(GameObject centeredPanelObject)
    {

        PanelDragControl panel = centeredPanelObject.GetComponent<PanelDragControl>();
        // Repeat notifications for the page already centered are ignored.
        if (currentCenterPanel != (EnumMainDragPanelType)panel.ToggleIndex)
        {
            if (currentCenterPanel != EnumMainDragPanelType.Panel_null)
            {
                dragPanelList[(int)currentCenterPanel].CancelCenterPanel();
            }

            panel.CenterPanel(sprite_SplitLineList, toggle_FunctionList, sprite_ArrowLeft, sprite_ArrowRight);
            // Recorded after the cancel and the layout, so the next switch cancels this page.
            currentCenterPanel = (EnumMainDragPanelType)panel.ToggleIndex;
        }
    }
    #endregion



    /// <summary>
    /// 如果不是当前菜单  给个动作 过渡居中
    /// </summary>
    public void CenterPanel(EnumMainDragPanelType type)
    {
        // Returns at once if the page is already centered; otherwise the grid scrolls and
        // OnCenterPanel finishes the switch.
        if (currentCenterPanel != type)
            grid_AllPanels.CenterOn(dragPanelList[(int)type].transform);
    }

    #region 界面提示
    /// <summary>
    /// 打开未读小红点 显示
    /// </summary>
    void EventFriendUnread(Notification notify)
    {
        // The dot shows while FriendModule reports at least one unread entry.
        NGUITools.SetActive(objPendingFriend, FriendModule.Instance.GetUnread().Count > 0);
    }
    #endregion

    public static MainUI GetMainUI()
    {
        MainUI MainUi = UIManager.Instance.GetUI<MainUI>(EnumUIType.theMainUI);
        // Logs an error but still returns null, so callers must check the result.
        if (MainUi == null)
            GameDebug.LogError("   Get  Main UI  Is  Null ");
        return MainUi;
    }

    /// <summary>
    /// 当前角色是否排队中
    /// </summary>
    public void RefreshCompetePending()
    {
        // Called once at data load here; it is public so the dot can be refreshed when the pending
        // state changes.
        if (PlayerModule.Instance.Role.HasCompetePending())
        {
            Utilities.SetActive(objPendingCompete, true);
        }
        else
        {
            Utilities.SetActive(objPendingCompete, false);
        }
    }
}
