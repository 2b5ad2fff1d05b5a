/// <summary>
/// Supplies download tip text as a string.
/// </summary>
public interface IVersionTips
{
    string GetDownLoadTips();
}
