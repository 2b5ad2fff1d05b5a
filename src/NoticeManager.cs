using System.Collections.Generic;

/// <summary>
/// Holds the notice list received from the server. The handler is registered in the constructor,
/// once per instance.
/// </summary>
public class NoticeManager
{
	private static NoticeManager instance;

	public List<NoticeData> noticeDataList = new List<NoticeData>();

	private NoticeManager()
	{
		Singleton<MessageController>.Instance.AddNotification("GetNotice", new ControllerHandler(GetNotice));
	}

	public static NoticeManager Instance
	{
		get
		{
			if(instance == null)
				instance = new NoticeManager();
			return instance;
		}
	}

	public void SendGetNotice()
	{
		Notification notice = new Notification("GetNotice", this, null, new Dictionary<string, object>());
		Singleton<HttpTranslateManager>.Instance.SendMessage(notice, "http://game.example/game/notices", false);
	}

	/// <summary>
	/// Raises the release event.
	/// </summary>
	public void OnRelease()
	{
		// A new delegate to the same method on the same object compares equal, so this removes the
		// one added in the constructor.
		Singleton<MessageController>.Instance.RemoveNotification("GetNotice", new ControllerHandler(GetNotice));
		noticeDataList.Clear();
	}

	/// <summary>
	/// Gets the notice.
	/// </summary>
	/// <param name="notify">Notify.</param>
	private void GetNotice(Notification notify)
	{
		this.noticeDataList.Clear();
		// Content must be a list of dictionaries. Otherwise dataList is null and the loop throws.
		List<object> dataList = notify.Content as List<object>;
		for(int i = 0;i < dataList.Count;i++)
		{
			Dictionary<string, object> dataDict = dataList[i] as Dictionary<string, object>;
			NoticeData data = new NoticeData();
			data.Parse(dataDict);
			this.noticeDataList.Add(data);
		}
		// Highest nid comes first. For example, 3, 7, 5 becomes 7, 5, 3.
		this.noticeDataList.Sort((NoticeData left, NoticeData right) => {
			
			return right.ID.CompareTo(left.ID);
		});
	}

	public static void Release()
	{
		// Throws if Instance was never read. The next Instance is a new manager that registers again.
		instance.OnRelease();
		instance = null;
	}
}
