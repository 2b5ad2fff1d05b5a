/*
 * Friends page: asks FriendModule for the friend list at setup and on every centering, and for the
 * message list only at setup.
 */
using UnityEngine;

public class DragPanel_Friend : PanelDragControl
{
    public override void Init(int index, GameObject[] splitLinePositions)
    {
        base.Init(index, splitLinePositions);
        FriendModule.Instance.SendMsgFriendList(-1);
        FriendModule.Instance.SendMsgMsgList(0);
    }

    protected override void CenteredPanel()
    {
        FriendModule.Instance.SendMsgFriendList(-1);
        base.CenteredPanel();
    }
}
