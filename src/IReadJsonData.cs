/// <summary>
/// Contract for objects that fill their own fields from a JSONObject.
/// </summary>
public interface IReadJsonData
{
    void ReadData(JSONObject data);
}
