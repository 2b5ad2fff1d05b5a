/*
 * Applies one night stage sent by the server. It reads the stage, day, night and action time, ends
 * any voice turn, and stores the deadline and day info in GameModule. It then does stage-specific
 * UI work and finally passes the stage and time to StartScheduleAction.
 */
using SocketIO;

public class Handle_GameNight : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        var data = callback.data;

        int schedule = 0;
        if (data.HasField("schedule"))
        {
            data.GetField(ref schedule, "schedule");
        }

        int night = -1;
        if (data.HasField("night"))
        {
            data.GetField(ref night, "night");
        }
        int day = -1;
        if (data["day"])
        {
            data.GetField(ref day, "day");
        }
        // Passing -1 ends any speaking turn, which closes an open mic and stops the speaking
        // countdown before the night work starts.
        ModuleManager.Instance.GetModule<VoiceModule>().VoiceOperate(-1, -1, -1);
        var gameModule = ModuleManager.Instance.GetModule<GameModule>();
        //时间
        int time = 0;
        if (data["time"])
        {
            data.GetField(ref time, "time");
            gameModule.SetActionEndTime(time);
        }
        // Both values must be present. night becomes a flag: night=1 gives true and any other
        // value gives false.
        if (day != -1 && night != -1)
        {
            gameModule.SetGameDayInfo(day, night == 1);
        }

        Night_Schedule nightSchedule = (Night_Schedule)schedule;
        switch (nightSchedule)
        {
            case Night_Schedule.NIGHT_SCHEDULE_WAIT:
                Singleton<MessageController>.Instance.SendNotification("wolfaction_update", this, false);
                break;
            // Stage 0 clears the wolf target and the vote and campaign lists, closes three result
            // and action UIs, and then broadcasts begin_night with the time.
            case Night_Schedule.NIGHT_SCHEDULE_0:
                if (gameModule != null)
                {
                    gameModule.SetWolfTarget(0);
                    gameModule.SetVoltList(null);
                    gameModule.SetCampaignList(null);
                }
                UIManager.Instance.CloseMutexUI(EnumUIType.theActionUI);
                UIManager.Instance.CloseMutexUI(EnumUIType.theVoteResultUI);
                UIManager.Instance.CloseMutexUI(EnumUIType.theBattleResultUI);
                Singleton<MessageController>.Instance.SendNotification("begin_night", this, time);
                Singleton<MessageController>.Instance.SendNotification("wolfaction_update", this, false);
                break;
            // Stages 1 to 6 need no extra work here and rely only on StartScheduleAction below.
            case Night_Schedule.NIGHT_SCHEDULE_1:
                break;
            case Night_Schedule.NIGHT_SCHEDULE_2:
                break;
            case Night_Schedule.NIGHT_SCHEDULE_3:
                break;
            case Night_Schedule.NIGHT_SCHEDULE_4:
                break;
            case Night_Schedule.NIGHT_SCHEDULE_5:
                break;
            case Night_Schedule.NIGHT_SCHEDULE_6:
                break;
        }
        // Runs for every schedule value, including values outside the listed cases.
        gameModule.StartScheduleAction(nightSchedule, time);
    }
}
