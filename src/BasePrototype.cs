/*
 * Provides the base for records loaded from XML nodes. LoadData copies the shared attributes pid,
 * name, icon, backIcon1, backIcon2 and desc when they are present, then calls OnLoadData so
 * subclasses can read their own attributes. A missing attribute leaves its property at the
 * previous or default value. GetPrototypeList and GetPrototypeDictionary split comma-separated
 * attribute text for subclasses.
 */
using System.Collections.Generic;
using System.Xml;

public class BasePrototype
{
    public int PrototypeId { get; private set; }

    public string Name { get; private set; }

    public string Icon { get; private set; }

    public string BackIcon1 { get; private set; }

    public string BackIcon2 { get; private set; }

    public string Desc { get; private set; }

    public int Quality { get; private set; }

    public void LoadData(XmlNode data)
    {
        if (data.Attributes["pid"] != null)
        {
            // int.Parse throws on non-numeric pid text, so the load stops before OnLoadData runs.
            this.PrototypeId = int.Parse(data.Attributes["pid"].Value);
        }

        if (data.Attributes["name"] != null)
        {
            this.Name = data.Attributes["name"].Value;
        }

        if (data.Attributes["icon"] != null)
        {
            this.Icon = data.Attributes["icon"].Value;
        }

        if (data.Attributes["backIcon1"] != null)
        {
            this.BackIcon1 = data.Attributes["backIcon1"].Value;
        }

        if (data.Attributes["backIcon2"] != null)
        {
            this.BackIcon2 = data.Attributes["backIcon2"].Value;
        }

        if (data.Attributes["desc"] != null)
        {
            this.Desc = data.Attributes["desc"].Value;
        }

        // Runs last, so overrides already see the shared properties.
        this.OnLoadData(data);
    }

    protected virtual void OnLoadData(XmlNode data)
	{ 
	}

    /// <summary>
    /// Returns an empty list when the attribute is absent; any null or empty pieces produced by the
    /// split are skipped.
    /// </summary>
    protected List<string> GetPrototypeList(XmlNode data, string key)
    {
        List<string> idList = new List<string>();

        if (data.Attributes[key] != null)
        {
            string list = data.Attributes[key].Value;

            List<string> stringList = Utilities.SplitString(list, ',');
            foreach (string item in stringList)
            {
                if (item == null || string.Empty.Equals(item))
                {
                    continue;
                }

                idList.Add(item);
            }
        }

        return idList;
    }

    /// <summary>
    /// Parses key=value pairs: "a=1,b=2" gives a→1 and b→2. Pieces with fewer than two parts are
    /// skipped, and text with no comma is treated as a single pair.
    /// </summary>
    protected Dictionary<string, string> GetPrototypeDictionary(XmlNode data, string key)
    {
        Dictionary<string, string> idDics = new Dictionary<string, string>();

        if (data.Attributes[key] != null)
        {
            string list = data.Attributes[key].Value;

            if (list.Contains(","))
            {
                List<string> stringList = Utilities.SplitString(list, ',');
                foreach (string item in stringList)
                {
                    if (item == null || string.Empty.Equals(item))
                    {
                        continue;
                    }

                    List<string> list2 = Utilities.SplitString(item, '=');
                    if (list2 == null || list2.Count < 2)
                    {
                        continue;
                    }

                    // Dictionary.Add throws on a repeated key, so "a=1,a=2" ends the load with an
                    // exception.
                    idDics.Add(list2[0], list2[1]);
                }
            }
            else if (!list.Equals(string.Empty))
            {
                List<string> item2 = Utilities.SplitString(list, '=');
                if (item2 != null && item2.Count >= 2)
                {
                    idDics.Add(item2[0], item2[1]);
                }
            }
        }

        return idDics;
    }
}
