    /// <summary>
    /// 使用ui其中的一个模块窗口
    /// </summary>
    public class OpenTopUIInfo
    {
        /// <summary>
        /// Stores the settings as given: depth becomes panelDepth and zdepth becomes zDepth. The
        /// parameter array is kept by reference, so later changes to it show through.
        /// </summary>
        public OpenTopUIInfo(int depth, int zdepth, EnumUIType uiType, string path, object[] uiObjParams)
        {
            this.UIType = uiType;
            this.Path = path;
            this.UIObjParams = uiObjParams;
            this.panelDepth = depth;
            this.zDepth = zdepth;
        }

        public EnumUIType UIType { get; private set; }
        public string Path { get; private set; }
        public object[] UIObjParams { get; private set; }
        public int panelDepth { get; private set; }
        public int zDepth { get; private set; }
        
    }
