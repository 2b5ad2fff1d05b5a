/// <summary>
/// Match kinds; the room kinds use the number in their names as their value, so NineRoom is 9, and
/// -1 cancels.
/// </summary>
public enum MatchGameType
{
    CancelMatch = -1,
    All = 0,
    FiveRoom_Test = 5,
    SixRoom_Test = 6,
    NineRoom = 9,
    TwelveRoom = 12,
    SixteenRoom = 16
}
