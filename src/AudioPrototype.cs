/*
 * Loads audio settings from an XML node: type, loop and delayTime are parsed as integers and
 * isImportant becomes a flag. Each absent attribute leaves its property at the default, and the
 * base loader runs last.
 */
using UnityEngine;
using System.Xml;

public class AudioPrototype : BasePrototype
{
    public int Type { get; private set; }
    public int Loop { get; private set; }
    public int DelayTime { get; private set; }
    public bool IsImportant { get; private set; }

    protected override void OnLoadData(XmlNode data)
    {
        if (data.Attributes["type"] != null)
        {
            Type = int.Parse(data.Attributes["type"].Value);
        }
        if (data.Attributes["loop"] != null)
        {
            Loop = int.Parse(data.Attributes["loop"].Value);
        }
        if (data.Attributes["delayTime"] != null)
        {
            DelayTime = int.Parse(data.Attributes["delayTime"].Value);
        }

        if (data.Attributes["isImportant"] != null)
        {
            // Only the value 1 gives true; any other integer, such as 0 or 2, gives false, and
            // non-numeric text makes int.Parse throw.
            IsImportant = int.Parse(data.Attributes["isImportant"].Value) == 1 ? true : false;
        }
        base.OnLoadData(data);
    }
}
