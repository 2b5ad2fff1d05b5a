/*
 * Copies the optional item and coin attributes of an XML node into public fields, parsing every
 * one except itemParam as an integer, then hands the node to the base loader.
 */
using System.Xml;
/// <summary>
/// 飘字原型类
/// </summary>
public class BarragePrototype : BasePrototype
{
    //商城道具类型
    public int itemType;
    //子类型
    public int subType;
    public string itemParam;
    public int coinType;
    public int coinNumber;

    protected override void OnLoadData(XmlNode data)
    {
        // A missing attribute leaves its field at the default (0, or null for itemParam); a
        // non-integer value makes int.Parse throw before the base loader is reached.
        if (data.Attributes["itemType"] != null)
            itemType = int.Parse(data.Attributes["itemType"].Value);
        if (data.Attributes["subType"] != null)
            subType = int.Parse(data.Attributes["subType"].Value);
        if (data.Attributes["itemParam"] != null)
            itemParam = data.Attributes["itemParam"].Value;
        if (data.Attributes["coinType"] != null)
            coinType = int.Parse(data.Attributes["coinType"].Value);
        if (data.Attributes["coinNumber"] != null)
            coinNumber = int.Parse(data.Attributes["coinNumber"].Value);

        base.OnLoadData(data);
    }
}
