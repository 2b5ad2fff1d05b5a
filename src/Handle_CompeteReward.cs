/*
 * When isUp is 1, shows a three-second success tip, updates role info from the payload and
 * notifies game_conpete_info. Any other value does nothing.
 */
using SocketIO;

public class Handle_CompeteReward : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        var data = callback.data;
        int isUp = Utilities.TryReadJsonInt("isUp", data);
        if (isUp==1)
        {
            UIPanelManager.Instance.OpenMessageTips(GameLanguageHelp.GetRewardSucceed(),3.0f);
            PlayerModule.Instance.UpdateRoleInfo(data);
            Singleton<MessageController>.Instance.SendNotification("game_conpete_info", this, null);
        }
    }
}
