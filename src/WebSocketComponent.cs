using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;
using SocketIO;
using SocketIOClient;
using SocketIOClient.Common;
using UnityEngine;

/// <summary>
/// The socket.io connection. SocketIOClient does the socket.io work on its own threads; the events
/// it receives are queued and handed out on the main thread in Update: each "msg" to the handler
/// Factory_CreateMessage makes for its "t", every other event to the callbacks registered with On.
/// </summary>
public class WebSocketComponent : MonoBehaviour
{
    private SocketIOClient.SocketIO socket;
    private Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();
    private Queue<SocketIOEvent> eventQueue = new Queue<SocketIOEvent>();

    public bool IsConnected
    {
        get { return socket != null && socket.Connected; }
    }

    #region Unity 消息响应

    void Update()
    {
        while (true)
        {
            SocketIOEvent ev;
            lock (eventQueue)
            {
                if (eventQueue.Count == 0)
                {
                    return;
                }
                ev = eventQueue.Dequeue();
            }
            Dispatch(ev);
        }
    }

    void OnDestroy()
    {
        Close();
    }

    #endregion

    #region 私有函数

    private void Dispatch(SocketIOEvent ev)
    {
        if (ev.name == SocketMessageNames.EVENT)
        {
            int t = 0;
            ev.data.GetField(ref t, "t");
            MessageHandleBase handle = Factory_CreateMessage.Instance.CreateNetMessage((MessageID)t);
            if (handle == null)
            {
                Debug.Log("没有处理的消息 t = " + t);
                return;
            }
            handle.HandleMessage(ev);
            return;
        }

        List<Action<SocketIOEvent>> callbacks;
        if (handlers.TryGetValue(ev.name, out callbacks))
        {
            foreach (Action<SocketIOEvent> callback in callbacks.ToArray())
            {
                callback(ev);
            }
        }
    }

    private void Enqueue(string name, JSONObject data)
    {
        lock (eventQueue)
        {
            eventQueue.Enqueue(new SocketIOEvent(name, data));
        }
    }

    /// <summary>
    /// RawText is the event as sent: ["name", data, ...]; the first datum becomes the event's data.
    /// </summary>
    private Task OnAnyEvent(string name, IEventContext ctx)
    {
        JsonElement args = JsonSerializer.Deserialize<JsonElement>(ctx.RawText);
        Enqueue(name, args.GetArrayLength() > 1 ? new JSONObject(args[1].GetRawText()) : null);
        return Task.CompletedTask;
    }

    #endregion

    #region 公共函数

    /// <summary>
    /// url: ws://ip:port/socket.io/?EIO=4&amp;transport=websocket; the path, EIO and transport
    /// become the client's options. A connection already open is closed first.
    /// </summary>
    public void Connect(string url)
    {
        Close();
        Uri uri = new Uri(url);
        NameValueCollection query = HttpUtility.ParseQueryString(uri.Query);
        SocketIOOptions options = new SocketIOOptions();
        options.Path = uri.AbsolutePath;
        options.EIO = query["EIO"] == "3" ? EngineIO.V3 : EngineIO.V4;
        options.Transport = query["transport"] == "websocket" ? TransportProtocol.WebSocket : TransportProtocol.Polling;

        socket = new SocketIOClient.SocketIO(new Uri(uri.GetLeftPart(UriPartial.Authority)), options);
        socket.OnAny(OnAnyEvent);
        socket.OnConnected += (sender, e) => Enqueue(SocketMessageNames.CONNECT, null);
        socket.OnDisconnected += (sender, reason) => Enqueue(SocketMessageNames.DISCONNECT, null);
        socket.OnError += (sender, error) => Enqueue(SocketMessageNames.ERROR, null);
        socket.ConnectAsync();
    }

    public void Close()
    {
        if (socket == null)
        {
            return;
        }
        // Disposing an open client makes it reconnect, so it is disconnected first.
        SocketIOClient.SocketIO closing = socket;
        socket = null;
        closing.DisconnectAsync().ContinueWith(task => closing.Dispose());
    }

    public void On(string ev, Action<SocketIOEvent> callback)
    {
        if (!handlers.ContainsKey(ev))
        {
            handlers[ev] = new List<Action<SocketIOEvent>>();
        }
        handlers[ev].Add(callback);
    }

    public void Off(string ev, Action<SocketIOEvent> callback)
    {
        if (handlers.ContainsKey(ev))
        {
            handlers[ev].Remove(callback);
        }
    }

    /// <summary>
    /// The data goes out as a JSON object, not as its text.
    /// </summary>
    public void Emit(string ev, JSONObject data)
    {
        socket.EmitAsync(ev, new object[] { JsonSerializer.Deserialize<JsonElement>(data.ToString()) });
    }

    #endregion
}
