    /// <summary>
    /// Holds a role's social fields read from JSON and exposes them read-only. ReadData copies only
    /// the keys that are present, so a partial message updates just those fields and leaves the
    /// rest at their earlier values. Numbers start at zero and strings at null until their first
    /// read. The constellation value arrives under the key zodiac, and photo and photos are kept as
    /// separate strings.
    /// </summary>
    public class RoleSocialData : IReadJsonData
    {
        private int _age = 0;
        private int areaId = 0;
        private int _constellationId = 0;
        private string _mood;
        private string _photo;
        private string _photos;
        public int Age
        {
            get { return _age; }
        }

        public int AreaId
        {
            get { return areaId; }
        }

        public int ConstellationId
        {
            get { return _constellationId; }
        }

        public string Mood
        {
            get { return _mood; }
        }

        public string Photo
        {
            get { return _photo; }
        }

        public string Photos
        {
            get { return _photos; }
        }
        public void ReadData(JSONObject data)
        {
            if (data.HasField("age"))
            {
                data.GetField(ref _age, "age");
            }
            if (data.HasField("area"))
            {
                data.GetField(ref areaId, "area");
            }
            if (data.HasField("zodiac"))
            {
                data.GetField(ref _constellationId, "zodiac");
            }          
            if (data.HasField("mood"))
            {
                data.GetField(ref _mood, "mood");
            }
            if (data.HasField("photo"))
            {
                data.GetField(ref _photo, "photo");
            }
            if (data.HasField("photos"))
            {
                data.GetField(ref _photos, "photos");
            }
            if (data.HasField("photos"))
            {
                data.GetField(ref _photos, "photos");
            }
            
        }
    }
