/// <summary>
/// Turns game enums and numbers into display strings for the UI. Most methods switch on an enum or
/// an integer and return a fixed text, and return an empty string for values they don't list. The
/// identity, area and constellation methods instead fetch the text from PrototypeManager by a
/// computed prototype id. Every method is static and keeps no state, so no instance is needed to
/// call them.
/// </summary>
public class GameLanguageHelp
{
    public GameLanguageHelp()
    {
    }

    /// <summary>
    /// Maps each identity to a fixed LanguagePrototype id and returns that prototype's strContent,
    /// or null when no prototype is found. For example, Werewolf selects id 1015.
    /// </summary>
    public static string GetLangIdentity(EnumPlayerIdentity identity)
    {
        // An identity with no case in the switch leaves exID at 0, and the lookup then uses id 0.
        int exID = 0;

        switch (identity)
        {
            case EnumPlayerIdentity.Cupid:
                exID = 1007;
                break;

            case EnumPlayerIdentity.Guard:
                exID = 1008;
                break;

            case EnumPlayerIdentity.Hunter:
                exID = 1009;
                break;

            case EnumPlayerIdentity.Idiot:
                exID = 1010;
                break;

            case EnumPlayerIdentity.Prophet:
                exID = 1011;
                break;

            case EnumPlayerIdentity.Thief:
                exID = 1012;
                break;

            case EnumPlayerIdentity.Unknown:
                exID = 1013;
                break;

            case EnumPlayerIdentity.Villager:
                exID = 1014;
                break;

            case EnumPlayerIdentity.Werewolf:
                exID = 1015;
                break;

            case EnumPlayerIdentity.Witch:
                exID = 1016;
                break;
        }

        LanguagePrototype prototype = PrototypeManager.Instance.GetPrototype<LanguagePrototype>(exID);
        if (prototype != null)
        {
            return prototype.strContent;
        }

        return null;
    }

	/// <summary>
	/// Any result other than Lose, not only Win, gives the win label.
	/// </summary>
	public static string GetLangGameResult(EnumGameResult res)
	{
		string strup = string.Empty;
		if (res == EnumGameResult.Lose)
		{
			strup = "负";
		}
		else
		{
			strup = "胜";
		}

		return strup;
	}

	/// <summary>
	/// Longer form of GetLangGameResult with the same rule: only Lose gives the loss text.
	/// </summary>
	public static string GetLangGameResultFull(EnumGameResult res)
	{
		string strup = string.Empty;
		if (res == EnumGameResult.Lose)
		{
			strup = "失败";
		}
		else
		{
			strup = "胜利";
		}

		return strup;
	}

	/// <summary>
	/// Returns a one-character abbreviation for the identity. Unknown has no case, so it returns an
	/// empty string.
	/// </summary>
	public static string GetLangSamIdentity(EnumPlayerIdentity identity)
	{
		string strDown = string.Empty;
		switch (identity)
		{
			case EnumPlayerIdentity.Cupid:
				strDown = "丘";
				break;
			case EnumPlayerIdentity.Guard:
				strDown = "守";
				break;
			case EnumPlayerIdentity.Hunter:
				strDown = "猎";
				break;
			case EnumPlayerIdentity.Idiot:
				strDown = "痴";
				break;
			case EnumPlayerIdentity.Prophet:
				strDown = "预";
				break;
			case EnumPlayerIdentity.Thief:
				strDown = "贼";
				break;
			case EnumPlayerIdentity.Villager:
				strDown = "民";
				break;
			case EnumPlayerIdentity.Witch:
				strDown = "巫";
				break;
			case EnumPlayerIdentity.Werewolf:
				strDown = "狼";
				break;
		}

		return strDown;
	}

	/// <summary>
	/// Only the Villager and Werewolf camps have labels; any other camp value returns an empty
	/// string.
	/// </summary>
	public static string GetLangCampName(EnumCampType identity)
	{
		string strDown = string.Empty;
		switch (identity)
		{
			case EnumCampType.Villager:
				strDown = "村民方";
				break;
			case EnumCampType.Werewolf:

				strDown = "狼人方";
				break;
		}

		return strDown;
	}

	/// <summary>
	/// Labels an identity by its side rather than its role. It first maps the identity to a camp
	/// through GameRecordHelp.GetIdentityCamp, so every non-werewolf identity, Unknown included,
	/// gets the Villager-side label.
	/// </summary>
	public static string GetLangIdentitySyn(EnumPlayerIdentity identity)
	{
		string strDown = string.Empty;
		switch (GameRecordHelp.GetIdentityCamp(identity))
		{
			case EnumCampType.Villager:
				strDown = "好人";
				break;
			case EnumCampType.Werewolf:
				strDown = "狼人";
				break;
		}
		return strDown;
	}

	/// <summary>
	/// Only Waiting gets the waiting label; every other room status is shown as in-game.
	/// </summary>
	public static string GetLangRoomStatus(EnumRoomStatus status)
	{
		string lang = string.Empty;
		if (status == EnumRoomStatus.Waiting)
		{
			lang = "等待中";
		}
		else
		{
			lang = "游戏中";
		}
		return lang;
	}

	/// <summary>
	/// NotReady and Ready are the only statuses with text; any other status returns an empty
	/// string.
	/// </summary>
	public static string GetLangIdentityStatus(EnumIdentityStatus status)
	{
		string lang = string.Empty;
		switch (status)
		{
			case EnumIdentityStatus.NotReady:
				lang = "未准备";
				break;
			case EnumIdentityStatus.Ready:
				lang = "准备";
				break;
		}
		return lang;
	}

	/// <summary>
	/// Only KillAll has a label; other models return an empty string.
	/// </summary>
	public static string GetLangRoomModel(EnumRoomModel type)
	{
		string lang = string.Empty;
		if (type == EnumRoomModel.KillAll)
		{
			lang = "屠边局";
		}
		return lang;
	}

	/// <summary>
	/// Only GreenHands has a label; other room types return an empty string.
	/// </summary>
	public static string GetLangRoomType(EnumRoomType type)
	{
		string lang = string.Empty;
		if (type == EnumRoomType.GreenHands)
		{
			lang = "新手";
		}
		return lang;
	}

	/// <summary>
	/// Covers the five listed match types, including All; any other value returns an empty string.
	/// </summary>
	public static string GetLangRoomPlayerNum(MatchGameType type)
	{
		string lang = string.Empty;
		switch (type)
		{
			case MatchGameType.FiveRoom_Test:
				lang = "五人局";
				break;
			case MatchGameType.SixRoom_Test:
				lang = "六人局";
				break;
			case MatchGameType.NineRoom:
				lang = "九人局";
				break;
			case MatchGameType.TwelveRoom:
				lang = "十二人局";
				break;
			case MatchGameType.All:
				lang = "全部";
				break;
		}
		return lang;
	}

	/// <summary>
	/// Returns the menu text for each of the six listed room actions; an unlisted action returns an
	/// empty string.
	/// </summary>
	public static string GetLangRoomAction(EnumRoomActionType action)
	{
		string lang = string.Empty;
		switch (action)
		{
			case EnumRoomActionType.KickPlayer:
				lang = "踢出房间";
				break;
			case EnumRoomActionType.ChangeIndex:
				lang = "交换位置";
				break;
			case EnumRoomActionType.ChangeOwner:
				lang = "转让房主";
				break;
			case EnumRoomActionType.ViewInfo:
				lang = "查看信息";
				break;
			case EnumRoomActionType.SendMsg:
				lang = "发送信息";
				break;
			case EnumRoomActionType.AddFriend:
				lang = "添加好友";
				break;
		}
		return lang;
	}

	/// <summary>
	/// Maps a symbol type to its single character; unlisted types give an empty string.
	/// </summary>
	public static string GetLangSymbol(EnumSymbolType type)
	{
		string lang = string.Empty;
		switch (type)
		{
			case EnumSymbolType.Colon:
				lang = ":";
				break;
			case EnumSymbolType.Xmark:
				lang = "X";
				break;
			case EnumSymbolType.Minus:
				lang = "-";
				break;
			case EnumSymbolType.Plus:
				lang = "+";
				break;
		}
		return lang;
	}

	/// <summary>
	/// For example, level 7 gives "Lv : 7".
	/// </summary>
	public static string GetLangLevel(int level)
	{
		return "Lv : " + level;
	}

	public static string GetLangID(int roleId)
	{
		return "ID : " + roleId;
	}

	/// <summary>
	/// Returns an empty string for every type.
	/// </summary>
	public static string GetLangBullectScreenType(BulletScreenModule.EnumType type)
	{
		return string.Empty;
	}

	public static string GetLangArea(int id)
	{
		// Area ids are offset by 20000, so id 5 looks up AreaPrototype 20005. A missing prototype
		// falls back to a fixed no-area text.
		AreaPrototype prototype = PrototypeManager.Instance.GetPrototype<AreaPrototype>(20000 + id);
		if (prototype != null)
		{
			return prototype.strContent;
		}

		return "暂无地区";
	}

	public static string GetLangConstellation(int id)
	{
		// Uses the same pattern with an offset of 21000: id 3 looks up ConstellationPrototype
		// 21003. A missing prototype falls back to a fixed no-constellation text.
		ConstellationPrototype prototype = PrototypeManager.Instance.GetPrototype<ConstellationPrototype>(21000 + id);
		if (prototype != null)
		{
			return prototype.strContent;
		}
		return "暂无星座";
	}

	/// <summary>
	/// Only male and female have labels; other types return an empty string.
	/// </summary>
	public static string GetLangSystemAudioType(EnumSystemAudioType type)
	{
		string lang = string.Empty;
		if (type == EnumSystemAudioType.male)
		{
			lang = "男性配音";
		}
		else if (type == EnumSystemAudioType.female)
		{
			lang = "女性配音";
		}
		return lang;
	}

	public static string GetLangBullectScreenModel(int subType)
	{
		// subType is cast straight to the enum, so an integer with no matching member falls
		// through the switch and returns an empty string.
		BulletScreenModule.EnumSubShowModel showModel = (BulletScreenModule.EnumSubShowModel)subType;
		string szStr = string.Empty;

		switch (showModel)
		{
			case BulletScreenModule.EnumSubShowModel.Roll:
				szStr = "滚动";
				break;
			case BulletScreenModule.EnumSubShowModel.Fixation:
				szStr = "固定";
				break;
		}

		return szStr;
	}

	public static string GetLangBullectScreenColor(int subType)
	{
		// Uses the same cast-and-switch scheme as the show model; an unmatched integer returns an
		// empty string.
		BulletScreenModule.EnumSubColor color = (BulletScreenModule.EnumSubColor)subType;
		string szStr = string.Empty;

		switch (color)
		{
			case BulletScreenModule.EnumSubColor.Blue:
				szStr = "蓝色";
				break;
			case BulletScreenModule.EnumSubColor.Gray:
				szStr = "灰色";
				break;
			case BulletScreenModule.EnumSubColor.Green:
				szStr = "绿色";
				break;
			case BulletScreenModule.EnumSubColor.Orange:
				szStr = "橙色";
				break;
			case BulletScreenModule.EnumSubColor.Purple:
				szStr = "紫色";
				break;
			case BulletScreenModule.EnumSubColor.Red:
				szStr = "红色";
				break;
			case BulletScreenModule.EnumSubColor.Yellow:
				szStr = "黄色";
				break;
		}

		return szStr;
	}

	public static string GetLangBullectScreenSize(int subType)
	{
		// Maps Small, Middle and Large; any other integer gives an empty string.
		BulletScreenModule.EnumSubSize cellType = (BulletScreenModule.EnumSubSize)subType;
		string szStr = string.Empty;
		switch (cellType)
		{
			case BulletScreenModule.EnumSubSize.Small:
				szStr = "小";
				break;
			case BulletScreenModule.EnumSubSize.Middle:
				szStr = "中";
				break;
			case BulletScreenModule.EnumSubSize.Large:
				szStr = "大";
				break;
		}
		return szStr;
	}

	public static string GetLangBullectScreenTime(int subType, string value)
	{
		// The result comes from value alone: "5" becomes "5 秒".
		return value + " 秒";
	}

	public static string GetLangCompeteOpenLevel(int lv)
	{
		// For example, lv 10 is placed into the format placeholder of the unlock message.
		return string.Format("等级到达{0}级后开启竞赛。", lv);
	}

    public static string GetRewardSucceed()
    {
        return "领取成功";
    }
}
