/// <summary>
/// 精灵属性项：值改变时通知所属对象
/// </summary>
public class PropertyItem
{
    private object content;

    public PropertyItem(int id, object content)
    {
        ID = id;
        this.content = content;
    }

    public int ID { get; private set; }

    /// <summary>
    /// Without an Owner, setting Content only stores the value.
    /// </summary>
    public IDynamicProperty Owner { get; set; }

    public object Content
    {
        get { return content; }
        // The old value is kept before overwriting so the owner receives both. The notice fires on
        // every set, even when the new value equals the old one.
        set
        {
            object oldValue = content;
            content = value;
            if (Owner != null)
                Owner.DoPropertyChanged(ID, oldValue, value);
        }
    }
}
