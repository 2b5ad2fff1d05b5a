/*
 * When someone cancels ready, the room goes back to Waiting, the start countdown UI closes and a
 * system message is posted to room chat.
 */
using UnityEngine;

/// <summary> 取消进入游戏倒计时推送
/// </summary>
public class Handle_RoomOverReady : MessageHandleBase
{

    public Handle_RoomOverReady()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;
        RoomModule.Instance.UpdateRoomState(EnumRoomStatus.Waiting, false);
        UIManager.Instance.CloseMutexUI(EnumUIType.theGameStartEffectUI);

        ChatModule.SendMessageToRoom((int)EnumChatChannel.System, "有人取消准备,请等待");

    }
}
