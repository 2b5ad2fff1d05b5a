/// <summary>
/// Lets an object report a property change by integer id and look up a PropertyItem by id.
/// </summary>
public interface IDynamicProperty
{
    void DoPropertyChanged(int id, object oldvalue, object newValue);
    PropertyItem GetProperty(int id);
}
