using System.Collections.Generic;

public class NoticeData
{
	/// <summary>
	/// ID
	/// </summary>
	public int ID;
	/// <summary>
	/// 标题
	/// </summary>
	public string title;
	/// <summary>
	/// 内容
	/// </summary>
	public string content;

	/// <summary>
	/// Parse the specified data.
	/// </summary>
	/// <param name="data">Data.</param>
	public void Parse(Dictionary<string,object> data)
	{
		// A missing key keeps the previous value. nid must be numeric text, or int.Parse throws
		// FormatException.
		if(data.ContainsKey("content"))
			this.content = data["content"].ToString();
		if(data.ContainsKey("title"))
			this.title = data["title"].ToString();
		if(data.ContainsKey("nid"))
			this.ID = int.Parse(data["nid"].ToString());
	}

}
