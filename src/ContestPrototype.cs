/*
 * Reads a contest's next, last and type as integers and its reward as raw text from the XML node.
 * Absent attributes stay zero or null, and non-integer numeric text makes int.Parse throw.
 */
using System.Xml;

public class ContestPrototype : BasePrototype
{
    public int next { get; private set; }

    public int last { get; private set; } 

    public int type { get; private set; } 

    public string reward { get; private set; } 

    protected override void OnLoadData(XmlNode data)
	{ 
		if (data.Attributes["next"] != null)
        {
            this.next = int.Parse(data.Attributes["next"].Value);
        } 

        if (data.Attributes["last"] != null)
        {
            this.last = int.Parse(data.Attributes["last"].Value);
        } 

        if (data.Attributes["type"] != null)
        {
            this.type = int.Parse(data.Attributes["type"].Value);
        } 

        if (data.Attributes["reward"] != null)
        {
            this.reward = data.Attributes["reward"].Value;
        } 

        base.OnLoadData(data);
	}
}
