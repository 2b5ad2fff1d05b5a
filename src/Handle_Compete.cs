/*
 * Handles the server's reply to a compete request. It reads isUp, banTime and qt from the payload,
 * then shows the ban dialog, closes the waiting UI, or opens it on the Compete panel, and reports
 * each outcome through game_cancel_compete.
 */
using SocketIO;

public class Handle_Compete : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        var data = callback.data;
        // The defaults mark absent fields: -1 for isUp and banTime, 0 for qt. A payload carrying
        // only isUp=1 therefore opens the waiting UI.
        int state = -1;
        int banTime = -1;
        int qt = 0;
        if (data.HasField("isUp"))
        {
            data.GetField(ref state, "isUp");
        }
        if (data.HasField("banTime"))
        {
            data.GetField(ref banTime, "banTime");
        }
        if (data.HasField("qt"))
        {
            data.GetField(ref qt, "qt");
        }
        GameDebug.Log(string.Format("匹配结果：{0} 封禁时间：{1}秒", state, banTime));
        // A positive ban takes priority over isUp. For example, banTime=30 with isUp=1 shows
        // theMatchFailUI with 30 and never reaches the waiting branch.
        if (banTime > 0)
        {
            UIManager.Instance.OpenMutexUI(false, EnumUIType.theMatchFailUI, banTime);
            Singleton<MessageController>.Instance.SendNotification("game_cancel_compete", this, null);
        }
        else
        {
            // With no ban, any isUp other than 1 changes no UI and sends no notification.
            if (state == 1)
            {
                if (qt == -1)
                {
                    UIManager.Instance.CloseMutexUI(EnumUIType.theMatchWaitUI);
                    Singleton<MessageController>.Instance.SendNotification("game_cancel_compete", this, null);
                }
                else
                {
                    UIManager.Instance.OpenMutexUI(false, EnumUIType.theMatchWaitUI, EnumMainDragPanelType.Panel_Compete);
                    Singleton<MessageController>.Instance.SendNotification("game_cancel_compete", this, 1);
                }
            }
        }
    }
}
