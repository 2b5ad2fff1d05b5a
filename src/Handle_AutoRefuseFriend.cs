/************************************************************************/
/* 设置好友自动拒绝开关消息返回
/************************************************************************/
using UnityEngine;

public class Handle_AutoRefuseFriend : MessageHandleBase
{
    public Handle_AutoRefuseFriend()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        int isUp = Utilities.TryReadJsonInt("isUp", jsonData);
        int onf = Utilities.TryReadJsonInt("onf", jsonData);

        // The switch is on only when onf equals 1; 0 or any other value, such as 2, sets
        // AutoRefuseFriend to false and overwrites the earlier setting.
        Singleton<SettingManager>.Instance.AutoRefuseFriend = onf == 1;
    }


}
