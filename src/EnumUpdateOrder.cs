/// <summary>
/// 资源更新等级
/// </summary>
public enum EnumUpdateOrder
{
    First = 1,    //  立刻执行的资源更新
    /// <summary>
    /// Values continue implicitly: Second 2, Third 3, Four 4. 0 names no order.
    /// </summary>
    Second,
    Third,
    Four
}
