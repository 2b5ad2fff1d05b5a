/// <summary>
/// Record type whose ReadData reads nothing, so instances stay empty.
/// </summary>
public class GameRecordData : IReadJsonData
{
    public GameRecordData()
    {
    }

    public void ReadData(JSONObject data)
    {
    }
}
