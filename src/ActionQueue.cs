/// <summary>
/// 连接界面结束后执行的行为队列（UIPanelManager.OpenConnectingUI的参数）
/// </summary>
public class ActionQueue
{
}
