/*
 * Routes notifications by name to lists of ControllerHandler objects and keeps a separate
 * name-to-Type table. Handlers are added and removed per name. Each SendNotification overload
 * builds or takes a Notification and invokes that name's handlers on the calling thread before
 * returning. HttpTranslateManager checks HasNotificationHandler before delivering replies, so a
 * name counts as handled only while its list holds at least one entry. ExtEventArgs carries a verb
 * and a content object for EventHandler-based events such as InitCompleted.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 操作具体行为执行的类
/// </summary>
public class ExtEventArgs : EventArgs
{
    public ExtEventArgs(string verb, object content)
    {
        Content = content;
        Verb = verb;
    }

    public ExtEventArgs()
    {

    }

    public object Content { get; set; }
    public string Verb { get; set; }
}

/// <summary>
/// 负责处理通知中心
/// </summary>
public class MessageController : Singleton<MessageController>
{
    /// <summary>
    /// Version returns this static field, which starts empty.
    /// </summary>
    private static string version = string.Empty;

    public static int encrypt = 1;
    public static string secret = "YOUR_SECRET";
    public string Version
    {
        get
        {
            return version;
        }
    }

    #region 解析后的通知中心数据

    /// <summary>
    /// 接收到协议后，执行的协议类名称
    /// </summary>
    private Dictionary<string, Type> dicHandleType;
    
    /// <summary>
    /// 通知消息重组数据
    /// key : notification name
    /// value: List<ControllerHandler>
    /// 通知消息列表，包含自定义的数据对应的状态MonoBehavior
    /// 其中，该状态Mono执行对应的动作
    /// </summary>
    private Dictionary<string, List<ControllerHandler>> dicData = new Dictionary<string, List<ControllerHandler>>();

    private string name = string.Empty;
    #endregion

    #region 事件触发者
    /// <summary>
    /// 初始化完成事件
    /// </summary>
    public event EventHandler<ExtEventArgs> InitCompleted;

    #endregion

    /// <summary>
    /// 注册通知中心的Notification到处理集合中
    /// </summary>
    /// <param name="name">Notification Name</param>
    /// <param name="type">处理当前通知的处理类型</param>
    public void RegisterHanlder(string name, Type type)
    {
        // The type table is created on first registration; GetHandlerClassByName returns null
        // until then.
        if (dicHandleType == null)
        {
            dicHandleType = new Dictionary<string, Type>();
        }
        // Dictionary.Add throws ArgumentException if the name is already registered.
        dicHandleType.Add(name, type);
    }

	public Type GetHandlerClassByName(string name)
	{
		if (dicHandleType != null && dicHandleType.ContainsKey(name))
		{
			return dicHandleType[name];
		}
		return null;
	}

	/// <summary>
	/// 判断是否有该消息类型的Handler
	/// True  -- 有
	/// False -- 无
	/// </summary>
	/// <param name="notificationName"></param>
	/// <returns></returns>
	public bool HasNotificationHandler(string notificationName)
	{
		return dicData.ContainsKey(notificationName);
	}
    /// <summary>
    /// 把处理通知类添加到对应的消息列表中去
    /// </summary>
    /// <param name="NotificationNames">通知消息名称</param>
    /// <param name="handler">对应的通知监听类</param>
    public void AddNotification(string NotificationNames, ControllerHandler handler)
    {
        List<ControllerHandler> lstHandler = null;

        // A name's list is created with its first handler, which makes HasNotificationHandler true
        // for that name.
        if (!dicData.ContainsKey(NotificationNames))
        {
            lstHandler = new List<ControllerHandler>();
            dicData.Add(NotificationNames, lstHandler);
        }
        else
        {
            lstHandler = dicData[NotificationNames];
        }
        // The same handler may be added twice and is then invoked twice per notification.
        lstHandler.Add(handler);
    }

    /// <summary>
    /// 移除对应消息类型中的个体监听
    /// </summary>
    /// <param name="NotificationNames">消息名称</param>
    /// <param name="handler">处理消息的监听</param>
    public void RemoveNotification(string NotificationNames, ControllerHandler handler)
    {
        if (dicData.ContainsKey(NotificationNames))
        {
            List<ControllerHandler> lstHandler = dicData[NotificationNames];
            // Remove takes out only the first matching entry, so a handler added twice stays
            // listed once.
            if (lstHandler.Contains(handler))
            {
                lstHandler.Remove(handler);
            }
            // An emptied list is dropped, so HasNotificationHandler turns false and later
            // notifications of that name are ignored.
            if (lstHandler.Count <= 0)
            {
                dicData.Remove(NotificationNames);
            }
        }
    }

    /// <summary>
    /// 移除所有的监听组数据
    /// </summary>
    public void RemoveAllNotification()
    {
        // Clears every name's handlers but leaves the type table from RegisterHanlder untouched.
        dicData.Clear();
    }

    /// <summary>
    ///通过发送消息通知处理的Monobehavior（无内容）
    /// </summary>
    /// <param name="NotificationNames">消息通知类</param>
    /// <param name="sender">发送者</param>
    public void SendNotification(string NotificationNames, object sender)
    {
        this.SendNotification(new Notification(NotificationNames, sender, null));
    }

    /// <summary>
    ///通过发送消息通知处理的Monobehavior
    /// </summary>
    /// <param name="NotificationNames">消息通知类</param>
    /// <param name="sender">发送者</param>
    /// <param name="content">消息内容</param>
    public void SendNotification(string NotificationNames, object sender, object content)
    {
        this.SendNotification(new Notification(NotificationNames, sender, content));
    }

    /// <summary>
    ///通过发送消息通知处理的Monobehavior
    /// </summary>
    /// <param name="NotificationNames">消息通知类</param>
    /// <param name="sender">发送者</param>
    /// <param name="content">消息内容</param>
    /// <param name="dicParams">扩展数据字典</param>
    public void SendNotification(string NotificationNames, object sender, object content, params object[] dicParams)
    {
        // The params array is handed to the Notification constructor as extra data.
        this.SendNotification(new Notification(NotificationNames, sender, content, dicParams));
    }

    /// <summary>
    /// 发送通知消息，这个不是通过线程执行的
    /// </summary>
    /// <param name="notify"></param>
    public void SendNotification(Notification notify)
    {
        // Delivery is synchronous: all handlers run on the caller's thread before this returns.
        DoHandleByDispatcher(notify);
    }
	
    
		/// <summary>
    /// 处理消息的获得
    /// 通过查表的方式，一个notification对应多个的MonoBehavior处理
    /// </summary>
    /// <param name="notify">消息</param>
    private void DoHandleByDispatcher(Notification notify)
    {
        // Names with no handlers are ignored silently.
        if (dicData == null || !dicData.ContainsKey(notify.Name))
        {
            return;
        }
        List<ControllerHandler> lstHandlers = dicData[notify.Name];
        
        // Iterates a copy, so a handler that adds or removes handlers for this name during
        // dispatch does not disturb the loop; a handler removed mid-loop still gets this
        // notification.
        List<ControllerHandler> lstTemp = new List<ControllerHandler>(lstHandlers);
        for (int i = 0; i < lstTemp.Count; i++)
        {
            ControllerHandler handler = lstTemp[i];
            // Null entries, which AddNotification accepts, are skipped.
            if (handler != null)
            {
                handler.Invoke(notify);
            }
        }
    }
}
