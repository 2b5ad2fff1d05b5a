// Stands in for the SocketIO asset's SocketIOEvent: an event name and its data as a JSONObject.
namespace SocketIO
{
	public class SocketIOEvent
	{
		public string name;
		public JSONObject data;

		public SocketIOEvent(string name) : this(name, null)
		{
		}

		public SocketIOEvent(string name, JSONObject data)
		{
			this.name = name;
			this.data = data;
		}
	}
}
