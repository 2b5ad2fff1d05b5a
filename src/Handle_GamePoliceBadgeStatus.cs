/*
 * Moves the sheriff badge from seat last to seat now in GameModule and announces the transfer in
 * system chat.
 */
using SocketIO;

public class Handle_GamePoliceBadgeStatus : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        JSONObject res = callback.data;

        int last = 0;
        if(res.HasField("last"))
        {
            res.GetField(ref last, "last");
        }

        int now = 0;
        if (res.HasField("now"))
        {
            res.GetField(ref now, "now");
        }

        GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();
        gameModule.UpdateRoleCopState(last, now);
        gameModule.SetCopTitle(now);

        // Only a last value of -1 suppresses the announcement; a missing last field leaves 0 and
        // still announces.
        if (last != -1)
        {
            ChatModule.SendMessageToRoom((int)EnumChatChannel.System, last + "号把警徽移交给" + now + "号");
        }
    }
}
