/*
 * Notice window that lists every entry from NoticeManager. OnLoad sets up a blocking backdrop that
 * closes the window, binds the OK button and loads the row prefab. OnLoadData then rebuilds the
 * rows in a coroutine.
 */
using System.Collections;
using UnityEngine;


/// <summary>
/// 告示UI 类
/// </summary>
public class NoticeUI : BaseUI
{
    public UIButton BtnOK;
    public UIGrid grid;
    GameObject _prefabItem;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theNoticeUI;
    }

    protected override void OnLoad()
    {
        base.OnLoad();
		
		// Clicking the dimmed backdrop calls EventCloseThis.
		UIExtraManager.SetUIToMessageBlock(gameObject, EventCloseThis, true, true, 0.8f);
		UIManager.Instance.Set2Top(gameObject);

		UIExtraManager.SetButtonEventHandler(BtnOK.gameObject, EnumButtonEvent.OnClick, BtnOK_Click, null, null);
        _prefabItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/Notice_Item") as GameObject;
    }

    protected override void OnLoadData()
    {
        StartCoroutine(RefreshNoticeInfosList());
        base.OnLoadData();
    }

    void BtnOK_Click(ButtonScript obj, object args, object param1, object param2)
    {
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

    void EventCloseThis(GameObject go)
    {
        UIManager.Instance.CloseMutexUI(EnumUIType.theNoticeUI);
    }


    private IEnumerator RefreshNoticeInfosList()
    {
        // Clears rows from an earlier load; the loop below relies on _prefabItem having been
        // loaded in OnLoad.
        foreach (Transform item in grid.transform)
        {
            DestroyObject(item.gameObject);
        }
        for (int i = 0; i < NoticeManager.Instance.noticeDataList.Count; i++)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, _prefabItem);
			NoticeItem noticeItem = go.GetComponent<NoticeItem> ();
			noticeItem.SetData (NoticeManager.Instance.noticeDataList[i]);
        }

        // Destroyed rows stay in the hierarchy until the frame ends, so repositioning waits before
        // laying out the new rows.
        yield return new WaitForFixedUpdate();
        grid.Reposition();
    }
}
