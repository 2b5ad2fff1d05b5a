/*
 * Sends requests for a role's details and for changes to the player's own social fields, and
 * handles the replies. A role reply is parsed into a fresh RoleInfo, kept if it belongs to the
 * current player, and broadcast through MessageController. A social-info reply patches that kept
 * copy and broadcasts it again. The age, area and constellation lists for picker popups are built
 * once, on the first request, and then cached.
 */
using System.Collections.Generic;

    public class RoleDetailModule : BaseObject
    {
        /// <summary>
        /// Only ProcessMsgRoleInfo sets this, and only for the player's own role;
        /// ProcessMsgChangeSocialInfo updates it, so the player's own role info has to arrive
        /// before any social-change reply.
        /// </summary>
        private RoleInfo _myDetailData;
        #region 改变社交信息

        private List<object> _listAge;
        private List<object> _listArea;
        private List<object> _listConstellation;

        public RoleDetailModule()
        {
            AutoRegisterToModuleManager = true;
        }

        protected override void OnLoad()
        {
            base.OnLoad();
        }

        protected override void OnRelease()
        {
            base.OnRelease();
        }

        public void SendMsgGetRoleInfo(int targetId)
        {
            var jd = new JSONObject();
            // A target of zero or less leaves the field out of the request.
            if (targetId > 0)
                jd.AddField("target", targetId);
            Singleton<GameNet>.Instance.Send(MessageID.RoleInfo, jd, true);
        }

        public void SendMsgChangeSocialInfo(int age = 0,int area = 0,int constellation = 0,string mood = "")
        {
            var jd = new JSONObject();
            jd.AddField("action",(int)EnumAction.SocialInfo);
            // Each field is sent only when it is positive or non-empty, so a default argument
            // leaves that field out of the message; constellation is sent under the key zodiac.
            if(age>0)
            jd.AddField("age", age);
            if (area > 0)
                jd.AddField("area", area);
            if (constellation > 0)
                jd.AddField("zodiac", constellation);
            if (!string.IsNullOrEmpty(mood))
                jd.AddField("mood",mood);
            Singleton<GameNet>.Instance.Send(MessageID.SocialInfo,jd, true);
        }

        public void ProcessMsgRoleInfo(JSONObject data)
        {
            RoleInfo info = new RoleInfo();
            info.Update(data);
            // This compares against PlayerModule's Role, so the player's own role must already be
            // loaded.
            if(info.RoleID == PlayerModule.Instance.Role.RoleID)
                _myDetailData = info;
            Singleton<MessageController>.Instance.SendNotification("roleinfo_content", this, info);
        }

        public enum EnumAction
        {
            SocialInfo = 1,
            Album = 2,
        }

        public void ProcessMsgRoleDetail(JSONObject data)
        {
            EnumAction action = (EnumAction)Utilities.TryReadJsonInt("action", data);
            // Only SocialInfo has a case; Album and any other action value fall through and are
            // ignored.
            switch (action)
            {
                case EnumAction.SocialInfo:
                    ProcessMsgChangeSocialInfo(data);
                    break;
            }
        }
        public void ProcessMsgChangeSocialInfo(JSONObject json)
        {
            _myDetailData.Update(json);
            Singleton<MessageController>.Instance.SendNotification("roledetail_changeInfo", this, _myDetailData);
        }

        public List<object> GetAllAge()
        {
            if (_listAge == null)
            {
                _listAge = new List<object>();
                // Covers ages 1 through 120, each stored as text in both Content and Data.
                for (int i = 1; i < 121; i++)
                {
                    var _data = new ExpopuListData();
                    _data.Content = i.ToString();
                    _data.Data = i.ToString();
                    _listAge.Add(_data);
                }
            }
            return _listAge;
        }

        public List<object> GetAllArea()
        {
            if (_listArea == null)
            {
                _listArea = new List<object>();
                var _dicAreas = PrototypeManager.Instance.GetPrototypeTable<AreaPrototype>(TableIdDefine.Tab_AREA);
                foreach (var item in _dicAreas)
                {
                    var _data = new ExpopuListData();
                    _data.Content = item.Value.strContent;
                    // Unlike the age list, Data holds the AreaPrototype itself, while Content
                    // holds its display text.
                    _data.Data = item.Value;
                    _listArea.Add(_data);
                }

            }
            return _listArea;
        }

        public List<object> GetAllConstellation()
        {
            if (_listConstellation == null)
            {
                _listConstellation = new List<object>();
                // Built the same way as the area list, from the constellation table.
                var _dicArea = PrototypeManager.Instance.GetPrototypeTable<ConstellationPrototype>(TableIdDefine.Tab_CONSTELLATION);
                foreach (var item in _dicArea)
                {
                    var _data = new ExpopuListData();
                    _data.Content = item.Value.strContent;
                    _data.Data = item.Value;
                    _listConstellation.Add(_data);
                }
            }
            return _listConstellation;
        }
        #endregion 
    }
