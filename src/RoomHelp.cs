/*
 * Static helpers for setting up rooms: per-identity counts for each room type, the identities to
 * display, the player limit, and lookup tables. The tables map localized names to room models and
 * room types, and room types to player-count labels. Each table is built from its enum's values on
 * the first call and reused afterwards, so its keys are the localized strings produced at that
 * first call.
 */
using System.Collections.Generic;
using System;

    /// <summary>
    /// 房間幫助類
    /// </summary>
    public class RoomHelp
    {

        #region 基本数据
        /// <summary>
        /// 获得身份数据
        /// </summary>
        public static int GetIdentityData(EnumPlayerIdentity id, MatchGameType type)
        {
            // Witch, Prophet and Hunter always give 1, and Guard gives 1 only in TwelveRoom.
            // Villager and Werewolf give 3 in NineRoom, 4 in TwelveRoom and 1 in any other type.
            // Identities not listed give 0.
            switch (id)
            {
                case EnumPlayerIdentity.Witch:
                case EnumPlayerIdentity.Prophet:
                case EnumPlayerIdentity.Hunter:
                    return 1;
                case EnumPlayerIdentity.Guard:
                    if (type == MatchGameType.TwelveRoom)
                        return 1;
                    return 0;
                case EnumPlayerIdentity.Villager:
                case EnumPlayerIdentity.Werewolf:
                    if (type == MatchGameType.NineRoom)
                        return 3;
                    if (type == MatchGameType.TwelveRoom)
                        return 4;
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// 获得当前类型需要显示的身份信息
        /// </summary>
        public static List<IdentityData> GetShowIdentites(MatchGameType type, bool containZero = true)
        {
            List<IdentityData> list = new List<IdentityData>();
            foreach (var item in Enum.GetValues(typeof(EnumPlayerIdentity)))
            {
                EnumPlayerIdentity en = (EnumPlayerIdentity)item;
                switch (en)
                {
                    // Unknown, Cupid, Thief and Idiot are never shown; every other identity is
                    // listed in enum order.
                    case EnumPlayerIdentity.Unknown:
                    case EnumPlayerIdentity.Cupid://金丘比特
                    case EnumPlayerIdentity.Thief://小偷
                    case EnumPlayerIdentity.Idiot://白痴
                        break;
                    default:
                        int num = GetIdentityData(en, type);
                        IdentityData _dataInfo = new IdentityData(((int)en).ToString(), num.ToString());
                        // With containZero false, identities whose count is 0 for this type, such
                        // as Guard in NineRoom, are left out.
                        if (!containZero && num < 1)
                            break;
                        list.Add(_dataInfo);
                        break;
                }
            }
            return list;
        }

        /// <summary>
        /// 获得房间类型的玩家人数信息
        /// </summary>
        public static int GetMaxPlayerNumber(MatchGameType type)
        {
            // Relies on each MatchGameType value being that room's player count.
            return (int) type;
        }

		private static Dictionary<string, EnumRoomModel> _mapModel;
        /// <summary>
        /// 获得在房间使用的模式
        /// </summary>
        public static Dictionary<string, EnumRoomModel> GetAllRoomModel()
        {
            if (_mapModel == null)
            {
                _mapModel = new Dictionary<string, EnumRoomModel>();
                foreach (var item in Enum.GetValues(typeof(EnumRoomModel)))
                {
                    var model = (EnumRoomModel)item;
                    // Keys come from GameLanguageHelp, so two models with the same localized text
                    // would make Add throw.
                    _mapModel.Add(GameLanguageHelp.GetLangRoomModel(model), model);
                }
            }
            return _mapModel;
        }
		
		private static Dictionary<MatchGameType, RoomIdentityData> _mapPlayerNum;
        public static Dictionary<MatchGameType,RoomIdentityData> GetAllRoomPNum()
        {
            if (_mapPlayerNum == null)
            {
                _mapPlayerNum = new Dictionary<MatchGameType, RoomIdentityData>();
                foreach (var item in Enum.GetValues(typeof(MatchGameType)))
                {
                    MatchGameType model = (MatchGameType)item;
                    // Only the nine- and twelve-player types get entries; the string overload
                    // below logs an error and returns an empty string for any other type.
                    if (model == MatchGameType.NineRoom || model == MatchGameType.TwelveRoom)
                    {
                        _mapPlayerNum.Add(model, new RoomIdentityData(model));
                    }
                }
            }
            return _mapPlayerNum;
        }

        public static string GetAllRoomPNum(MatchGameType type)
        {
            var allDic = GetAllRoomPNum();
            if (allDic != null && allDic.ContainsKey(type))
            {
                return allDic[type].ToString();
            }
            else
            {
                GameDebug.LogError("GetAllRoomPNum Error    " + type);
                return string.Empty;
            }
        }

		private static Dictionary<string, EnumRoomType> _mapType;
        /// <summary>
        /// 获得在房间使用的类型
        /// </summary>
        public static Dictionary<string, EnumRoomType> GetAllRoomType()
        {
            if (_mapType == null)
            {
                _mapType = new Dictionary<string, EnumRoomType>();
                foreach (var item in Enum.GetValues(typeof(EnumRoomType)))
                {
                    var model = (EnumRoomType)item;
                    // Built the same way as the model table, keyed by each room type's localized
                    // name.
                    _mapType.Add(GameLanguageHelp.GetLangRoomType(model), model);
                }
            }
            return _mapType;
        }
        #endregion
    }

    /// <summary>
    /// 房间身份数据类
    /// </summary>
    public class RoomIdentityData
    {
        public MatchGameType Type;
        public RoomIdentityData(MatchGameType type)
        {
            Type = type;
        }

        public override string ToString()
        { 
            // Gives the localized player-count label for Type, which the string overload of
            // GetAllRoomPNum returns.
            return GameLanguageHelp.GetLangRoomPlayerNum(Type);
        }
    }
