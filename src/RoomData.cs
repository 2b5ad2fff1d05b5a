/*
 * Holds one game room's state as the client sees it. RefreshBaseInfo merges server JSON into it,
 * copying only the fields present, then rebuilds the seats and, when given, the speaking order.
 * Players and observers are kept in maps keyed by role id; seat lookups scan players by their
 * Index, and RoomPlayerDatas holds one entry per seat for display. A status change away from Ready
 * drops the speaking data and resets voice to speaker on and mic off, while speaking updates open
 * the mic only on the local player's turn.
 */
using System.Collections.Generic;
using System.Linq;

    public class RoomData
    {
        public RoomPlayerData[] RoomPlayerDatas;
        //简易版数据
        private Dictionary<int, BattlePlayerData> _mapPlayers;
        /// <summary>
        /// Created up front, then cleared rather than replaced on each watchs message.
        /// </summary>
        private Dictionary<int, BattlePlayerData> _mapObservers = new Dictionary<int, BattlePlayerData>(); 
        //房主信息
        public RoleInfo Owner;
        //座次
        public int[] Indexs;
        //是否准备  0 Or  1
        public int[] IndexStatus;
        //房间人数
        private MatchGameType roomNum;
        public MatchGameType RoomNum
        {
            get { return roomNum; }
        }

        //房间密码
        private string roomPass;
        public string RoomPass
        {
            get { return roomPass; }
        }
        //房间ID
        private int roomID;
        public int RoomID
        {
            get { return roomID; }
        }
        //房间名称
        private string roomName;

        public string RoomName
        {
            get { return roomName; }
        }

        //发言数据
        public RoomTalkListData SayData;

        //进行到第几天
        private int day;
        public int Day
        {
            get { return day; }
        }
        //房间状态
        private EnumRoomStatus status;
        public EnumRoomStatus Status
        {
            get { return status;}
        }
        //观赛人数
        private int roleNum;
        public int RoleNum
        {
            get { return roleNum; }
        }
        //是否打开
        private bool _isOpenMic;
        //是否打开声音
        private bool _isOperateSpeaker;
        //是否是自定义房间
        private bool isCustom;
        public bool IsCustom
        {
            get { return isCustom; }
        }
        /// <summary>
        /// A field missing from data keeps its current value. roles and watchs each replace their
        /// whole set, and a duplicate role id in either list makes Dictionary.Add throw.
        /// </summary>
        public void RefreshBaseInfo(JSONObject data)
        {
            if (data.HasField("owner"))
            {
                Owner = new RoleInfo();
                Owner.getRoleBaseData(data.GetField("owner"));
            }
            if (data.HasField("roomNum"))
            {
                roomNum = (MatchGameType)Utilities.TryReadJsonInt("roomNum", data);
            }
            if (data.HasField("roomPass"))
            {
                data.GetField(ref roomPass, "roomPass");
            }
            if (data.HasField("roomID"))
            {
                data.GetField(ref roomID, "roomID");
            }
            if (data.HasField("roomName"))
            {
                data.GetField(ref roomName, "roomName");
            }
            if (data.HasField("custom"))
            {
               // A custom value of 1 marks a custom room; any other value clears the flag.
               int custom = 0;
                data.GetField(ref custom,"custom");
                isCustom = custom == 1;
            }
            if (data.HasField("day"))
            {
                data.GetField(ref day, "day");
            }
            if (data.HasField("status"))
            {
                int _istatus = -1;
                data.GetField(ref _istatus, "status");
                // Goes through RefreshState so that a move away from Ready also closes any
                // speaking turn.
                RefreshState((EnumRoomStatus)_istatus);
            }
            if (data.HasField("roleNum"))
            {
                data.GetField(ref roleNum, "roleNum");
            }
            if (data.HasField("roles"))
            {
                JSONObject j_roles = data.GetField("roles");
                _mapPlayers = new Dictionary<int, BattlePlayerData>();
                // When both are present, this overwrites the separately sent roleNum, because
                // roles is read after it.
                roleNum = j_roles.Count;
                for (int i = 0; i < j_roles.Count; i++)
                {
                    // Players are created with Unknown identity, and their seat indexes are
                    // assigned afterwards by RefreshRoomIdx.
                    BattlePlayerData player = new BattlePlayerData(j_roles[i], EnumPlayerIdentity.Unknown, null);
                    _mapPlayers.Add(player.RoleID, player);
                }
            }
            if (data.HasField("watchs"))
            {
                JSONObject j_roles = data.GetField("watchs");
                _mapObservers.Clear();
                for (int i = 0; i < j_roles.Count; i++)
                {
                    BattlePlayerData player = new BattlePlayerData(j_roles[i], EnumPlayerIdentity.Unknown, null);
                    _mapObservers.Add(player.RoleID, player);
                }
            }
            // Runs on every refresh and after roles, so seat changes reach the new player objects.
            // With no indexs in data, it still rebuilds RoomPlayerDatas from the previous Indexs.
            RefreshRoomIdx(data);
            if (data.HasField("sayList"))
            {
                RefreshSayList(data);
            }

        }

        public void RefreshRoomIdx(JSONObject data)
        {
            // Slot 0 holds the owner's role id, and each slot i from 1 up holds the role id seated
            // at i. For example, [7, 7, 12] makes role 7 the owner in seat 1 and puts role 12 in
            // seat 2.
            if (data.HasField("indexs"))
            {
                JSONObject _arr = data.GetField("indexs");
                Indexs = new int[_arr.Count];
                for (int i = 0; i < _arr.Count; i++)
                {
                    int _val = (int)_arr[i].n;
                    Indexs[i] = _val;
                    if (i != 0)
                    {
                        BattlePlayerData _player = GetPlayerForRoleId(_val);
                        if (_player != null)
                        {
                            _player.ChangePlayerIndex(i);
                        }
                    }
                }
            }
            if (data.HasField("indexsStatus"))
            {
                JSONObject _arr = data.GetField("indexsStatus");
                IndexStatus = new int[_arr.Count];
                for (int i = 0; i < _arr.Count; i++)
                {
                    int _val = (int)_arr[i].n;
                    IndexStatus[i] = _val;
                    // indexsStatus has no owner slot, so entry i belongs to seat i + 1; for
                    // example, [1, 0] marks seat 1 ready and seat 2 not. This lookup relies on
                    // seats already set by the indexs block above.
                    BattlePlayerData _player = GetPlayerForIndex(i + 1);
                    if (_player != null)
                    {
                        _player.SetPlayerReadyStatus(_val == 1);
                    }
                }
            }
            if (Indexs == null)
                return;
            // Holds one entry per seat, skipping slot 0; a seat with no matching player gets a
            // null battlePlayerData.
            RoomPlayerDatas = new RoomPlayerData[Indexs.Length - 1];
            for (int i = 1; i < Indexs.Length; i++)
            {
                RoomPlayerData _data = new RoomPlayerData();
                var player = GetPlayerForIndex(i);
                bool isOnwer = false;
                // The owner flag is set by comparing the seat's player with the role id in slot 0.
                if (player != null && Indexs[0] == player.RoleID)
                {
                    isOnwer = true;
                }
                _data.index = i;
                _data.battlePlayerData = player;
                _data.isOwner = isOnwer;
                RoomPlayerDatas[i - 1] = _data;
            }
        }
        public void RefreshSayList(JSONObject data)
        {
            // Creates the talk data on first use, reads the order into it, then binds it to this
            // room's players.
            if (SayData == null)
            {
                SayData = new RoomTalkListData();
            }
            SayData.ReadData(data);
            SayData.RefreshPlayer(this);
            BattlePlayerData myPlayerData = GetPlayerForRoleId(PlayerModule.Instance.Role.RoleID);
            // A local player who is not among the seated players, such as an observer, leaves the
            // voice state untouched; otherwise the mic opens only when CurrentIndex equals that
            // player's seat.
            if (myPlayerData != null)
            {
                RefreshVoiceMic(SayData.CurrentIndex==myPlayerData.Index);
            }
        }
        public RoomTalkData GetCurrentSayData()
        {
            if (SayData != null)
            {
                // Returns the first entry marked IsTalk, or null when none is marked or there is
                // no talk data.
                return SayData.ListPlayers.Find(item => { return item.IsTalk; });
            }
            return null;
        }

        public void RefreshState(EnumRoomStatus state)
        {
            if (state != EnumRoomStatus.Ready)
            {   
                //修改结束关闭发言
                if (SayData != null)
                {
                    ModuleManager.Instance.GetModule<VoiceModule>().OperateSpeaker(true);
                    ModuleManager.Instance.GetModule<VoiceModule>().OperateMic(false);
                    _isOperateSpeaker = true;
                    _isOpenMic = false;
                    SayData = null;
                }
            }
            status = state;
        }

        /// <summary>
        /// The cached flags only skip calls that would repeat; they start false and RefreshState
        /// sets them to the speaker on and the mic off when it ends the turns.
        /// </summary>
        private void RefreshVoiceMic(bool isOpen)
        {
            if (isOpen)
            {
                if (_isOpenMic == false)
                {
                    ModuleManager.Instance.GetModule<VoiceModule>().OperateMic(true);
                    _isOpenMic = true;
                }
                if (_isOperateSpeaker == true)
                {
                    ModuleManager.Instance.GetModule<VoiceModule>().OperateSpeaker(false);
                    _isOperateSpeaker = false;
                }
            }
            else
            {
                if (_isOpenMic == true)
                {
                    ModuleManager.Instance.GetModule<VoiceModule>().OperateMic(false);
                    _isOpenMic = false;
                }
                if (_isOperateSpeaker == false)
                {
                    ModuleManager.Instance.GetModule<VoiceModule>().OperateSpeaker(true);
                    _isOperateSpeaker = true;
                }
            }
        }
        public BattlePlayerData GetPlayerForIndex(int index)
        {
            // A linear scan over players by seat, returning the first match or null.
            foreach (var item in _mapPlayers)
            {
                if (item.Value.Index == index)
                {
                    return item.Value;
                }
            }
            return null;
        }
        public BattlePlayerData GetPlayerForRoleId(int id)
        {
            if (_mapPlayers.ContainsKey(id))
            {
                return _mapPlayers[id];
            }
            return null;
        }

        public List<BattlePlayerData> GetPlayers()
        {
            // Returns a new list, so callers can change it without touching the map.
            List<BattlePlayerData> list = new List<BattlePlayerData>();
            foreach (var item in _mapPlayers)
            {
                list.Add(item.Value);
            }
            return list;
        }

        public BattlePlayerData GetObserversForId(int id)
        {
            if (_mapObservers.ContainsKey(id))
            {
                return _mapObservers[id];
            }
            return null;
        }

        public List<BattlePlayerData> GetObservers()
        {
            var list = new List<BattlePlayerData>();
            foreach (var item in _mapObservers)
            {
                list.Add(item.Value);
            }
            return list;
        }
        /// <summary>
        /// A null password and an empty password both count as no password.
        /// </summary>
        public bool HasPassword
        {
            get
            {
                return !string.IsNullOrEmpty(RoomPass);
            }
        }
    }
    public class RoomPlayerData
    {
        public BattlePlayerData battlePlayerData;
        public int index;
        public bool isOwner;
    }
