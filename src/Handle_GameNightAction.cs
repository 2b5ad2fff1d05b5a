/*
 * Applies a night action broadcast: it reads isUp, action, identity, target and index, and for
 * actions within the NightAction range dispatches to the matching role step. Results update
 * GameModule (seer check, antidote and poison use, SetWolfTarget), post to the room or wolf chat,
 * and close the action panel once the local action is confirmed with isUp 1. Target and index are
 * seat numbers and stay 0 when absent.
 */
using SocketIO;

/// <summary>
/// 刷新夜间行为
/// </summary>
public class Handle_GameNightAction : MessageHandleBase
{
    /// <summary>
    /// Handles a night-action broadcast. Steps outside 0 to 7 are ignored.
    /// </summary>
    public override void HandleMessage(SocketIOEvent callback)
    {
        JSONObject res = callback.data;

        int isup = 0;
        if (res.GetField("isUp"))
        {
            res.GetField(ref isup, "isUp");
        }

        int stepID = -1;
        if (res.GetField("action"))
        {
            res.GetField(ref stepID, "action");//玩家事物
        }

        int identity = 0;
        if (res.GetField("identity"))
        {
            res.GetField(ref identity, "identity");//身份
        }

        int targetID = 0;
        if (res.GetField("target"))
        {
            res.GetField(ref targetID, "target");//目标ID
        }

        int playerindex = 0;
        if (res.GetField("index"))
        {
            res.GetField(ref playerindex, "index");
        }

        if (stepID >= (int)NightAction.NIGHT_TYPE_0 && stepID <= (int)NightAction.NIGHT_TYPE_7)
        {
            GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();
            ChatModule chatModule = ModuleManager.Instance.GetModule<ChatModule>();
            switch ((NightAction)stepID)
            {
                case NightAction.NIGHT_TYPE_0://夜晚开始
                    break;
                case NightAction.NIGHT_TYPE_1://预言家检查某玩家身份
                    #region
                    string identifyStr = string.Empty;
                    UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
                    string icon = string.Empty;
                    // Only identity 1 counts as good; 0 from a missing field, or any other value,
                    // shows the wolf label and icon.
                    if (identity == 1)
                    {
                        identifyStr = "好人";
                        icon = "lrs_ui_haoren";
                    }
                    else
                    {
                        identifyStr = "狼人";
                        icon = "lrs_ui_huairen";
                    }

                    // The raw identity value is recorded for the target seat, not the label.
                    if (gameModule != null)
                    {
                        //设置预言家身份
                        gameModule.SetSeerPlayerIdentity(targetID, identity);
                    }
                    ChatModule.SendMessageToRoom((int)EnumChatChannel.System, targetID + "号玩家是" + identifyStr);
                        UIPanelManager.Instance.OpenTopUI(200, -2000, EnumUIType.theSuperTipsUI, new object[] { targetID + "号玩家身份是:" + identifyStr, icon });
                    #endregion
                    break;
                case NightAction.NIGHT_TYPE_2://狼人杀人
                    #region
                    // A wolf choice is shown only when both the target seat and the choosing
                    // wolf's seat are non-zero. The refresh notification carries them as [target,
                    // index], and a wolf chat entry in the listed colours is queued under the
                    // chooser's name.
                    if (targetID != 0 && playerindex != 0)
                    {
                        Singleton<MessageController>.Instance.SendNotification("RefreshWolfSelectTarget", this, null, new object[] { targetID, playerindex });
                        ChatData wolfData = new ChatData(playerindex, gameModule.GetPlayerDataByIndex(playerindex).Name, "杀" + targetID + "号玩家", EnumChatChannel.Identity, new UnityEngine.Color(0.239215684f, 0.882352948f, 0.8980392f), UnityEngine.Color.white);
                        chatModule.EnWolfQueue(wolfData);
                    }
                    #endregion
                    break;
                case NightAction.NIGHT_TYPE_3://女巫用灵药
                    #region
                    // isUp 1 confirms the witch's own use: the antidote flag is set to 1 and the
                    // action panel closes; other values change nothing.
                    if (isup == 1)
                    {
                        gameModule.SetUseAntidote(1);
                        UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
                    }
                    #endregion
                    break;

                case NightAction.NIGHT_TYPE_4://女巫用毒药
                    #region
                    // Same confirmation pattern as the antidote, for the poison flag.
                    if (isup == 1)
                    {
                        gameModule.SetUsePoison(1);
                        UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
                    }
                    #endregion
                    break;

                case NightAction.NIGHT_TYPE_5://保卫行为
                    #region
                    // A non-zero target is stored through SetWolfTarget; Handle_GameDayTime resets
                    // it to 0 at DAYTIME_DIE_1.
                    if (gameModule != null)
                    {
                        if (targetID != 0)
                        {
                            gameModule.SetWolfTarget(targetID);
                        }
                    }
                    #endregion
                    break;
                case NightAction.NIGHT_TYPE_6://狼人交流
                    #region
                    // As with day-time system messages, the whole event object is queued, here
                    // into the wolf chat.
                    if (res.HasField("msg"))
                    {
                        chatModule.EnWolfQueue(res);
                    }
                    #endregion
                    break;
                case NightAction.NIGHT_TYPE_7://守护玩家
                    #region
                    // The guard confirmation posts the guarded seat to system chat and closes the
                    // action panel.
                    if (isup == 1)
                    {
                        ChatModule.SendMessageToRoom((int)EnumChatChannel.System, "你守护了" + targetID + "号玩家");
                        UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
                    }
                    #endregion
                    break;
            }
        }

    }
}
