/*
 * Reads the optional integer fields last and now from the event data, each left at zero when the
 * field is absent.
 */
using SocketIO;

public class Handle_CopState : MessageHandleBase
{
    public override void HandleMessage(SocketIOEvent callback)
    {
        JSONObject res = callback.data;

        int last = 0;
        if(res.GetField("last"))
        {
            res.GetField(ref last, "last");
        }

        int now = 0;
        if(res.GetField("now"))
        {
            res.GetField(ref now, "now");
        }
    }
}
