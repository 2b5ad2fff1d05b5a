/// <summary>
/// Contract for role-detail sub-parts that take their data from a RoleInfo.
/// </summary>
public interface IRoleDetailSub
{
    void SetItemData(RoleInfo data);
}
