using System;
using UnityEngine;
using SocketIO;

public sealed class NetworkManager  {

		private GameObject netObj;
		/// <summary>
		/// Set only by OnInit and cleared by Close, so it is null before the first OnInit and after
		/// each Close.
		/// </summary>
		private WebSocketComponent socketComponent;

	public NetworkManager()
		{
				IsInitOK = false;
		}

		public bool IsInitOK {
				get;
				private set;
		}

		public bool IsConnected 
		{
				get
				{
						// Reports false rather than throwing when OnInit has not run or Close has
						// already cleared the component.
						if (socketComponent == null)
								return false;

						return socketComponent.IsConnected;
				}
		}

		public GameObject NetObject {
				get {
						return netObj;
				}
		}

	  public void OnInit()
	  {
				// A repeated OnInit reuses the existing object and component instead of creating a
				// second one.
				if (netObj == null) {
						netObj = new GameObject ("NetObject");

						socketComponent = netObj.AddComponent<WebSocketComponent> ();
				}

				netObj.SetActive (true);
				// Keeps the socket object alive across scene loads until Close destroys it.
				GameObject.DontDestroyOnLoad (netObj);
				IsInitOK = true;
	  }
		public void CreateConnect(string url)
		{
				if (IsInitOK) {
						socketComponent.Connect (url);
				} else {
						Debug.Log ("连接没有初始化！");
				}
		}
		public void Close()
		{
				if (IsInitOK) {
						socketComponent.Close ();

						// Nulling both references afterwards makes the next OnInit build a fresh
						// object.
						GameObject.Destroy (netObj);
						netObj = null;
						socketComponent = null;
						IsInitOK = false;
				} else {
						Debug.Log ("连接没有初始化！");
				}


		}

		/// <summary>
		/// Call only between OnInit and Close; socketComponent is null outside that span.
		/// </summary>
		public void RegisterSocketEvent(string eventName, Action<SocketIOEvent> callback)
		{
				socketComponent.On(eventName,callback);
		}
		public void UnRegiserSocketEvent(string eventName, Action<SocketIOEvent> callback)
		{
				socketComponent.Off(eventName,callback);
		}

		/// <summary>
		/// 发送目标（JOSN 序列化）
		/// </summary>
		/// <param name="msgId"> 消息 id</param>
		public void Send(MessageID msgId)
		{
				// When disconnected, the message is only logged and dropped, not queued.
				if(!IsConnected)
				{
						Debug.Log("网络没有连接！！！");
						return;
				}

				JSONObject data = new JSONObject ();
				data.AddField("t", (int)msgId);

				socketComponent.Emit (SocketMessageNames.EVENT,data);
		}
		/// <param name="msgId"> 消息 id</param>
		/// <param name="data"> 发送的数据</param>
		public void Send(MessageID msgId,JSONObject data)
		{
				if(!IsConnected)
				{
						Debug.Log("网络没有连接！！！");
						return;
				}

				// An existing "t" field wins, so msgId is ignored when data already carries one.
				if (!data.HasField("t")) {
						data.AddField("t", (int)msgId);
				}

				socketComponent.Emit (SocketMessageNames.EVENT,data);
		}
}
