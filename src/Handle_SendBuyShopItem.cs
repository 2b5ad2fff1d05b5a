/*
 * Forwards the shop purchase reply unchanged to ShopModule.ProcessMsgBuyShopItem; no field is read
 * or checked here.
 */
using UnityEngine;

/// <summary> 发送购买商店商品
/// </summary>
public class Handle_SendBuyShopItem : MessageHandleBase
{
    public Handle_SendBuyShopItem()
    {

    }

    public override void HandleMessage(SocketIO.SocketIOEvent callback)
    {
        JSONObject jsonData = callback.data;

        ModuleManager.Instance.GetModule<ShopModule>().ProcessMsgBuyShopItem(jsonData);

        return;
    }
}
