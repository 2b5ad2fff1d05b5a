/*
 * Adds a content text and a server id read from XML, and ToString returns the content text.
 */
using System.Xml;

public class ConstellationPrototype : BasePrototype
{
    public string strContent;
    public int serverId;

    protected override void OnLoadData(XmlNode data)
	{ 
        if (data.Attributes["content"] != null)
        {
            this.strContent = data.Attributes["content"].Value;
        }

        if (data.Attributes["serverid"] != null)
        {
            this.serverId = int.Parse(data.Attributes["serverid"].Value);
        }

        base.OnLoadData(data); 
	}

    public override string ToString()
    {
        return this.strContent;
    }
}
