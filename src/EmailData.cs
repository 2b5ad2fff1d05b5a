/// <summary>
/// 邮件数据
/// </summary>
public class EmailData : IReadJsonData
{
    public int Id;
    public string Title;
    public string Content;
    public EnumEmailState State;

    /// <summary>
    /// {id, title, content, state}；state: -1 普通邮件，0 可领取，1 已领取/已读
    /// </summary>
    public void ReadData(JSONObject data)
    {
        Id = Utilities.TryReadJsonInt("id", data);
        Title = Utilities.TryReadJsonString("title", data);
        Content = Utilities.TryReadJsonString("content", data);
        State = (EnumEmailState)Utilities.TryReadJsonInt("state", data);
    }
}
