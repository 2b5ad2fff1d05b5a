/*
 * Rooms page: requests the full room list whenever centered, and does nothing when un-centered.
 */
using UnityEngine;

public class DragPanel_Room : PanelDragControl
{

    protected override void CenteredPanel()
    {
        RoomModule.Instance.SendRoomListMessage(MatchGameType.All, 0,-1);
        base.CenteredPanel();
    }

    public override void CancelCenterPanel()
    {
    }
}
