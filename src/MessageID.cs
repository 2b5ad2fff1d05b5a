/// <summary>
/// Network message identifiers, grouped by thousands: 1000s for account and login, 2000s for mail,
/// 3000s for matching and rooms, 4000s for in-game phases, then results, history, actions, friends
/// and competitions.
/// </summary>
public enum MessageID
{
    Error = -1,
    None = 0,
    Heartbeat = 1,
    Register = 1000,
    Login = 1001,
    ForceLogin = 1003,
    SocialInfo = 1004,
    RoleInfo = 1005,
    LoginPlatform = 1006,
    QuitLogin = 1007,
    GetRoomInfo = 1008,
    RoleCurrentScene = 1009,
    /// <summary>
    /// CreateRole is 1002, declared out of numeric order; only the assigned values matter, not
    /// declaration order.
    /// </summary>
    CreateRole = 1002,
    RandomName = 1010,
    CompeteInfo = 1011,
    GetEmail = 2000,
    PushEmail = 2001,
    MatchGame = 3000,
    GameReady = 3001,
    MatchSuccess = 3002,
    ReadySuccess = 3003,
    GameReadyTimeout = 3004,
    CreateRoom = 3010,
    RoomAction = 3011,
    RoomRefresh = 3012,
    RoomTalk = 3013,
    RoomList = 3014,
    RoomReady = 3015,
    RoomOverReady = 3016,
    ReBuildRoomInfo = 3500,
    GameBegin = 4000,
    GameNight = 4001,
    GameNightAction = 4002,
    GameDayTime = 4101,
    GameDayTimeAction = 4102,
    GameRoleStatus = 4200,
    GamePoliceBadgeStatus = 4201,
    RoomChatMessage = 4202,
    GameResult = 4300,
    GameResultRoleInfo = 5000,
    GameHistory = 6000,
    InteractAction = 7000,
    Action = 7001,
    Friend = 8000,
    FriendPush = 8001,
    AutoRefuseFriend = 8002,
    Compete = 9000,
    CompeteReward = 9001,
    ShopBuy = 9999,
    SendBulletScreen = 10000,
    PushBulletScreen = 10001
}
