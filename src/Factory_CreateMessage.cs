/// <summary>
/// Maps each incoming message ID to a newly built handler object derived from MessageHandleBase, so
/// the network layer can dispatch a message by asking this singleton for a handler and calling its
/// HandleMessage. Each call creates a fresh instance and the factory keeps no state, so handlers
/// are never shared between messages. An ID with no case gives a null result, which callers have to
/// check before use.
/// </summary>
public class Factory_CreateMessage : Singleton<Factory_CreateMessage>
{
    #region Unity 消息响应
    #endregion 

    #region 私有函数
    #endregion

    #region 公共函数
    /// <summary>
    /// Chooses by exact enum value, and each case is an independent return. Adding an ID therefore
    /// takes one case here plus one MessageHandleBase subclass. An ID that is left out yields null
    /// rather than an error.
    /// </summary>
    public MessageHandleBase CreateNetMessage(MessageID msgID)
    {
        switch (msgID)
        {
            case MessageID.Error:
                return new Handle_Error();
            case MessageID.Register:
                return new Handle_Register();
            case MessageID.Login:
                return new Handle_Login();
            case MessageID.CreateRole:
                return new Handle_CreateRole();
            case MessageID.MatchGame:
                return new Handle_MatchGame();
            case MessageID.MatchSuccess:
                return new Handle_MatchSuccess();
            case MessageID.GameReady:
                return new Handle_GameReady();
            case MessageID.ReadySuccess:
                return new Handle_ReadySuccess();
            case MessageID.GameReadyTimeout:
                return new Handle_ReadyTimeout();
            // Several IDs map to handlers whose names differ from the ID, for example SocialInfo
            // to Handle_RoleDetail here, RoomRefresh to Handle_RoomRefreshPush and
            // GameReadyTimeout to Handle_ReadyTimeout. When tracing a message, search by case
            // rather than by handler name.
            case MessageID.SocialInfo:
                return new Handle_RoleDetail();
            case MessageID.RoleInfo:
                return new Handle_RoleInfo();
            case MessageID.CreateRoom:
                return new Handle_CreateRoom();
            case MessageID.RoomList:
                return new Handle_RoomList();
            case MessageID.RoomAction:
                return new Handle_RoomAction();
            case MessageID.RoomRefresh:
                return new Handle_RoomRefreshPush();
            case MessageID.RoomTalk:
                return new Handle_RoomTalk();
            case MessageID.RoomOverReady:
                return new Handle_RoomOverReady();
            case MessageID.RoomReady:
                return new Handle_RoomReady();
            case MessageID.LoginPlatform:
                return new Handle_LoginPlatform();
            case MessageID.QuitLogin:
                return new Handle_QuitLogin();
            case MessageID.ForceLogin:
                return new Handle_ForceLogin();

            case MessageID.GameBegin:
                return new Handle_GameBegin();
            case MessageID.GameNight:
                return new Handle_GameNight();
            case MessageID.GameNightAction:
                return new Handle_GameNightAction();
            case MessageID.GameRoleStatus:
                return new Handle_UpdateRoleState();
            case MessageID.GamePoliceBadgeStatus:
                return new Handle_GamePoliceBadgeStatus();
            // RoomChatMessage, GameRoleStatus and ShopBuy also go to handlers named differently
            // from their IDs: Handle_DeadChat, Handle_UpdateRoleState and Handle_SendBuyShopItem.
            case MessageID.RoomChatMessage:
                return new Handle_DeadChat();
            case MessageID.Friend:
                return new Handle_Friend();
            case MessageID.FriendPush:
                return new Handle_FriendPush();
            case MessageID.Heartbeat:
                return new Handle_Heartbeat();
            case MessageID.AutoRefuseFriend:
                return new Handle_AutoRefuseFriend();
            case MessageID.RandomName:
                return new Handle_RandomRoleName();
            case MessageID.RoleCurrentScene:
                return new Handle_RoleCurrentScene();
            case MessageID.PushBulletScreen:
                return new Handle_PushBulletScreen();
            case MessageID.SendBulletScreen:
                return new Handle_SendBulletScreen();
            case MessageID.ShopBuy:
                return new Handle_SendBuyShopItem();
            case MessageID.GameDayTime:
                return new Handle_GameDayTime();
            case MessageID.GameDayTimeAction:
                return new Handle_GameDayTimeAction();
            case MessageID.InteractAction:
                return new Handle_InteractAction();
            case MessageID.Action:
                return new Handle_Action();
            case MessageID.GetEmail:
                return new Handle_GetEmail();
            case MessageID.PushEmail:
                return new Handle_PushEmail();
            case MessageID.Compete:
                return new Handle_Compete();
            // GameResult is handled by Handle_GameOver, not by a class named after the ID.
            case MessageID.GameResult:
                return new Handle_GameOver();
            case MessageID.CompeteReward:
                return new Handle_CompeteReward();
            case MessageID.CompeteInfo:
                return new Handle_CompeteInfo();
            case MessageID.ReBuildRoomInfo:
                return new Handle_ReBuildRoomInfo();
            case MessageID.GameHistory:
                return new Handle_GameHistory();
            case MessageID.GameResultRoleInfo:
                return new Handle_GameResultRoleInfo();
        }
        // Reached for any ID without a case, including integer values cast to MessageID that the
        // enum does not define. Returning null instead of throwing leaves the caller to skip or
        // report the unknown message.
        return null;
    }
    #endregion
}
