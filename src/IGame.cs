/// <summary>
/// 游戏主体标记接口（Game实现）
/// </summary>
public interface IGame
{
}
