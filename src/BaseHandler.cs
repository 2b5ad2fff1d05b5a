/*
 * Reads a handler's index, filter type and name from attributes of an XML node, then gives
 * subclasses the same node through OnParse. Execute likewise forwards a Notification to the
 * OnExecute override.
 */
using System;
using System.Xml;
using UnityEngine;

public class BaseHandler
{
    protected EnumFilterType filterType;
    public string Name { get; private set; }
    public int Index { get; private set; }

    public void Parse(XmlNode data)
    {
        if (data == null)
        {
            return;
        }
        if (data.Attributes["notification_index"] != null)
        {
            int value = 0;
            // If the attribute is present but is not an integer, TryParse leaves value at 0, so
            // Index becomes 0.
            int.TryParse(data.Attributes["notification_index"].Value.ToString(), out value);
            this.Index = value;
        }

        if (data.Attributes["notification_filter"] != null)
        {
            int value = 0;
            int.TryParse(data.Attributes["notification_filter"].Value.ToString(), out value);
            filterType = (EnumFilterType)value;
        }

        if (data.Attributes["notification_name"] != null)
        {
            this.Name = data.Attributes["notification_name"].Value;
        }
        // Runs after the base fields are set, so an override can read Name and Index.
        OnParse(data);
    }

    protected virtual void OnParse(XmlNode data)
    {

    }

    public void Execute(Notification notify)
    {
        OnExecute(notify);
    }

    protected virtual void OnExecute(Notification notify)
    {

    }
}
