/*
 * Reads the shop configuration and sends purchase requests. GetAllData groups every ShopPrototype
 * row of the shop table by its type into ShopData wrappers. SendMsgBuyItem posts the item id with
 * MessageID.ShopBuy, and ProcessMsgBuyShopItem handles the reply.
 */
using System.Collections.Generic;

public class ShopData
{
    public ShopPrototype Data;
}

/// <summary>
/// 商店通信类
/// 获取商店数据
/// 购买
/// </summary>
public class ShopModule : BaseObject
{
    public ShopModule()
    {
        this.AutoRegisterToModuleManager = true;
    }

    #region 发送消息

    /// <summary>
    /// 购买商品
    /// </summary>
    /// <param name="id"></param>
    public void SendMsgBuyItem(int id)
    {
        JSONObject json = new JSONObject();
        json.AddField("id", id);
        Singleton<GameNet>.Instance.Send(MessageID.ShopBuy, json);
    }

    #endregion 发送消息

    #region 接收处理消息

    /// <summary>
    /// 购买结果
    /// </summary>
    /// <param name="json"></param>
    public void ProcessMsgBuyShopItem(JSONObject json)
    {
        // Only isUp equal to 1 shows the success tip; any other value produces no tip or message.
        var isUp = Utilities.TryReadJsonInt("isUp", json);

        if (isUp == 1)
        {
            UIPanelManager.Instance.OpenMessageTips("购买成功", 3f);
        }
    }

    #endregion 接收处理消息

    #region 本地获取数据

    /// <summary>
    /// 获取所有的配置数据
    /// </summary>
    /// <returns></returns>

    public Dictionary<int, List<ShopData>> GetAllData()
    {
        // Builds a new dictionary on each call. For example, table rows of types 1, 2, 1 give key
        // 1 with two items and key 2 with one, each list in the table's enumeration order.
        Dictionary<int, List<ShopData>> mapData = new Dictionary<int, List<ShopData>>();

        Dictionary<int, ShopPrototype> dic = PrototypeManager.Instance.GetPrototypeTable<ShopPrototype>(TableIdDefine.TAB_SHOP);

        List<ShopPrototype> allData = new List<ShopPrototype>();
        foreach (var item in dic)
        {
            allData.Add(item.Value);
        }

        for (int i = 0; i < allData.Count; i++)
        {
            ShopPrototype data = allData[i];
            ShopData shopData = new ShopData();
            shopData.Data = data;
            if (mapData.ContainsKey(data.type) == false)
            {
                mapData.Add(data.type, new List<ShopData>());
            }
            mapData[data.type].Add(shopData);
        }
        return mapData;
    }

    #endregion 本地获取数据
}
