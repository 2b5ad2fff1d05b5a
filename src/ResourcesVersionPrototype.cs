/*
 * Reads a resource entry's type, url, version, local flag and contains text from its XML node.
 * Unlike the other prototypes, its properties have public setters.
 */
using System;
using System.Xml;

public class ResourcesVersionPrototype : BasePrototype
{
    public string Type
    {
        get;
        set;
    }

    public string Url
    {
        get;
        set;
    }

    public int Version
    {
        get;
        set;
    }

    public bool IsLocal
    {
        get;
        set;
    }

    public string Contains
    {
        get;
        set;
    }

    protected override void OnLoadData(XmlNode data)
    {
        if (data.Attributes["type"] != null)
        {
            this.Type = data.Attributes["type"].Value;
        }

        if (data.Attributes["url"] != null)
        {
            this.Url = data.Attributes["url"].Value;
        }

        if (data.Attributes["version"] != null)
        {
            this.Version = int.Parse(data.Attributes["version"].Value);
        }

        if (data.Attributes["isLocal"] != null)
        {
            // Only the value 1 counts as local: 0 or 2 gives false, and non-numeric text throws.
            this.IsLocal = int.Parse(data.Attributes["isLocal"].Value) == 1;
        }

        if (data.Attributes["contains"] != null)
        {
            this.Contains = data.Attributes["contains"].Value;
        }
        else
        {
            // Reset to null when the attribute is missing, so a reused object drops an earlier
            // value, unlike the other fields.
            this.Contains = null;
        }

        base.OnLoadData(data);
    }
}
