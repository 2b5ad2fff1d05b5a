/*
 * Wraps one NetworkManager behind a singleton so game code can connect, close, register socket
 * event callbacks and send messages by MessageID without holding the manager itself. Every member
 * forwards to that manager.
 */
using System;
using SocketIO;

public class GameNet : Singleton<GameNet>
{
    /// <summary>
    /// Created once in the constructor and never reassigned, so it is non-null for every call
    /// below.
    /// </summary>
    private NetworkManager netMgr;

    public bool IsConnected
    {
        get { return netMgr.IsConnected; }
    }

    public GameNet()
    {
        netMgr = new NetworkManager();
    }

    #region Unity 消息响应
    #endregion

    #region 私有函数
    #endregion

    #region 公共函数

    public void OnInit()
    {
        netMgr.OnInit();
    }

    /// <summary>
    /// 连接的URL
    /// </summary>
    public void Connect(string url)
    {
        netMgr.CreateConnect(url);
    }

    public void Close()
    {
        netMgr.Close();
    }

    public void RegisterSocketEvent(string eventName, Action<SocketIOEvent> callback)
    {
        netMgr.RegisterSocketEvent(eventName, callback);
    }

    public void UnRegiserSocketEvent(string eventName, Action<SocketIOEvent> callback)
    {
        netMgr.UnRegiserSocketEvent(eventName, callback);
    }

    public void Send(MessageID msgId)
    {
        netMgr.Send(msgId);
    }
    /// <summary>
    /// With isShowLog true (the default), data.ToString() runs before sending, so data must be
    /// non-null. Pass false to send without writing the payload to the log.
    /// </summary>
    public void Send(MessageID msgId, JSONObject data, bool isShowLog = true)
    {
        if (isShowLog)
        {
            GameDebug.Log(data.ToString());
        }
        netMgr.Send(msgId, data);
    }

    #endregion



}
