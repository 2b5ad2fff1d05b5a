/*
 * Popup list cell: shows its data's text, shades even-indexed rows, and on click hands its data to
 * the ExPopupListTool passed in as manager.
 */
using UnityEngine;

public class SocialListItem : ListItemBase
{
    public UIWidget SprEvent;
    public UILabel LabContent;
    public GameObject ObjBg;

    public override void SetItemCellData(object data, Component manager)
    {
        base.SetItemCellData(data, manager);
        LabContent.text = data.ToString();
        UIExtraManager.SetButtonEventHandler(SprEvent.gameObject, EnumButtonEvent.OnClick, SprEvent_Click, manager, null);
        // Rows 0, 2 and 4 show the background, giving alternating stripes.
        NGUITools.SetActive(ObjBg, ItemIndex % 2 == 0);
    }

    private void SprEvent_Click(ButtonScript obj, object args, object param1, object param2)
    {
        var tool = param1 as ExPopupListTool;
        tool.ClickItemEvent(gameObject, Data);
    }
}
