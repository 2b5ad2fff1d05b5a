/*
 * Handles the reply to a match request using the same isUp, banTime and qt rules as
 * Handle_Compete. The difference is that it opens the waiting UI on the Fight panel and reports
 * outcomes through CancelMatch.
 */
using SocketIO;

public class Handle_MatchGame : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        var data = callback.data;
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
        // The ban takes priority: banTime=60 shows theMatchFailUI with 60 whatever isUp says.
        if (banTime > 0)
        {
            UIManager.Instance.OpenMutexUI(false, EnumUIType.theMatchFailUI, banTime);
            Singleton<MessageController>.Instance.SendNotification("CancelMatch", this, null);
        }
        else
        {
            if (state == 1)
            {
                // A qt of -1 closes the waiting UI. Any other qt opens it and sends CancelMatch
                // with 1 instead of null.
                if (qt == -1)
                {
                    UIManager.Instance.CloseMutexUI(EnumUIType.theMatchWaitUI);
                    Singleton<MessageController>.Instance.SendNotification("CancelMatch", this, null);
                }
                else
                {
                    UIManager.Instance.OpenMutexUI(false, EnumUIType.theMatchWaitUI, EnumMainDragPanelType.Panel_Fight);
                    Singleton<MessageController>.Instance.SendNotification("CancelMatch", this, 1);
                }
            }
        }
    }
}
