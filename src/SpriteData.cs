/// <summary>
/// Bundles a player's id, name and team identity with the RolePrototype looked up from
/// PrototypeManager at construction. The prototype id itself is not stored.
/// </summary>
public class SpriteData
{
    public long playerId;
    //角色预制ID
    public RolePrototype rolePrototype;
    public string playerName;
    //玩家在左工队or右工队ID
    public int identity;
    public SpriteData(long playerId, int prototypeId, string playerName, int identity)
    {
        this.playerId = playerId;
        this.playerName = playerName;
        this.identity = identity;
        //角色预制
        rolePrototype = PrototypeManager.Instance.GetPrototype<RolePrototype>(prototypeId);
    }
}
