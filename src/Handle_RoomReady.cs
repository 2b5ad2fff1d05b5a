/*
 * Starts the pre-game countdown: it opens the start effect UI with the time value when that field
 * is found, sets the room state to Day in every case, and posts a system message to room chat.
 */
using UnityEngine;

/// <summary> 进入游戏倒计时推送
/// </summary>
public class Handle_RoomReady : MessageHandleBase
{
    public Handle_RoomReady()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        // 倒计时
        int time = 0;
        if (jsonData.GetField("time"))
        {
            jsonData.GetField(ref time, "time");

            UIManager.Instance.OpenMutexUI(false, EnumUIType.theGameStartEffectUI, time);
        }

        RoomModule.Instance.UpdateRoomState(EnumRoomStatus.Day, false);

        ChatModule.SendMessageToRoom((int)EnumChatChannel.System, "所有人准备完成,游戏马上开始");
    }
}
