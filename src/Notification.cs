/*
 * Message object handed to MessageController listeners. It carries a name, sender and content, an
 * optional array of positional parameters, and, because it is itself a string-keyed dictionary,
 * any number of named values. The dictionary constructor copies the given entries, and the new
 * indexer returns null for absent keys instead of throwing.
 */
using System.Collections.Generic;

/// <summary>
/// 通知消息：名称、发送者、内容，附加参数（GetParam），以及键值数据（字典本身，HTTP请求体与http_*附加信息）
/// </summary>
public class Notification : Dictionary<string, object>
{
    private object[] param;

    public Notification(string name, object sender, object content)
    {
        Name = name;
        Sender = sender;
        Content = content;
    }

    public Notification(string name, object sender, object content, params object[] param)
        : this(name, sender, content)
    {
        this.param = param;
    }

    public Notification(string name, object sender, object content, Dictionary<string, object> values)
        : this(name, sender, content)
    {
        foreach (KeyValuePair<string, object> item in values)
        {
            // Add would throw on a duplicate key, but entries copied from another dictionary are
            // already unique.
            Add(item.Key, item.Value);
        }
    }

    public string Name { get; private set; }

    public object Sender { get; private set; }

    public object Content { get; set; }

    public T GetParam<T>(int index)
    {
        // Only usable after the params constructor, because the other constructors leave param
        // null. The index must be in range and the stored value must cast to T.
        return (T)param[index];
    }

    /// <summary>
    /// 没有的键返回null
    /// </summary>
    public new object this[string key]
    {
        get
        {
            object value = null;
            TryGetValue(key, out value);
            return value;
        }
        set { base[key] = value; }
    }
}
