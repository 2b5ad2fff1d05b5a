/// <summary>
/// One player's result for a past game, read from JSON. GameHisData is left null here and is linked
/// later by GameRecordModule, and the coin change is stored as a signed amount.
/// </summary>
public class RoleHistoryData : IReadJsonData
{
    public int HistoryId = 0;
    public int GameResult = 0;
    public int GameHistoryId = 0;
    public int RoleID = 0;
    public GameHistoryData GameHisData = null;
    public int AddCoin = 0;
    public int AddExp = 0;

    public RoleHistoryData()
    {
    }

    public void ReadData(JSONObject data)
    {
        HistoryId = Utilities.TryReadJsonInt("historyID", data);
        GameResult = Utilities.TryReadJsonInt("gameResult", data);
        GameHistoryId = Utilities.TryReadJsonInt("gameHistoryID", data);
        RoleID = Utilities.TryReadJsonInt("roleID", data);

        if (data.GetField("addCoin"))
        {
            data.GetField(ref AddCoin, "addCoin");
        }
        // reduceCoin is used only when addCoin left AddCoin at zero. It is negated, so a
        // reduceCoin of 30 gives -30.
        if (AddCoin == 0 && data.GetField("reduceCoin"))
        {
            data.GetField(ref AddCoin, "reduceCoin");
            AddCoin = -AddCoin;
        }

        if (data.GetField("addExp"))
        {
            data.GetField(ref AddExp, "addExp");
        }
    }
}
