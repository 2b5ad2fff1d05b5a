/*
 * Tracks and drives the game's UI windows on the main UI camera: full panels keyed by EnumUIType,
 * one floating tip, and one modal message box at a time. OpenTopUI pushes a request onto
 * stackOpenUI and starts AyncCallbackOpenUI, which loads the prefab, records it in dicAllOpenUI,
 * and sets its depth and layer. CloseTopUI and CloseAllTopUI ask each BaseUI to Release, and
 * CloseHandler drops its entry once it sees the Closing state. A message box click stores the
 * chosen handler in buttonCloseData and plays a closing tween; the handler runs only after the box
 * is destroyed. Blur mode moves the tip, the box and the recorded panels between the UIBlur and UI
 * layers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// UI管理器，用于打开关闭各类的UI
/// </summary>
public class UIPanelManager  
{

    #region 窗体管理
     
    /// <summary>
    /// 缓冲队列，用于从本地加载打开的UI
    /// </summary>
    private Stack<OpenTopUIInfo> stackOpenUI; 

    /// <summary>
    /// 已经打开的窗体
    /// </summary>
    private Dictionary<EnumUIType, GameObject> dicAllOpenUI;

    #endregion


    /// <summary>
    /// Holds the click captured by OnClickOKButton or OnClickCancelButton until DestroyMessageBox
    /// runs it after the closing tween. Null means no click is pending.
    /// </summary>
    private ButtonCloseData buttonCloseData;

    #region View Instance

    /// <summary>
    /// Created by the Instance getter on first access and reused from then on.
    /// </summary>
    private static UIPanelManager instance;
    /// <summary>
    /// 实例化整个窗体管理类
    /// </summary>
    public static UIPanelManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIPanelManager();
            }
            return instance;
        }
    }
    /// <summary>
    /// 构造
    /// </summary>
    public UIPanelManager()
    {
        // 初始化对象 
        stackOpenUI = new Stack<OpenTopUIInfo>();
        // 初始化显示数组
        dicAllOpenUI = new Dictionary<EnumUIType, GameObject>();
    }

    #endregion

    #region 连接界面相关


    /// <summary>
    /// 打开连接界面
    /// </summary>
    /// <param name="isImidate"> 是否需要立即打开 </param>
    public void OpenConnectingUI(bool isImidate = false, float showTime = 10, ActionQueue endAction = null)
    { 
        // Passes these three values as the params array that AyncCallbackOpenUI hands to
        // SetUIWhenOpening, so their order must match what the connect panel reads. If the connect
        // panel is already recorded as open, the call does nothing.
        OpenTopUI(1800, 1800, EnumUIType.theConnectUI, new object[] { isImidate, showTime, endAction });
    }

    /// <summary>
    /// 关闭连接界面
    /// </summary>
    public void CloseConnectingUI()
    {
        // Does nothing when the connect panel is not recorded as open.
        CloseTopUI(EnumUIType.theConnectUI);
    }
    #endregion


    #region 提示信息 上部飘过提示语
    /// <summary>
    /// 保存显示的
    /// </summary>
    private GameObject messageTipsObject;
    /// <summary>
    /// 打开一个普通的提示信息
    /// </summary>
    public void OpenMessageTips(string str,float duration = 3f)
    {
        // Only one tip exists at a time: a new message replaces the previous tip outright rather
        // than queuing behind it.
        if(messageTipsObject != null){
            GameObject.DestroyObject(messageTipsObject);
        }

        Object pprefab = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Panel_tips");
        messageTipsObject = GameObject.Instantiate(pprefab) as GameObject;
        
		// The layer follows the blur mode at creation time; ToBlurMode and LeaveBlurMode move the
		// tip afterwards.
		messageTipsObject.SetLayer(UIManager.Instance.IsInBlurMode ? LayerMask.NameToLayer("UIBlur") : LayerMask.NameToLayer("UI"));
        messageTipsObject.transform.parent = Game.Instance.mainUICamera.transform;
        messageTipsObject.transform.localScale = Vector3.one;
        // Placed at z -1500 under the UI camera; message boxes use -2000, so the two sit on
        // different z planes.
        messageTipsObject.transform.localPosition = new Vector3(0f,0f,-1500f);
       

        var tweenAlpha = messageTipsObject.GetComponent<TweenAlpha>();
        // The fade length comes from the caller, 3 seconds by default. These lookups rely on the
        // prefab carrying TweenAlpha and MessageTips components.
        tweenAlpha.duration = duration;

        var component = messageTipsObject.GetComponent<MessageTips>();
        component.SetText(str);  
    }
    #endregion


    #region 弹出窗口 window
    /// <summary>
    /// 保存打开的窗口
    /// </summary>
    private MessageBox messageBoxComponent;

    /// <summary>
    /// 打开一个窗口
    /// </summary>
    public MessageBox OpenMessageBox(string str,bool isReplace = true)
    {

        // Every public overload funnels into the private OpenMessageBox. They differ only in the
        // box type and in which of the confirm handler, cancel handler and param they supply; any
        // omitted one is passed as null.
        return OpenMessageBox(EnumMessageBoxType.singleButton, str, null, null, null,isReplace);
    }

    /// <summary>
    /// 打开一个窗口
    /// </summary>
    public MessageBox OpenMessageBox(string str, OnTouchButtonHandler confireHandler, bool isReplace = true)
    {
        return OpenMessageBox(EnumMessageBoxType.singleButton, str, confireHandler, null, null, isReplace);
    }


    /// <summary>
    /// 打开一个窗口
    /// </summary>
    public MessageBox OpenMessageBox(string str, OnTouchButtonHandler confireHandler, object param, bool isReplace = true)
    {
        return OpenMessageBox(EnumMessageBoxType.singleButton, str, confireHandler, null, param, isReplace);
    } 
	
	/// <summary>
	/// Opens the message box with hide close button.
	/// </summary>
	/// <returns>The message box.</returns>
	/// <param name="confireHandler">Confire handler.</param>
	/// <param name="param">Parameter.</param>
	/// <param name="isReplace">If set to <c>true</c> is replace.</param>
	public MessageBox OpenMessageBoxHideClose(string str, OnTouchButtonHandler confireHandler, object param, bool isReplace = true)
	{
		// Same as the single-button overload with param, but uses the singleButtonHideClose
		// layout, which MessageBox.SetUI applies.
		return OpenMessageBox(EnumMessageBoxType.singleButtonHideClose, str, confireHandler, null, param, isReplace);
	} 

    /// <summary>
    /// 打开一个双选框的
    /// </summary>
    public MessageBox OpenDoubleMessageBox(string str, OnTouchButtonHandler confireHandler, OnTouchButtonHandler cancleHandler = null,bool isReplace= true)
    {
        // Two-button layout. When the cancel handler is null, a cancel click just closes the box
        // without running anything.
        return OpenMessageBox(EnumMessageBoxType.doubleButton, str, confireHandler, cancleHandler, null, isReplace);
    }

    /// <summary>
    ///  打开一个双选框的
    /// </summary>
    public MessageBox OpenDoubleMessageBox(string str, OnTouchButtonHandler confireHandler, OnTouchButtonHandler cancleHandler,object param,bool isReplace = true)
    {
        return OpenMessageBox(EnumMessageBoxType.doubleButton, str, confireHandler, cancleHandler, param, isReplace);
    }

    private MessageBox OpenMessageBox(EnumMessageBoxType type,string str,OnTouchButtonHandler confireHandler,OnTouchButtonHandler cancleHandler,object param, bool isReplace = true)
    {
		// With isReplace false, an existing box is returned untouched, keeping its text and
		// handlers, and the new text and handlers are discarded.
		if(!isReplace && messageBoxComponent != null){
			return messageBoxComponent;
		}

        // Otherwise any current box is removed at once. This also clears both stored handlers and
        // any pending click, so nothing from the old box reaches the new one.
        CloseMessageBox(true);

        Object pprefab = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Panel_window");
        GameObject window = GameObject.Instantiate(pprefab) as GameObject;

        window.SetLayer(UIManager.Instance.IsInBlurMode ? LayerMask.NameToLayer("UIBlur") : LayerMask.NameToLayer("UI"));

        window.transform.parent = Game.Instance.mainUICamera.transform;
        window.transform.localScale = Vector3.one;
        window.transform.localPosition = new Vector3(0f,0,-2000);

        messageBoxComponent = window.GetComponent<MessageBox>();
        messageBoxComponent.SetUI(type);
        messageBoxComponent.SetText(str);
		// Both buttons route through this manager with the same param. The per-box handlers live
		// in handlerOKButton and handlerCancelButtonFun, not in the MessageBox.
		messageBoxComponent.SetOKButtonFun(OnClickOKButton, param);
		messageBoxComponent.SetCancelButtonFun(OnClickCancelButton, param);
        // The box's own close action destroys it immediately, skipping the closing tween and
        // dropping any pending click.
        messageBoxComponent.SetCloseAction(DirectDestroyMessageBox);
        

        // The handler fields were already cleared by the CloseMessageBox(true) call above, so an
        // omitted handler leaves its field null.
        if (confireHandler != null) {
            handlerOKButton = confireHandler;
        }

        if (cancleHandler != null) {
            handlerCancelButtonFun = cancleHandler;
        }


        return messageBoxComponent;
    }

	/// <summary>
	/// These belong to the current box only. They are set in OpenMessageBox and cleared by
	/// RemoveMessageBoxHandler whenever the box starts closing or is destroyed.
	/// </summary>
	OnTouchButtonHandler handlerOKButton; 
	OnTouchButtonHandler handlerCancelButtonFun;  


    /// <summary>
    /// Captures the clicked button, its args and params, and the OK handler into buttonCloseData,
    /// then starts the animated close; the handler itself runs later from DestroyMessageBox. With
    /// no OK handler, the box simply closes.
    /// </summary>
    private void OnClickOKButton(ButtonScript obj, object args, object param1, object param2)
    {
        int instanceID = messageBoxComponent.gameObject.GetInstanceID();


        if (handlerOKButton != null)
        {

            if (buttonCloseData == null)
            {
                buttonCloseData = new ButtonCloseData();
                buttonCloseData.args = args;
                buttonCloseData.param1 = param1;
                buttonCloseData.param2 = param2;
                buttonCloseData.obj = obj;

                buttonCloseData.closeButtonFun = handlerOKButton;
            }
            else {
                // A click already pending is kept, and this click's data is dropped.
                Debug.LogError("同时打开了2个messageBox");
            }
        }


        if (instanceID == messageBoxComponent.gameObject.GetInstanceID())
        {
            CloseMessageBox(false);
        }

    }
    /// <summary>
    /// Mirrors OnClickOKButton, using the cancel handler instead.
    /// </summary>
    private void OnClickCancelButton(ButtonScript obj, object args, object param1, object param2)
    {
        int instanceID = messageBoxComponent.gameObject.GetInstanceID();


        if (handlerCancelButtonFun != null)
        {
            if (buttonCloseData == null)
            {
                buttonCloseData = new ButtonCloseData();
                buttonCloseData.args = args;
                buttonCloseData.param1 = param1;
                buttonCloseData.param2 = param2;
                buttonCloseData.obj = obj;
                buttonCloseData.closeButtonFun = handlerCancelButtonFun;
            }
            else {
                Debug.LogError("同时打开了2个messageBox");
            }
        }

        if (instanceID == messageBoxComponent.gameObject.GetInstanceID())
        {
            CloseMessageBox(false);                 
        }
    }

    /// <summary>
    /// 关闭一个窗口
    /// </summary>
    public void CloseMessageBox(bool isDestroy)
    {
        // Immediate removal skips the tween and drops pending click data.
        if (isDestroy)
        {
            DirectDestroyMessageBox();
			return;
        }


        if (messageBoxComponent == null)
        {
            return;
        }


        // Handlers are cleared as the tween starts. A handler already captured in buttonCloseData
        // still runs, but further clicks during the tween find no handler and record nothing.
        RemoveMessageBoxHandler();
        


		// Relies on the MessageBox prefab having at least five tween entries. The tweens at
		// indices 3 and 4 are started here, and only the finish of index 4 triggers the destroy.
		messageBoxComponent.tweenScales[3].enabled = true;
		messageBoxComponent.tweenScales[4].enabled = true;
		// Runs once the tween ends, destroys the box, then passes on the pending click data.
		messageBoxComponent.tweenScales[4].SetOnFinished (DestroyMessageBox);
    }


   /// <summary>
   /// Reached only from the tween callback set in CloseMessageBox(false). It returns early if the
   /// box was already removed, for example by DirectDestroyMessageBox.
   /// </summary>
   private void DestroyMessageBox()
    {
        if (messageBoxComponent == null)
        {
            return;
        }

        // The pending data is taken and the field cleared before destroying, so buttonCloseData is
        // free again by the time the handler runs.
        ButtonCloseData closeData = buttonCloseData;
        buttonCloseData = null;


        GameObject.Destroy(messageBoxComponent.gameObject);
        messageBoxComponent = null;

        // The handler runs after the box is gone, so a box it opens stays.
        if (closeData != null)
        {
            closeData.DoClose();
        }
    }


    /// <summary>
    /// 直接销毁当前窗口
    /// </summary>
    private void DirectDestroyMessageBox()
    {
        // Click data of a box still closing goes with it, so it cannot reach the next box.
        buttonCloseData = null;
        if (messageBoxComponent == null)
        {
            return;
        }

        // Clears the handlers so that a box opened next without handlers cannot fire these.
        RemoveMessageBoxHandler();


        GameObject.Destroy(messageBoxComponent.gameObject);
        messageBoxComponent = null;
    }


    /// <summary>
    /// Drops both stored button handlers; a later OpenMessageBox sets only the ones it is given.
    /// </summary>
    private void RemoveMessageBoxHandler()
    {
        if (handlerOKButton != null)
        { 
            handlerOKButton = null;
        }
        if (handlerCancelButtonFun != null)
        {
            handlerCancelButtonFun = null;
        }
    }



    #endregion


    /// <summary>
    /// 打开一个UI
    /// </summary>
    /// <param name="depth">一级深度</param>
    /// <param name="zdepth">二级深度，用于特殊</param>
    /// <param name="uiType">UI的类型</param>
    /// <param name="uiObjParams">打开UI时需要传递的参数</param>
    public void OpenTopUI(int depth, int zdepth, EnumUIType uiType,  params object[] uiObjParams)
    {
       
        // A type already recorded as open is ignored, so each EnumUIType has at most one recorded
        // instance. A type whose load did not get recorded can be requested again.
        if (dicAllOpenUI.ContainsKey(uiType))
        {
            return;
        }



        string uiPath = UIManager.Instance.GetPrefabPathFromType(uiType);

        // 创建一个待打开的对象
        this.stackOpenUI.Push(new OpenTopUIInfo(depth, zdepth, uiType, uiPath, uiObjParams));

        // The coroutine drains the stack, doing all its loading and setup before its single yield.
        Game.Instance.StartCoroutine(AyncCallbackOpenUI());
    }


    /// <summary>
    /// 关闭一个UI
    /// </summary>
    public void CloseTopUI(EnumUIType uiType)
    {

        // Types that are not recorded are ignored.
        if (!dicAllOpenUI.ContainsKey(uiType))
        {
            return;
        }


        // A Unity object destroyed elsewhere compares equal to null here, so its stale entry is
        // just removed.
        if (dicAllOpenUI[uiType] == null)
        {
            dicAllOpenUI.Remove(uiType);
            return;
        }

        BaseUI baseUI = dicAllOpenUI[uiType].GetComponent<BaseUI>();
        // Without a BaseUI there is no state change to wait for, so the object is destroyed and
        // its entry removed at once.
        if (baseUI == null)
        {
            GameObject.Destroy(dicAllOpenUI[uiType]);
            dicAllOpenUI.Remove(uiType);
            return;
        }


        // The handler is attached before Release so the Closing transition is observed. The entry
        // stays in dicAllOpenUI until that transition.
        baseUI.StateChanged += CloseHandler;
        baseUI.Release();
    }
    /// <summary>
    /// 关闭所有UI
    /// </summary>
    public void CloseAllTopUI()
    {
        BaseUI baseUI = null;

        // Copied because CloseHandler removes entries during Release; destroyed entries are skipped.
        foreach (KeyValuePair<EnumUIType, GameObject> item in new List<KeyValuePair<EnumUIType, GameObject>>(dicAllOpenUI))
        { 
            if (item.Value == null)
            {
                continue;
            }
            baseUI = item.Value.GetComponent<BaseUI>();

            if (baseUI != null)
            {
                baseUI.StateChanged += CloseHandler;
                baseUI.Release();
            }
            else {
                GameObject.Destroy(item.Value);
            }
            
        }
        // Empties the table, including skipped destroyed objects and any panel whose Release has
        // not yet reached Closing. A later Remove by CloseHandler for a missing key simply returns
        // false.
        dicAllOpenUI.Clear();
    }

    /// <summary>
    /// 通过UI类型得到打开的UI
    /// </summary>
    /// <param name="uiType"></param>
    /// <returns></returns>
    public GameObject GetTopUIObj(EnumUIType uiType)
    {
        GameObject gameObject = null;
        // Returns the stored object, which may be a destroyed Unity object if it was destroyed
        // without going through CloseTopUI. Returns null when the type is not recorded.
        if (dicAllOpenUI.TryGetValue(uiType, out gameObject)) {
            return gameObject;
        }

        return null;
    }

    /// <summary>
    /// 泛型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="uiType"></param>
    /// <returns></returns>
    public T GetUI<T>(EnumUIType uiType) where T : BaseUI
    {
        // Returns null when the panel is not recorded or lacks a component of type T.
        GameObject obj = GetTopUIObj(uiType);

        if (obj != null) {
            return obj.GetComponent<T>();
        }

        return null;
    } 

    /// <summary>
    /// Only the transition into Closing matters; other state changes are ignored. The entry is
    /// removed by the window's own GetUIType, and the handler unsubscribes itself.
    /// </summary>
    private void CloseHandler(object sender, EnumObjectState newState, EnumObjectState oldState)
    {
        if (newState == EnumObjectState.Closing)
        {
            var win = sender as BaseUI;
            dicAllOpenUI.Remove(win.GetUIType());
            win.StateChanged -= CloseHandler;
        }
    }


    /// <summary>
    /// 异步回调 打开UI 
    /// </summary>
    /// <returns></returns>
    private IEnumerator<int> AyncCallbackOpenUI()
    {
        BaseUI baseUi = null;

        OpenTopUIInfo uiInfoData = null;

        Object prefab = null;
        GameObject uiObject = null; 

        // Pops every pending request, newest first, until the stack is empty.
        if (stackOpenUI != null && stackOpenUI.Count > 0)
        {    
            do
            {
                uiInfoData = stackOpenUI.Pop();

                prefab = ResourcesManager.Instance.ResourcesLoad(uiInfoData.Path);

                // A missing prefab drops the request silently. An instance without BaseUI stays
                // under the camera but is never recorded in dicAllOpenUI.
                if (prefab != null)
                {
                    uiObject = NGUITools.AddChild(Game.Instance.mainUICamera.gameObject, prefab as GameObject);

                    baseUi = uiObject.GetComponent<BaseUI>();
                    if (baseUi != null)
                    {
                        // Recorded before SetUIWhenOpening, so the panel can already be found
                        // through GetTopUIObj or GetUI while it initialises.
                        dicAllOpenUI.Add(uiInfoData.UIType, uiObject);
                        baseUi.SetUIWhenOpening(uiInfoData.UIObjParams);

                        //调整Z轴深度
                        if (uiInfoData.zDepth != 0)
                        {
                            // A zDepth of 0 keeps the prefab's own z; any other value replaces it,
                            // for example 1800 for the connect panel.
                            Vector3 pos = baseUi.transform.localPosition;
                            baseUi.transform.localPosition = new Vector3(pos.x, pos.y, uiInfoData.zDepth);
                        }

                        // zDepth is passed here as well, even when it is 0.
                        UIManager.Instance.SetDepthToTop(baseUi.gameObject, uiInfoData.zDepth);

                        //调整子节点面板的深度
                        UIManager.Instance.SetPanleDepth(baseUi.gameObject, uiInfoData.panelDepth);

                        UnityEngine.LayerMask uiLayer;

                        if(UIManager.Instance.IsInBlurMode){
                            uiLayer = LayerMask.NameToLayer("UIBlur");
                        }else{
                            uiLayer = LayerMask.NameToLayer("UI");
                        }
                        

                        // As with tips and boxes, the layer follows the blur mode current at
                        // creation.
                        uiObject.SetLayer(uiLayer);
                    }
                }
            }
            while (stackOpenUI.Count > 0);
        }

        // All loading and setup happen in the coroutine's first step, before this yield.
        yield return 0;
    }



    /// <summary>
    /// 转化为模糊模式
    ///	画面模糊 
    ///	效果器开启
    /// </summary>
    public void ToBlurMode()
    {
        // Moves the tip, the message box and every recorded panel to UIBlur. Objects created later
        // pick their layer from UIManager.Instance.IsInBlurMode instead.
        messageTipsObject.SetLayer(LayerMask.NameToLayer("UIBlur"));
        if (messageBoxComponent != null)
        {
            messageBoxComponent.gameObject.SetLayer( LayerMask.NameToLayer("UIBlur"));
        }   

        foreach (KeyValuePair<EnumUIType, GameObject> item in dicAllOpenUI)
        {
            Utilities.SetLayer(item.Value, LayerMask.NameToLayer("UIBlur"));
        }
    }


    /// <summary>
    /// 离开模糊模式
    ///	画面正常 
    ///	效果器关闭
    /// </summary>
    public void LeaveBlurMode() 
    {
        // Reverses ToBlurMode, restoring the UI layer on the same three groups.
        messageTipsObject.SetLayer(LayerMask.NameToLayer("UI"));
        if (messageBoxComponent != null)
        {
            messageBoxComponent.gameObject.SetLayer(LayerMask.NameToLayer("UI"));
        }

        foreach (KeyValuePair<EnumUIType, GameObject> item in dicAllOpenUI)
        {
            Utilities.SetLayer(item.Value, LayerMask.NameToLayer("UI"));
        }
    }

}
