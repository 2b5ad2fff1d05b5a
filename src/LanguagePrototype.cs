/*
 * Reads a language entry's content text from its XML node; without it, strContent stays null.
 */
using System.Xml;

public class LanguagePrototype : BasePrototype
{
    public string strContent { get; private set; }

    protected override void OnLoadData(XmlNode data)
	{ 
		if (data.Attributes["content"] != null)
        {
            this.strContent = data.Attributes["content"].Value;
        } 

        base.OnLoadData(data);
	}
}
