/*
 * Lists the game's panels by number, and most members carry a Description attribute that names a
 * panel. System.ComponentModel is imported because DescriptionAttribute lives there; reading the
 * string back takes reflection, such as GetField on the member name and then GetCustomAttribute,
 * which returns null for a member without one. The none member is -1 while 0 names no member, so
 * default(EnumUIType) is 0 rather than none. Numbers run from 1 to 40 but skip 23. theGameQuitUI
 * has no Description, and theBattleUI and theRoomUI share the same string, Panel_room.
 */
using System.ComponentModel;

/// <summary>
/// 游戏面板类型
/// </summary>
public enum EnumUIType
{
    //定义UI枚举，以便判断UI是否已经打开
    none = -1,
    //连接中ui
    [Description("Panel_connecting")]
    theConnectUI = 1,
    //游戏退出中的UI
    theGameQuitUI = 2,
    //切换场景的Loading界面
    [Description("Panel_loading")]
    theChangeSceneUI =3,
    //登录界面
    [Description("Panel_login")]
    theLoginUI =4,
    //渠道账号（IOS）界面
    [Description("Panel_account")]
    theRegisterUI =5,
    //更新资源提示界面
    [Description("Panel_update")]
    theResourceUpdataUI =6,
    //角色创建界面
    [Description("Panel_createRole")]
    theCreateRoleUI =7,
    //主界面
    [Description("Panel_main")]
    theMainUI =8,
    //战斗UI
    [Description("Panel_room")]
    theBattleUI = 9,
    //游戏匹配成功后进入游戏UI
    [Description("Panel_MatchSuccess")]
    theGameReadyUI =10,
    //匹配失败退出UI
    [Description("Panel_MatchFail")]
    theMatchFailUI =11,
    //动作技能UI
    [Description("Panel_action")]
    theActionUI =12,
    //房间聊天界面
    [Description("Panel_room")]
    theRoomUI =13,
    //一轮投票结果
    [Description("Panel_voteResult")]
    theVoteResultUI =14,
    //结算界面
    [Description("Panel_result")]
    theBattleResultUI=15,
    //匹配中UI
    [Description("Panel_matching")]
    theMatchWaitUI=16,
    //可互相赠送的动作列表ui
    [Description("Panel_interactActionSelect")]
    theInteractActionSelectUI = 17,
    /*********************Life Section********************/
    //我的好友界面UI
    [Description("Panel_FriendMyUI")]
    theMyFriendUI = 18,
    //我的好友 添加好友搜索结果界面UI
    [Description("Panel_FriendSearchResultUI")]
    theFriendSearchUI = 19,
    //好友聊天
    [Description("Panel_FriendChatUI")]
    theFriendChatUI = 20,
    //好友角色详细信息界面UI
    [Description("Panel_RoleDetailUI")]
    theRoleDetailUI = 21,
    //游戏战绩界面UI
    [Description("Panel_RocordUI")]
    theGameRecordUI = 22,
    //游戏战绩回看界面UI
    [Description("Panel_RocordReviewUI")]
    theGameRecordReviewUI = 24,
    //游戏开房界面UI
    [Description("Panel_RoomCreateUI")]
    theRoomCreateUI = 25,
    //房间列表界面UI
    [Description("Panel_RoomListUI")]
    theRoomListUI = 26,
    //进入指定房间界面UI
    [Description("Panel_RoomEnterUI")]
    theRoomEnterUI = 27,
    //指定房间详细信息界面UI
    [Description("Panel_RoomDetailUI")]
    theRoomDetailUI = 28,
    //狼人杀房间界面UI
    [Description("Panel_InCop")]
    theInCopUI = 29,
    //邀请好友进房间界面UI
    [Description("Panel_FriendInviteUI")]
    theFriendInviteUI = 30,
    //上帝技能提示UI
    [Description("Panel_SuperTipsUI")]
    theSuperTipsUI = 31,
    //游戏开始特效UI
    [Description("Panel_GameStartEffectUI")]
    theGameStartEffectUI = 32,
    //房间观战界面UI
    [Description("Panel_RoomObserverUI")]
    theRoomObserverUI = 33,
    //新玩家交互
    [Description("Panel_PlayerInteractive")]
    thePlayerInteractiveUI = 34,
    //新人身份过程
    [Description("Panel_IdentityTween")]
    theIdentityTween = 35,     
    //游戏设置UI
    [Description("Panel_SettingUI")]
    theSettingUI = 36,
    //游戏公告界面
    [Description("Panel_Notice")]
    theNoticeUI = 37,
    //邮箱界面
    [Description("Panel_Email")]
    theEmailUI = 38,
    /// <summary>
    /// theBulletScreenInput is 39, and theMessageBoxTwo at 40 closes the range, so 40 is the
    /// highest value and a cast of 41 names no member.
    /// </summary>
    [Description("Panel_BulletScreenInput")]
    theBulletScreenInput = 39,
    /// <summary>
    /// 二级弹出框
    /// </summary>
    [Description("Panel_MessageBoxTwo")]
    theMessageBoxTwo = 40
}
