/*
 * Applies a player state change. isUp 1 makes the local client leave the game and room and clear
 * its chat cache, and a status value is written to the seat in index. Actions 20 and 21 show a
 * self-destruct or hunter-shot tip for that seat.
 */
using SocketIO;

/// <summary>
/// 玩家死亡或者被带上警徽
/// </summary>
public class Handle_UpdateRoleState : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();
        JSONObject res = callback.data;
        // index stays -1 when absent, and the index > 0 check keeps that value out of
        // UpdateRoleState.
        int index = -1;
        if (res.HasField("index"))
        {
            res.GetField(ref index, "index");//死亡玩家Index  
        }

        int isup = 0;
        if (res.HasField("isUp"))
        {
            res.GetField(ref isup, "isUp");
            if (isup == 1)
            {
                gameModule.LeaveGame();
                RoomModule.Instance.LeaveRoom();
                //清除聊天记录缓存
                ChatModule chatModule = ModuleManager.Instance.GetModule<ChatModule>();
                chatModule.Clear();
            }
        }

        int status = 0;
        if (res.HasField("status"))
        {
            res.GetField(ref status, "status");//玩家状态
            if (index > 0 && gameModule != null)
            {
                gameModule.UpdateRoleState(index, status);
            }
        }

        int action = -1;
        if (res.HasField("action"))
        {
            res.GetField(ref action, "action");//玩家行为
        }

        {
            // The action codes are compared against DayTimeAction values; any other action shows
            // nothing.
            if (action == (int)DayTimeAction.DAYTIME_TYPE_21)//猎人开枪
            {
                UIPanelManager.Instance.OpenTopUI(200, -2000, EnumUIType.theSuperTipsUI, new object[] { "猎人对"+index+"号玩家开枪", "Siwang" });
               
                AudioManager.Instance.PlayGameAudio(32008);
            }
            else if (action == (int)DayTimeAction.DAYTIME_TYPE_20)//玩家自爆
            {
                UIPanelManager.Instance.OpenTopUI(200, -2000, EnumUIType.theSuperTipsUI, new object[] { index + "号玩家自爆", "Siwang" });
                // When the self-destructing seat holds the sheriff title, the chat line also says
                // the badge is gone.
                if (gameModule.CopTitleIndex == index)
                {
                    ChatModule.SendMessageToRoom((int)EnumChatChannel.Talk, index + "号玩家自爆,警徽消失");
                }
                else
                {
                    ChatModule.SendMessageToRoom((int)EnumChatChannel.Talk, index + "号玩家自爆");
                }
            }
        } 
    }
}
