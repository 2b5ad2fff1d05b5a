/*
 * A chat bubble in a friend conversation. calculateContent takes the name and icon from the
 * player's own role when isMine is set, and otherwise from the FriendModule record for the message
 * sender. It then starts a coroutine that measures the laid-out content, right-aligns the player's
 * own messages, sizes the background around the content and fires CallBack once.
 */
using System;
using System.Collections;
using UnityEngine;

public class FriendsChatItem : ChatItem{
    public UITexture texture_playerIcon;
    public UITexture texBg;
    public bool isMine;
    public Vector3 ItemSize;
    public System.Action CallBack;
    protected override void calculateContent()
    {
        base.calculateContent();
        string name = string.Empty;
        if (isMine)
        {
            RoleInfo role = PlayerModule.Instance.Role;
            name = role.Name;
            GameIconNameTools.SetPlayerIcon(texture_playerIcon, role, true);
        }
        else {
            FriendData data = FriendModule.Instance.GetFriend(message.From);
            name = data.Name;
            GameIconNameTools.SetPlayerIcon(texture_playerIcon, data, true);
        }
        LblName.text = name;
        StartCoroutine(ChangeContentPos(isMine));
    }

    IEnumerator ChangeContentPos(bool isMine)
    {
        // Waits until the frame is drawn so that the content widgets have their final size before
        // the bounds are measured.
        yield return new WaitForEndOfFrame();
        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(Content.transform);
        Vector3 ve3 = bound.size;
        if (isMine)
        {
            // Puts the content's right edge at half the total width. Example: totalWidth 600 and
            // content width 200 give x = 100, ending at 300.
            float x = totalWidth / 2 - ve3.x;
            Content.transform.localPosition = new Vector3(x, Content.transform.localPosition.y, Content.transform.localPosition.z);
        }
        // Adds 20 to each dimension so the background extends past the content.
        texBg.width = (int)ve3.x + 20;
        texBg.height = (int)ve3.y + 20;
        if (CallBack != null)
        {
            CallBack.Invoke();
            // Clearing CallBack after invoking it makes each assigned callback fire only once.
            CallBack = null;
        }
    }
}
