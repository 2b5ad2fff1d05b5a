/// <summary>
/// 数据转换
/// </summary>
/// <typeparam name="T"></typeparam>
/// <typeparam name="V"></typeparam>
public interface IDataTranslate<T,V>
{
    /// <summary>
    /// Converts a value of type T into one of type V; neither type is constrained.
    /// </summary>
    V DoTranslate(T data);
}
