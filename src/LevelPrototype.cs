/*
 * Reads a level number and its exp value as integers; absent attributes stay zero, and non-numeric
 * text makes int.Parse throw.
 */
using System.Xml;

public class LevelPrototype : BasePrototype
{
    public int level { get; private set; } 

    public int exp { get; private set; } 

    protected override void OnLoadData(XmlNode data)
	{ 
		if (data.Attributes["level"] != null)
        {
            this.level = int.Parse(data.Attributes["level"].Value);
        } 

		if (data.Attributes["exp"] != null)
        {
            this.exp = int.Parse(data.Attributes["exp"].Value);
        } 

        base.OnLoadData(data);
	}
}
