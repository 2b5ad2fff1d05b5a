/*
 * Shows a scrolling drop-down list of arbitrary objects and reports the picked one through a
 * callback. Initial hands the list to the GridView, which asks GetNumOfRows for the count and
 * GetFriendItem for cells cloned from the Item template. A SocialListItem cell calls
 * ClickItemEvent with its data, which goes on to the stored callback. Clicking the background
 * widget hides the whole tool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ExPopupListTool : MonoBehaviour
{
    public SocialListItem Item;
    public GridView Grid;
    public GameObject WidgetEvent;
    public UISprite SprBackgound;
    public UIScrollView View;
    private List<object> _listData;
    private int _maxWidth;
    private System.Action<object> _callBack;

    private void Start()
    {
        UIManager.Instance.Set2Top(SprBackgound.transform.parent.gameObject);
        UIManager.Instance.Set2Top(View.gameObject);
    }

    public void Initial(List<object> list, System.Action<object> callBack, UIWidget.Pivot pivot = UIWidget.Pivot.Top)
    {

        _listData = list;
        _callBack = callBack;
        Grid.numOfRows = GetNumOfRows;
        Grid.itemForRowAtIndexPath = GetFriendItem;
        StartCoroutine(Grid.InitViewList(list, UIScrollView.Movement.Vertical, this, null, null));
        // At most ten rows set the visible height; longer lists scroll inside the clipped panel.
        int count = (list.Count <= 10 ? list.Count : 10);

        UIExtraManager.SetButtonEventHandler(WidgetEvent, EnumButtonEvent.OnClick, Background_Click, null, null);
        int height = (int)(count * Grid.cellHeight);
        float w = Grid.cellHeight / 2f;
        // Centres the grid: with a cellHeight of 40, five rows give y = 80, while four rows give
        // 80 - 20 = 60.
        var y = (count / 2) * Grid.cellHeight;
        if (count % 2 == 0)
        {
            Grid.transform.localPosition = new Vector3(0, y - w);
        }
        else
        {
            Grid.transform.localPosition = new Vector3(0, y);
        }

        if (pivot == UIWidget.Pivot.Top)
        {
            // For the top pivot, the whole tool moves up by the grid offset plus one row.
            gameObject.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + Grid.transform.localPosition.y + Grid.cellHeight);
        }
        SprBackgound.height = (height + 4);
        View.panel.SetRect(0, 0, Grid.cellWidth, height);
    }

    private void Background_Click(ButtonScript obj, object args, object param1, object param2)
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void ClickItemEvent(GameObject obj, object data)
    {
        if (_callBack != null)
        {
            _callBack(data);
        }
    }


    private ListItemBase GetFriendItem(GridView gridView, int idx)
    {
        GameObject agentCell = NGUITools.AddChild(Grid.gameObject, Item.gameObject);
        return agentCell.GetComponent<SocialListItem>();
    }

    private int GetNumOfRows(GridView gridView)
    {
        return _listData.Count;
    }
}

/// <summary>
/// ToString returns Content, so list cells show Content, while Data is what the pick callback
/// receives.
/// </summary>
public class ExpopuListData
{
    public object Data;
    public string Content;

    public override string ToString()
    {
        return Content;
    }
}
