using System;
using System.Collections.Generic;

/// <summary>
/// 玩家数据
/// </summary>
public class BattlePlayerData : RoleInfo
{
    private int _index;
    private EnumPlayerStatus _status;
    private EnumPlayerIdentity _identity;

    public BattlePlayerData(JSONObject json)
    {
        Update(json);
        getRoleBaseData(json);
        IsPlayerSelf = false;
        PlayerModule module = ModuleManager.Instance.GetModule<PlayerModule>();
        if (module.Role.RoleID == RoleID)
        {
            IsPlayerSelf = true;
        }
        IsReady = false;
    }

    public BattlePlayerData(JSONObject json, EnumPlayerIdentity identity, List<int> partnerList)
    {
        SetPlayerGameData(json);
        PlayerModule module = ModuleManager.Instance.GetModule<PlayerModule>();
        if (module.Role.RoleID == RoleID)
        {
            IsPlayerSelf = true;
        }
        if (IsPlayerSelf)
        {
            SetPlayerIdentity(identity);
            PartnerList = partnerList;
        }
    }

    public EnumPlayerStatus Status
    {
        get
        {
            return _status;
        }
    }

    /// <summary>
    /// 身份
    /// </summary>
    public EnumPlayerIdentity Identity
    {
        get
        {
            return _identity;
        }
    }
    public bool IsReady
    {
        get;
        private set;
    }

    /// <summary>
    /// 是否玩家自己
    /// </summary>
    public bool IsPlayerSelf
    {
        get;
        private set;
    }

    /// <summary>
    /// 同伴
    /// </summary>
    public List<int> PartnerList
    {
        get;
        private set;
    }

    /// <summary>
    /// 座位索引
    /// </summary>
    public int Index
    {
        get
        {
            return _index;
        }
    }

    public bool IsCop
    {
        get;
        private set;
    }

    // ** 设置玩家为准备状态
    public void SetPlayerReadyStatus(bool status) {
        IsReady = status;
        // ** 通知刷新数据
        Singleton<MessageController>.Instance.SendNotification("PlayerReadyStatusChange", this, status);
    }

    // ** 设置玩家信息
    public void SetPlayerGameData(JSONObject json)
    {
        ChangePlayerIndex(Utilities.TryReadJsonInt("index", json));
        int statusMark = 0;
        if (json.HasField("status"))
        {
            json.GetField(ref statusMark, "status");
            _status = (EnumPlayerStatus)statusMark;
        }
        Update(json);
    }
    // ** 切换位置
    public void ChangePlayerIndex(int idx)
    {
        _index = idx;
    }

    public void SetPlayerGameData(JSONObject json, EnumPlayerIdentity identity, List<int> partnerList)
    {
        if (IsPlayerSelf)
        {
            SetPlayerIdentity(identity);
            PartnerList = partnerList;
        }
        SetPlayerGameData(json);
    }
    // ** 切换身份
    public void SetPlayerIdentity(EnumPlayerIdentity id) {
        if (Identity != id) {
            _identity = id;
        }
    }
    // ** 设置玩家状态
    public void SetStatus(EnumPlayerStatus statu)
    {
        _status = statu;
        if (IsPlayerSelf == true && _status == EnumPlayerStatus.Dead)
        {
            Singleton<MessageController>.Instance.SendNotification("player_self_dead", this);
        }
        Singleton<MessageController>.Instance.SendNotification("PlayerStatusChange", this, statu);
    }

    public void SetCop(bool isCop)
    {
        IsCop = isCop;
        Singleton<MessageController>.Instance.SendNotification("PlayerCopStatusChange", this, isCop);
    }

}

#region 身份数据


public class IdentityData {

	// 身份
	public EnumPlayerIdentity Identity { get; private set; }

	// 数量
	public int Num { get; private set; }

	public IdentityData(string identity, string num) {
        Num = int.Parse(num);
        Identity = (EnumPlayerIdentity)int.Parse(identity);
    }

}
#endregion
