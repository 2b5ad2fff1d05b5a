/*
 * One page of a room listing for one match type, holding its rooms keyed by id and remembering the
 * room added most recently.
 */
using System.Collections.Generic;

    public class RoomListData
    {
        //所属第几页
        public int Index;
        public MatchGameType RoomType;
        public Dictionary<int, RoomData> MapRooms = new Dictionary<int, RoomData>();
        private RoomData _lastData;
        public bool HasNextRoom;
        public RoomListData(int idx, MatchGameType type)
        {
            Index = idx;
            RoomType = type;
        }
        public void AddRoom(RoomData data)
        {
            // A duplicate id is logged and dropped, so the first copy and the last-room reference
            // stay unchanged.
            if (MapRooms.ContainsKey(data.RoomID))
            {
                GameDebug.LogError(" Room Id   Is  Error  " + data.RoomID);
                return;
            }
            MapRooms.Add(data.RoomID, data);
            _lastData = data;
        }

        public RoomData GetLastRoom()
        {
            return _lastData;
        }
    }
