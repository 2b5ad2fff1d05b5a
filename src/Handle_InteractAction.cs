/// <summary>
/// Reads isUp from the payload, with -1 when the field is absent, and returns without changing any
/// state or calling any module.
/// </summary>
public class Handle_InteractAction : MessageHandleBase
{

    public Handle_InteractAction()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {

        JSONObject jsonData = callback.data;

        int isUp = -1;
        if (jsonData.HasField("isUp"))
        {
            jsonData.GetField(ref isUp, "isUp");
        }

        return;
    }
}
