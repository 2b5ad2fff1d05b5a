/*
 * Applies a day-time action broadcast: it reads isUp, action, current and exit (each 0 when
 * absent) and dispatches on the action as a DayTimeAction. Each step forwards to a notification,
 * the voice module, the room chat queue or the action panel. Several steps fall through without
 * effect. For steps 2, 20, 23 and 24, the branch taken depends on whether isUp equals 1.
 */
using SocketIO;

/// <summary>
/// 刷新白天行为
/// </summary>
public class Handle_GameDayTimeAction : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        JSONObject res = callback.data;

        int isup = 0;
        if (res.HasField("isUp"))
        {
            res.GetField(ref isup, "isUp");
        }

        int stepID = 0;
        if (res.HasField("action"))
        {
            res.GetField(ref stepID, "action");
        }

        int currentindex = 0;
        if (res.HasField("current"))
        {
            res.GetField(ref currentindex, "current");
        }

        int exitindex = 0;
        if (res.HasField("exit"))
        {
            res.GetField(ref exitindex, "exit");
        }

        ChatModule chatModule = ModuleManager.Instance.GetModule<ChatModule>();
        GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();
        switch ((DayTimeAction)stepID)
        {
            case DayTimeAction.DAYTIME_TYPE_1://开始竞选警长
                break;
            case DayTimeAction.DAYTIME_TYPE_2://退选警长
                #region
                // With isUp 1 the campaign speaking state is switched off and GameModule records
                // the withdrawal; any other value broadcasts the withdrawn seat taken from exit.
                if (isup == 1)
                {
                    Singleton<MessageController>.Instance.SendNotification("campaignsheriff", this, false);
                    //退选警长的话，接下来就不会收到参与竞选的信息了
                    gameModule.isExitCampaignSheriff = true;
                }
                else
                {
                    Singleton<MessageController>.Instance.SendNotification("CampaignsheriffExit", this, exitindex);
                }
                #endregion
                break;

            case DayTimeAction.DAYTIME_TYPE_3://发言结束
                break;
            case DayTimeAction.DAYTIME_TYPE_10://开始发言
                // Speaking starts only when current was actually sent, so a missing field never
                // starts seat 0.
                if (res.HasField("current"))
                {
                    VoiceModule voiceModule = ModuleManager.Instance.GetModule<VoiceModule>();
                    voiceModule.StartSpeak(currentindex);
                }
                break;
            case DayTimeAction.DAYTIME_TYPE_11://系统推送消息
                if (res.HasField("msg"))
                {
                    // The whole event object, not just msg, is queued for the room chat.
                    chatModule.EnRoomQueue(res);
                }
                break;
            case DayTimeAction.DAYTIME_TYPE_12://结束发言
                #region
                // Unlike the start step, this step does not check for current, so a missing field
                // ends seat 0; the mic button is also reset to off.
                ModuleManager.Instance.GetModule<VoiceModule>().EndSpeak(currentindex);
                Singleton<MessageController>.Instance.SendNotification("mic_button_status", this, false);
                #endregion
                break;
            case DayTimeAction.DAYTIME_TYPE_20://狼刀行为
                #region
                if (isup == 1)
                {
                    // false here is the counterpart of the true sent when Handle_GameDayTime
                    // starts a day (DAYTIME_COP_0).
                    Singleton<MessageController>.Instance.SendNotification("wolfaction_update", this, false);
                }
                #endregion
                break;
            case DayTimeAction.DAYTIME_TYPE_21://猎人用技能 
                            break;
            case DayTimeAction.DAYTIME_TYPE_22://狼人退票VoltTo
                break;
            case DayTimeAction.DAYTIME_TYPE_23:
            case DayTimeAction.DAYTIME_TYPE_24://警长将警徽移交给他人，行为
                if (isup == 1)
                {
                    UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
                }
                break;
        }
    }
}
