/*
 * Reads a role's prefab, tombstone and death paths, plus its sign and sex, from an XML node, then
 * calls the base hook. Nothing here is parsed: each value is kept as raw text, and any missing
 * attribute leaves its property null.
 */
using System.Xml;

public class RolePrototype : BasePrototype
{
    public string prefabPath { get; private set; } 

    public string sign { get; private set; } 

    public string sex { get; private set; } 

    public string tombstonePath { get; private set; } 

    public string deathPath { get; private set; } 

    protected override void OnLoadData(XmlNode data)
	{ 
		if (data.Attributes["prefabPath"] != null)
        {
            this.prefabPath = data.Attributes["prefabPath"].Value;
        } 

		if (data.Attributes["sign"] != null)
        {
            this.sign = data.Attributes["sign"].Value;
        } 

		if (data.Attributes["sex"] != null)
        {
            this.sex = data.Attributes["sex"].Value;
        } 

		if (data.Attributes["tombstonePath"] != null)
        {
            this.tombstonePath = data.Attributes["tombstonePath"].Value;
        } 

		if (data.Attributes["deathPath"] != null)
        {
            this.deathPath = data.Attributes["deathPath"].Value;
        }

        base.OnLoadData(data);
	}
}
