/*
 * Reads the optional content text and integer serverid from an XML node into fields, then hands
 * the node to the base loader; ToString returns the content.
 */
using System.Xml;

/// <summary>
/// 大厅对象类
/// </summary>
public class AreaPrototype : BasePrototype
{
    public string strContent;
    public int serverId;
    protected override void OnLoadData(XmlNode data)
    {
        if (data.Attributes["content"] != null)
            strContent = data.Attributes["content"].Value;
        if (data.Attributes["serverid"] != null)
            serverId = int.Parse(data.Attributes["serverid"].Value);


        base.OnLoadData(data);
    }
    public override string ToString()
    {
        return strContent;
    }
}
