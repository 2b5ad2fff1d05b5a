/// <summary>
/// Controller层消息处理
/// </summary>
/// <param name="notify"></param>
public delegate void ControllerHandler(Notification notify);
