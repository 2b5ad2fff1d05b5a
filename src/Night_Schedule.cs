/// <summary>
/// Steps of the night schedule numbered 0 to 6, with -1 meaning waiting.
/// </summary>
public enum Night_Schedule
{
    NIGHT_SCHEDULE_WAIT = -1,
    NIGHT_SCHEDULE_0 = 0,
    NIGHT_SCHEDULE_1 = 1,
    NIGHT_SCHEDULE_2 = 2,
    NIGHT_SCHEDULE_3 = 3,
    NIGHT_SCHEDULE_4 = 4,
    NIGHT_SCHEDULE_5 = 5,
    NIGHT_SCHEDULE_6 = 6
}
