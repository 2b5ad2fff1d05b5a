/*
 * Singleton that tracks open UI prefabs keyed by EnumUIType. An open request resolves a prefab
 * path from the enum member's Description attribute and is pushed onto a stack. A coroutine
 * started on Game.Instance then pops each request, instantiates it under the main UI camera, hands
 * over its parameters and registers it. Mutex UIs are also listed so they can be closed as a
 * group, with MessageController notifications on opening and when the group empties. Closing a
 * BaseUI takes two steps: Release is called, and the entry is removed only when the UI reports
 * Closing to CloseHandler. Blur mode follows the set of UIs opened on the UIBlur layer, and depth
 * helpers move panels or z positions to the front.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Reflection;
using System.ComponentModel;

/// <summary>
/// One pending open request: the UI type, its resolved prefab path, whether it goes on the blur
/// layer, and the parameters later passed to SetUIWhenOpening.
/// </summary>
internal class UIInfoData
{
    public UIInfoData(EnumUIType uiType, string path, bool isBlur, object[] uiObjParams)
    {
        this.UIType = uiType;
        this.Path = path;
        this.UIObjParams = uiObjParams;
        this.IsBlur = isBlur;
    }

    public EnumUIType UIType { get; private set; }
    public string Path { get; private set; }
    public object[] UIObjParams { get; private set; }
    public bool IsBlur { get; private set; }
    
}

public class UIManager
{
    /// <summary>
    /// A type joins the blur list only when the loader instantiates it, not when OpenMutexUI
    /// switches the effect on.
    /// </summary>
    public bool IsInBlurMode { get { return listAllOpenUpBlurUI.Count > 0; } }

    /// <summary>
    /// Maps each open type to its instantiated root; an entry can hold a destroyed object, which
    /// CloseUI treats as already closed.
    /// </summary>
    private Dictionary<EnumUIType,GameObject> dicAllOpenUI;
    private List<EnumUIType> listAllOpenUpBlurUI;
    //多UI存储起来，逐个加载打开
    private Stack<UIInfoData> stackOpenUI;
    /// <summary>
    /// Types opened through OpenMutexUI, kept apart from dicAllOpenUI, so a listed type may have no
    /// live UI.
    /// </summary>
    private List<EnumUIType> listMutexUI;

    /// <summary>
    /// Objects placed by SetDepthToTop; destroyed entries are pruned by SortDepthList.
    /// </summary>
    private List<GameObject> listDepthUI; 

    private UIManager()
    {
        dicAllOpenUI = new Dictionary<EnumUIType, GameObject>();
        stackOpenUI = new Stack<UIInfoData>();
        listMutexUI = new List<EnumUIType>();
        listDepthUI = new List<GameObject>();
        listAllOpenUpBlurUI = new List<EnumUIType>();
    }

    private static UIManager instance;

    /// <summary>
    /// Created lazily on first access, with no locking.
    /// </summary>
    public static UIManager Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new UIManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Drops the singleton so the next Instance access builds empty state; UIs still open are not
    /// closed or destroyed here.
    /// </summary>
    public static void Release()
    {
        instance = null;
    }

    #region 打开界面

    /// <summary>
    /// 打开互斥界面，可选关闭其他互斥界面
    /// </summary>
    /// <param name="uiType"></param>
    public void OpenMutexUI(bool isCloseOthers, EnumUIType uiType, params object[] uiObjParams)
    {
        OpenMutexUI(isCloseOthers, false, uiType, uiObjParams);
    }

    /// <summary>
    /// Blur is set up only when no blurred UI is open yet; if Blur.CheckResources fails, the UI is
    /// opened unblurred instead.
    /// </summary>
    public void OpenMutexUI(bool isCloseOthers, bool isBlur, EnumUIType uiType, params object[] uiObjParams)
    {
        GameDebug.Log("打开了互斥界面 == " + uiType);
        if (isCloseOthers)
        {
            CloseAllMutexUI();
        }
        if (isBlur && !this.IsInBlurMode)
        {
             Blur blur = Game.Instance.mainUICamera.GetComponent<Blur>();
             if (blur.CheckResources())
             {
                 blur.enabled = true;
                 Game.Instance.uiCameraUpBlur.gameObject.SetActive(true);
                 ToBlurMode();
             }
             else
             {
                 isBlur = false;
             }
        }
        this.OpenMutexUI(uiType, isBlur, uiObjParams);
    }

    private void OpenMutexUI(EnumUIType uiType, bool isBlur, object[] uiObjParams)
    {
        // An already listed type is not reopened while its UI is open, but the notification is
        // still sent, with the live list rather than a copy. A listed type whose UI was closed
        // through CloseUI or failed to load is opened again.
        if (!listMutexUI.Contains(uiType) || !dicAllOpenUI.ContainsKey(uiType))
        {
            OpenUI(false, isBlur, uiType, uiObjParams);
            if (!listMutexUI.Contains(uiType))
            {
                listMutexUI.Add(uiType);
            }
        }
        Singleton<MessageController>.Instance.SendNotification("ui_open_mutex", this, listMutexUI); 
    }

    /// <summary>
    /// 打开UI，非互斥界面
    /// </summary>
    /// <param name="isCloseAll">打开界面时是否关闭所有UI，包括互斥界面</param>
    /// <param name="isBlur">被打开界面是否模糊显示</param>
    /// <param name="uiType"></param>
    public void OpenUI(bool isCloseAll, bool isBlur, EnumUIType uiType, params object[] uiObjParams)
    {
        // Only types already in dicAllOpenUI are skipped; requests still waiting on the stack are
        // not checked.
        if (dicAllOpenUI.ContainsKey(uiType))
        {
            return;
        }

        // Closing everything also clears the mutex and blur lists and leaves blur mode before this
        // request is queued.
        if (isCloseAll)
        {
            CloseAllUI();
        }

        string path = GetPrefabPathFromType(uiType);
        stackOpenUI.Push(new UIInfoData(uiType, path, isBlur, uiObjParams));

        Game.Instance.StartCoroutine(AyncCallbackOpenUI());
    }

    #endregion

    #region 关闭界面
    /// <summary>
    /// 关闭指定的互斥界面，并会删除字典中键值对
    /// </summary>
    /// <param name="uiType"></param>
    public void CloseMutexUI(params EnumUIType[] uiTypes)
    {
        // Needs at least one type, since uiTypes[0] is read before any check.
        GameDebug.Log("关闭了互斥界面 == " + uiTypes[0]);

        if (listMutexUI.Count == 0)
        {
            return;
        }

        // Types not in the mutex list are ignored, even if they were opened through OpenUI.
        for (int i = 0; i < uiTypes.Length; i++)
        {
            EnumUIType uiType = uiTypes[i];
            if (listMutexUI.Contains(uiType))
            {
                CloseUI(uiType);
                listMutexUI.Remove(uiType);
            }
        }
        // The group notification fires only when this call empties the list; an already empty list
        // returned earlier without it.
        if (listMutexUI.Count <= 0)
        {
            Singleton<MessageController>.Instance.SendNotification("ui_close_mutex_all", this, null);
        }
    }

    /// <summary>
    /// 关闭除参数的所有互斥界面，并会删除字典中键值对
    /// </summary>
    /// <param name="uiTypes"></param>
    public void CloseOtherAllMutexUI(params EnumUIType[] uiTypes)
    {
        if (listMutexUI.Count == 0)
        {
            return;
        }
        // Works on a copy because each CloseMutexUI call removes from listMutexUI; the call that
        // removes the last one sends ui_close_mutex_all.
        List<EnumUIType> tmpListMutexUI = new List<EnumUIType>(listMutexUI);
        for (int j = 0; j < uiTypes.Length; j++)
        {
            if (tmpListMutexUI.Contains(uiTypes[j]))
            {
                tmpListMutexUI.Remove(uiTypes[j]);
            }
        }
        for (int i = 0; i < tmpListMutexUI.Count; i++)
        {
            CloseMutexUI(tmpListMutexUI[i]);
        }
    }
    //关闭所有的互斥
    public void CloseAllMutexUI()
    {
        if (listMutexUI.Count == 0)
        {
            return;
        }

        // CloseUI never changes listMutexUI, so indexing the live list stays stable until the
        // Clear below.
        for (int i = 0; i < listMutexUI.Count; i++)
        {
            CloseUI(listMutexUI[i]);
        }
        listMutexUI.Clear();
        Singleton<MessageController>.Instance.SendNotification("ui_close_mutex_all", this, null);
    }

    /// <summary>
    /// 关闭指定UI，并会删除字典中键值对
    /// </summary>
    /// <param name="uiType"></param>
    public void CloseUI(EnumUIType uiType)
    {
        GameObject uiObject = null;
        // Untracked types return at once with no notifications.
        if (!dicAllOpenUI.TryGetValue(uiType, out uiObject))
        {
            return;
        }

        // A destroyed object is only unregistered; this path returns before the close-all and blur
        // checks.
        if (uiObject == null)
        {
            dicAllOpenUI.Remove(uiType);
            listAllOpenUpBlurUI.Remove(uiType);
            return;
        }

        // A BaseUI is unregistered later by CloseHandler when it reports Closing, so the count
        // checks below may still include it; any other object is destroyed and unregistered now.
        BaseUI ui = uiObject.GetComponent<BaseUI>();
        if (ui != null)
        {
            ui.StateChanged += new StateChangedHandler(CloseHandler);
            ui.Release();
        }
        else
        {
            UnityEngine.Object.Destroy(uiObject);
            dicAllOpenUI.Remove(uiType);
            listAllOpenUpBlurUI.Remove(uiType);
        }

        if (dicAllOpenUI.Count <= 0)
        {
            Singleton<MessageController>.Instance.SendNotification("ui_close_all", this, null);

        }
        // LeaveBlurMode runs whenever no blurred UI remains tracked, even if blur mode was never
        // entered.
        if (listAllOpenUpBlurUI.Count <= 0)
        {
            this.LeaveBlurMode();
        }
    }

    /// <summary>
    /// 关闭所有UI
    /// </summary>
    public void CloseAllUI()
    {
        BaseUI ui = null;
        // Iterates a copy so the dictionary can change through CloseHandler while Release runs.
        List<GameObject> values = new List<GameObject>(dicAllOpenUI.Values);
        for (int i = 0; i < values.Count; i++)
        {
            GameObject uiObject = values[i];
            if (uiObject == null)
            {
                continue;
            }

            ui = uiObject.GetComponent<BaseUI>();
            if (ui != null)
            {
                ui.StateChanged += new StateChangedHandler(CloseHandler);
                ui.Release();
            }
            else
            {
                UnityEngine.Object.Destroy(uiObject);
            }
        }
        // After these clears, a later CloseHandler call for these UIs finds nothing left to
        // remove.
        dicAllOpenUI.Clear();
        listAllOpenUpBlurUI.Clear();
        listMutexUI.Clear();
        Singleton<MessageController>.Instance.SendNotification("ui_close_all", this, null);
        // The blur list was just cleared, so LeaveBlurMode always runs here.
        if (listAllOpenUpBlurUI.Count <= 0)
        {
            this.LeaveBlurMode();
        }
    }

    /// <summary>
    /// Reacts only to the Closing state, removing the sender's type from both tracking collections
    /// and unsubscribing; a new delegate on the same method and target equals the one added, so the
    /// removal matches.
    /// </summary>
    void CloseHandler(object sender, EnumObjectState newState, EnumObjectState oldState)
    {
        if (newState == EnumObjectState.Closing)
        {
            var ui = sender as BaseUI;
            dicAllOpenUI.Remove(ui.GetUIType());

            listAllOpenUpBlurUI.Remove(ui.GetUIType());
            ui.StateChanged -= new StateChangedHandler(CloseHandler);
        }
    }
    #endregion

    #region 操作界面

    #region 取得指定UI对象
    /// <summary>
    /// 取得指定UI对象
    /// </summary>
    /// <param name="uiType"></param>
    /// <returns></returns>
    public GameObject GetUIObject(EnumUIType uiType)
    {
        // Returns the stored reference, which may be a destroyed object; types not yet loaded
        // return null.
        GameObject uiObject = null;
        if (dicAllOpenUI.TryGetValue(uiType, out uiObject))
        {
            return uiObject;
        }
        return null;
    }

    /// <summary>
    /// 获取指定UI上面的组件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="uiType"></param>
    /// <returns></returns>
    public T GetUI<T>(EnumUIType uiType) where T : BaseUI
    {
        // The != check uses Unity's overloaded comparison, so a destroyed object also yields null.
        GameObject uiObject = GetUIObject(uiType);
        if (uiObject != null)
        {
            return uiObject.GetComponent<T>();
        }
        return null;
    }
    #endregion

    /// <summary>
    /// Drains every pending request in one pass, then yields once. Each loaded prefab is
    /// instantiated under the main UI camera, given its parameters, moved to the UIBlur layer and
    /// blur list when requested, and registered. A request whose prefab fails to load is dropped
    /// without being registered, so its type can be requested again.
    /// </summary>
    private IEnumerator<int> AyncCallbackOpenUI()
    {
        UIInfoData data = null;
        UnityEngine.Object prefab = null;
        GameObject uiObject = null;
        if (stackOpenUI != null && stackOpenUI.Count > 0)
        {
            do
            {
                data = stackOpenUI.Pop();
                prefab = ResourcesManager.Instance.ResourcesLoad(data.Path);
                if (prefab != null)
                {
                    uiObject = NGUITools.AddChild(Game.Instance.mainUICamera.gameObject, prefab as GameObject);
                    BaseUI ui = uiObject.GetComponent<BaseUI>();
                    if (ui != null)
                    {
                        ui.SetUIWhenOpening(data.UIObjParams);
                    }
                    if (data.IsBlur)
                    {
                        Utilities.SetLayer(uiObject, LayerMask.NameToLayer("UIBlur"));
                        listAllOpenUpBlurUI.Add(data.UIType);
                    }
                    // Registration comes after SetUIWhenOpening, so during that call GetUIObject
                    // does not yet return this object.
                    dicAllOpenUI.Add(data.UIType, uiObject);
                }
            }
            while (stackOpenUI.Count > 0);
        }
        yield return 0;
    }

    /// <summary>
    /// 从UI类型取得UIPath(从属性取)
    /// </summary>
    /// <param name="uiType"></param>
    /// <returns></returns>
    public string GetPrefabPathFromType(object uiType)
    {

        // A null uiType throws here; a value that is not an EnumUIType, or a member without a
        // Description attribute, yields an empty string.
        Type type = uiType.GetType();
        string returnValue = string.Empty;

        //系统UI
        if (uiType is EnumUIType)
        {
            //取UI资源名
            MemberInfo[] members = type.GetMember(uiType.ToString());
            if (members != null && members.Length > 0)
            {
                // Only the first Description attribute is read, and only the first element
                // Utilities.SplitString returns for ':' names the prefab under Prefabs/UI/.
                object[] objArray = members[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (objArray != null && objArray.Length > 0)
                {
                    //切割获取UI资源名.
                    string descriptionString = ((DescriptionAttribute)objArray[0]).Description;
                    List<string> cutStrings = Utilities.SplitString(descriptionString, ':');                    

                    returnValue = "Prefabs/UI/" + cutStrings[0];
                }
            }
        }
        return returnValue;
    }
    
    #endregion

    
    #region 其他界面调用拓展方法
 
    /// <summary>
    /// 打开到最顶层
    /// </summary>
    public void Set2Top(GameObject go)
    {
        // Panels of go itself are excluded when finding the highest depth, so go can already be
        // open and still be raised above the others.
        UIPanel[] listPanels = go.GetComponentsInChildren<UIPanel>(true);
        //用于排除当前顶层界面
        List<UIPanel> uipaneList = new List<UIPanel>(listPanels);

        List<UIPanel> listAllPanel = new List<UIPanel>();
        foreach (KeyValuePair<EnumUIType, GameObject> dic in dicAllOpenUI)
        {
            if (dic.Value != null)
            {
                UIPanel[] tempPanels = dic.Value.GetComponentsInChildren<UIPanel>(true);
                if (tempPanels.Length > 0)
                {
                    listAllPanel.AddRange(tempPanels);
                }
            }
        }
        //刷新UI Panel深度
        int max = 0;
        for (int j = 0; j < listAllPanel.Count; j++)
        {
            if (!uipaneList.Contains(listAllPanel[j]) && listAllPanel[j].depth > max)
            {
                max = listAllPanel[j].depth;
            }
        }
        // min starts at 0, so it only drops when go has a negative panel depth. Example: other
        // panels top out at 5 and go has depths -2 and 1; min is -2, the shift is 5+2+1 = 8,
        // giving 6 and 9. With depths 2 and 3, min stays 0 and the shift of 6 gives 8 and 9.
        int min = 0;
        for (int j = 0; j < listPanels.Length; j++)
        {
            if (min > listPanels[j].depth)
            {
                min = listPanels[j].depth;
            }
        }
        for (int j = 0; j < listPanels.Length; j++)
        {
            listPanels[j].depth += max - min + 1;
        }

    }

    /// <summary>
    /// 设置界面深度，打开到最顶层
    /// </summary>
    /// <param name="go"></param>
    public void SetDepthToTop(GameObject go, int gap = 200)
    {
        if (listDepthUI != null)
        {
            // Prunes destroyed entries and pulls large z gaps closer before the scan.
            SortDepthList();

            float maxZ = 0f;
            float z = 0f;
            // If go is already listed it stays where it is; otherwise it is placed gap beyond the
            // deepest absolute z. Example: listed z values -200 and -400 with gap 200 put go at z
            // -600.
            for (int i = 0; i < listDepthUI.Count; i++)
            {
                z = Mathf.Abs(listDepthUI[i].transform.localPosition.z);
                if (listDepthUI[i].gameObject == go)
                {
                    return;
                }

                if (maxZ < z)
                {
                    maxZ = z;
                }
            }
            Vector3 localPos = go.transform.localPosition;
            go.transform.localPosition = new Vector3(localPos.x, localPos.y, -(maxZ + gap));
            listDepthUI.Add(go);
        }
    }

    /// <summary>
    /// 设置panle深度
    /// </summary>
    /// <param name="panelObj"></param>
    /// <param name="depth"></param>
    public void SetPanleDepth(GameObject panelObj, int depth)
    {
        if(panelObj != null)
        {
            UIPanel panel = panelObj.GetComponent<UIPanel>();
            if(panel)
            {
                panel.depth = depth;
            }
        }
    }

    private void SortDepthList()
    {
        // Removes destroyed entries in place, advancing the index only when nothing was removed.
        for (int i = 0; i < listDepthUI.Count;)
        {
            if (listDepthUI[i] == null)
            {
                listDepthUI.RemoveAt(i);
            }
            else
            {
                i++;
            }

            if (i >= listDepthUI.Count)
            {
                break;
            }
        }


        // In list order, an entry whose absolute z exceeds maxZ by more than 300 is moved to
        // -(maxZ + 300), and maxZ advances only on such moves. Example: z values -200 then -900
        // leave -200 unchanged with maxZ still 0, and move -900 to -300.
        float maxZ = 0;
        Vector3 localPos = Vector3.zero;
        for (int i = 0; i < listDepthUI.Count; i++)
        {
            localPos = listDepthUI[i].transform.localPosition;
            if (Mathf.Abs(localPos.z) - maxZ > 300)
            {
                localPos.z = -(maxZ + 300);//按层距为300来算，层距太距控制层时，遇大将界面会出太大偏差
                listDepthUI[i].transform.localPosition = localPos;
                maxZ = Mathf.Abs(localPos.z);
            }
        }
    }



    /// <summary>
    /// 获取图标资源
    /// </summary>
    /// <param name="icon"></param>
    /// <returns></returns>
    public Texture GetIcon(string icon)
    {
        // A loaded asset that is not a Texture makes the cast throw; a null result comes back as
        // null.
        return (Texture)ResourcesManager.Instance.ResourcesLoad("UI/Texture/" + icon);
    }
    #endregion
    #region 界面Blur特效

    private void ToBlurMode()
    {
        UIPanelManager.Instance.ToBlurMode();
    }

    /// <summary>
    /// Runs unconditionally: turns off Blur on the main UI camera, hides the upper blur camera and
    /// notifies UIPanelManager.
    /// </summary>
    private void LeaveBlurMode()
    {
        Blur blur = Game.Instance.mainUICamera.GetComponent<Blur>();
        blur.enabled = false;

        Game.Instance.uiCameraUpBlur.gameObject.SetActive(false);
        UIPanelManager.Instance.LeaveBlurMode();
    }
    #endregion
}
