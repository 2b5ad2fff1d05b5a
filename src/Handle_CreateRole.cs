/*
 * Handles the server's reply to role creation: when isUp is 1, it stores the returned role data in
 * PlayerModule and then enters the game.
 */
using UnityEngine;

/// <summary> 创建新账号角色信息
/// </summary>
public class Handle_CreateRole : MessageHandleBase
{
    public Handle_CreateRole()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        int isUp = 0;
        // A missing isUp field, or any value other than 1, leaves all state untouched.
        if (callback.data.HasField("isUp"))
        {
            callback.data.GetField(ref isUp, "isUp");

            // 提示创建角色.
            if (isUp == 1)
            {
                PlayerModule module = ModuleManager.Instance.GetModule<PlayerModule>();

                // 角色信息
                module.UpdateRoleInfo(callback.data);

                GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();
                gameModule.EnterGame();
            }
        }
    }
}
