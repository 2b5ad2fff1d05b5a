/*
 * Reads an interaction action's type, sourceAction and targetAction as integers from its XML node,
 * then calls the base hook. An absent attribute leaves zero, and non-numeric text makes int.Parse
 * throw.
 */
using System.Xml;

public class InteractActionPrototype : BasePrototype
{
    public int type { get; private set; }

    public int sourceAction { get; private set; }

    public int targetAction { get; private set; }

    protected override void OnLoadData(XmlNode data)
	{ 
		if (data.Attributes["type"] != null)
        {
            this.type = int.Parse(data.Attributes["type"].Value);
        } 

		if (data.Attributes["sourceAction"] != null)
        {
            this.sourceAction = int.Parse(data.Attributes["sourceAction"].Value);
        } 

		if (data.Attributes["targetAction"] != null)
        {
            this.targetAction = int.Parse(data.Attributes["targetAction"].Value);
        } 

        base.OnLoadData(data);
	}
}
