/// <summary>
/// 房间模式
/// </summary>
public enum EnumRoomModel
{
    /// <summary>
    /// This is the only member, so its value 0 is also the default.
    /// </summary>
    KillAll,
}
