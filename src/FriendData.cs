/// <summary>
/// 好友数据：角色信息（roleID, name, sex, avatar, figure, exp）加上 area、status
/// </summary>
public class FriendData : RoleInfo, IReadJsonData
{
    private int _area = 0;
    private EnumFriendStatus _status = EnumFriendStatus.OffLine;

    public FriendData()
    {
    }

    public FriendData(JSONObject data)
    {
        ReadData(data);
    }

    public EnumFriendStatus Status
    {
        get { return _status; }
    }

    public int Area
    {
        get { return _area; }
    }

    /// <summary>
    /// Base RoleInfo fields are filled first through Update, getRoleBaseData and getRoleGameData.
    /// Area and status come after, and each keeps its current value (0 and OffLine on a new object)
    /// when its field is absent.
    /// </summary>
    public void ReadData(JSONObject data)
    {
        Update(data);
        getRoleBaseData(data);
        getRoleGameData(data);
        if (data.HasField("area"))
        {
            data.GetField(ref _area, "area");
        }
        if (data.HasField("status"))
        {
            int status = 0;
            data.GetField(ref status, "status");
            _status = (EnumFriendStatus)status;
        }
    }

    /// <summary>
    /// Changes only the status and leaves the role fields and area untouched.
    /// </summary>
    public void RefreshStatus(EnumFriendStatus status)
    {
        _status = status;
    }
}

/// <summary>
/// 好友状态更新：{roleID, status}
/// </summary>
public class FriendStatusData : IReadJsonData
{
    public int RoleId;
    public EnumFriendStatus Status;

    public void ReadData(JSONObject data)
    {
        // TryReadJsonInt returns -1 for a missing field, so a message without roleID gives RoleId
        // -1, and one without status gives the enum value -1.
        RoleId = Utilities.TryReadJsonInt("roleID", data);
        Status = (EnumFriendStatus)Utilities.TryReadJsonInt("status", data);
    }
}
