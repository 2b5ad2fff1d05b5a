/// <summary>
/// Night action kinds numbered 0 through 7.
/// </summary>
public enum NightAction
{
    NIGHT_TYPE_0 = 0,
    NIGHT_TYPE_1 = 1,
    NIGHT_TYPE_2 = 2,
    NIGHT_TYPE_3 = 3,
    NIGHT_TYPE_4 = 4,
    NIGHT_TYPE_5 = 5,
    NIGHT_TYPE_6 = 6,
    NIGHT_TYPE_7 = 7
}
