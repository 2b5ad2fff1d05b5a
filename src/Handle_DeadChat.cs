/// <summary>
/// Routes chat pushes into one of ChatModule's three queues by the action field: 1 goes to the dead
/// queue, 2 to the observer queue and 3 to the room queue.
/// </summary>
public class Handle_DeadChat : MessageHandleBase
{
    public Handle_DeadChat()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        ChatModule chatModule = ModuleManager.Instance.GetModule<ChatModule>();

        int isUp = 0;
        if (jsonData.HasField("isUp"))
        {
            jsonData.GetField(ref isUp, "isUp");           
        }

        int action = 0;
        if (jsonData.HasField("action"))
        {
            jsonData.GetField(ref action, "action");
        }

        // Only payloads without an isUp field are queued; a message that carries isUp, whatever
        // its value, is dropped, and so is any action other than 1, 2 or 3.
        if (!jsonData.HasField("isUp"))
        {
            if (action == 1)
            {
                chatModule.EnDeadQueue(jsonData);
            }
            else if (action == 3)
            {
                chatModule.EnRoomQueue(jsonData);
            }
            else if (action == 2)
            {
                chatModule.EnObserverQueue(jsonData);
            }
        }
    }


}
