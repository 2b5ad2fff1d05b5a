/*
 * Holds a player's role data, merged from a JSON message. Each of the sections "roleGame",
 * "roleBase", "roleSocial" and "roleContest" feeds its own reader. A field is overwritten only
 * when its key is present, so repeated Update calls merge partial data. Level and the experience
 * cap are derived on read from the level prototype for the current Exp.
 */
using UnityEngine;

public class RoleInfo
{
    public RolePrototype rolePrototype = null;

    private string _name = string.Empty;

    private int _exp = 0;
    private int _icon = 0;
    private int _roleId = 0;
    private int _modelId = 0;
    private PlayerSexType _sex = PlayerSexType.None;
    private int _loseTime = 0;
    private int _winTime = 0;

    private int _money = 0;
    private int _gold = 0;
    private int _charm = 0;

    private RoleSocialData _socialData = null;
    private RoleContest _contestData = null;

    public RoleInfo(JSONObject data)
    {
        Update(data);
    }

    public RoleInfo()
    {
    }

    public string Name
    {
        get { return _name; }
    }
    public int Icon
    {
        get { return _icon; }
    }
    public int RoleID
    {
        get { return _roleId; }
    }
    public int ModelID
    {
        get { return _modelId; }
    }
    public PlayerSexType Sex
    {
        get { return _sex; }
    }

    public int Charm
    {
        get { return _charm; }
    }
    public int LoseTime
    {
        get { return _loseTime; }
    }
    public int WinTime
    {
        get { return _winTime; }
    }
    public int Money
    {
        get { return _money; }
    }

    /// <summary>
    /// 是否拥有角色信息
    /// </summary>
    public bool HasRole
    {
        get;
        private set;
    }

    public int Exp
    {
        get { return _exp; }
    }

    /// <summary>
    /// The exp value of the level prototype that Utilities.GetLevelPrototype returns for the
    /// current Exp.
    /// </summary>
    public int LimitExp
    {
        get
        {
            LevelPrototype proto = Utilities.GetLevelPrototype(Exp);
            return proto.exp;
        }
    }

    public string Level
    {
        get
        {
            LevelPrototype proto = Utilities.GetLevelPrototype(Exp);
            return GameLanguageHelp.GetLangLevel(proto.level);
        }
    }
    public int Gold
    {
        get { return _gold; }
    }

    public RoleSocialData SocialData
    {
        get { return _socialData; }
    }

    public RoleContest ContestData
    {
        get { return _contestData; }
    }

    public void Update(JSONObject data)
    {
        // Reset on every Update, and set true only if this message carries a roleGame or roleBase
        // section.
        HasRole = false;
        if (data.HasField("roleGame"))
        {
            HasRole = true;
            getRoleGameData(data.GetField("roleGame"));
        }
        // roleBase is read before roleContest, so a roleID in the same message is already stored
        // when the contest section checks it.
        if (data.HasField("roleBase"))
        {
            HasRole = true;
            getRoleBaseData(data.GetField("roleBase"));
        }
        if (data.HasField("roleSocial"))
        {
            getRoleSocialData(data.GetField("roleSocial"));
        }
        if (data.HasField("roleContest"))
        {
            getRoleContestData(data.GetField("roleContest"));
        }
    }

    protected void getRoleContestData(JSONObject data)
    {
        int roleID = 0;
        if (data.HasField("roleID"))
        {
            data.GetField(ref roleID, "roleID");
        }

        // Contest data is accepted only when its roleID equals the stored RoleID. A mismatch is
        // logged and ignored; this includes a section with no roleID while RoleID is nonzero.
        if (roleID == RoleID)
        {
            if (_contestData == null)
            {
                _contestData = new RoleContest();
            }
            _contestData.ReadData(data);
        }
        else
        {
            GameDebug.LogError(roleID + "     ID error   " + RoleID);
        }
    }

    protected void getRoleSocialData(JSONObject data)
    {
        // roleID is taken from the social section only when the social data is first created;
        // later social updates leave RoleID unchanged.
        if (_socialData == null)
        {
            _socialData = new RoleSocialData();

            if (data.HasField("roleID"))
            {
                data.GetField(ref _roleId, "roleID");
            }
        }
        _socialData.ReadData(data);
    }

    protected void getRoleGameData(JSONObject data)
    {
        if (data.HasField("lose"))
        {
            data.GetField(ref _loseTime, "lose");
        }
        if (data.HasField("win"))
        {
            data.GetField(ref _winTime, "win");
        }
        if (data.HasField("coin"))
        {
            // coin and gold are read as strings and then parsed, so a non-numeric string throws.
            string temp = "0";
            data.GetField(ref temp, "coin");
            _money = int.Parse(temp);
        }
        if (data.HasField("exp"))
        {
            string temp = "0";
            data.GetField(ref temp, "exp");

            // When exp yields an empty string, it is read again as an integer; otherwise the
            // string is parsed.
            if (string.IsNullOrEmpty(temp))
            {
                data.GetField(ref _exp, "exp");
            }
            else
            {
                _exp = int.Parse(temp);
            }
        }
        if (data.HasField("gold"))
        {
            string temp = "0";
            data.GetField(ref temp, "gold");
            _gold = int.Parse(temp);
        }
        if (data.HasField("charm"))
        {
            data.GetField(ref _charm, "charm");
        }
    }

    public void getRoleBaseData(JSONObject data)
    {
        int sex = 0;
        if (data.HasField("sex"))
        {
            data.GetField(ref sex, "sex");
            // The raw integer is cast to PlayerSexType without checking that it is a defined
            // value.
            _sex = (PlayerSexType) sex;
        }
        if (data.HasField("figure"))
        {
            data.GetField(ref _modelId, "figure");

            // The figure id is also used as the RolePrototype id. A missing prototype is only
            // logged, and rolePrototype is left null.
            rolePrototype = PrototypeManager.Instance.GetPrototype<RolePrototype>(_modelId);
            if (rolePrototype == null)
                Debug.LogError("没有角色信息" + _modelId);
        }
        if (data.HasField("name"))
        {
            data.GetField(ref this._name, "name");
        }
        // nickname is read after name, so it wins when both are present.
        if (data.HasField("nickname"))
        {
            data.GetField(ref this._name, "nickname");
        }
        if (data.HasField("avatar"))
        {
            data.GetField(ref _icon, "avatar");
        }
        if (data.HasField("roleID"))
        {
            data.GetField(ref this._roleId, "roleID");
        }
    }

	/// <summary>
	/// Checks the player module's current role rather than this instance. Returns true when that
	/// role has contest data and either a reward can be claimed or the module flags a pending
	/// contest.
	/// </summary>
	public bool HasCompetePending()
	{
		if (PlayerModule.Instance.Role.ContestData != null )
		{
			if (PlayerModule.Instance.Role.ContestData.HasCanReward() || PlayerModule.Instance.ShowPendingCompete)
			{
				return true;
			}
		}

		return false;
	}

}
