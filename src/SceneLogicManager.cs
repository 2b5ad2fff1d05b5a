/*
 * Keeps a registry of scene ids mapped to SceneInfo (file name, optional helper script type,
 * parameter) and runs scene switches. ChangeScene can close all UI first, then either opens the
 * change-scene UI with the id, callback and data, or starts AsyncLoadScene directly as a
 * coroutine. AsyncLoadScene records the old and new ids, releases the old helper script, creates
 * the new one by reflection, loads the scene file asynchronously, and then raises the completion
 * flag and notification before calling the callback. An id must be registered before switching to
 * it, because lookups of unknown ids return null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SceneLogicManager
{
    /// <summary>
    /// Keyed by the integer value of EnumSceneID and filled only through RegisterScene.
    /// </summary>
    private Dictionary<int, SceneInfo> dicSceneList;

    private static SceneLogicManager instance;

    private EnumSceneID lastSceneID;

    private EnumSceneID currentSceneID = EnumSceneID.StartScene;
    private BaseScene currentScene;

    /// <summary>
    /// ChangeScene sets this to false, and only SceneLoadCompleteNotify sets it back to true, so it
    /// reads false while a switch is under way.
    /// </summary>
    public bool isSceneLoadComplete = true;

    private SceneLogicManager()
    {
        dicSceneList = new Dictionary<int, SceneInfo>();
    }

    public static SceneLogicManager Instance
    {
        get
        {
            // The constructor is private, so this lazy getter is the only way to obtain the
            // instance.
            if (instance == null)
            {
                instance = new SceneLogicManager();
            }
            return instance;
        }
    }

    public BaseScene CurrentScene
    {
        get
        {
            return currentScene;
        }
    }


    #region 释放
    /// <summary>
    /// Reads instance without a null check, so Instance must have been used before this is called.
    /// </summary>
    public static void Release()
    {
        instance.dicSceneList.Clear();
        instance.dicSceneList = null;
    }

    #endregion

    #region 基础场景注册及获取方法
    /// <summary>
    /// 注册公用场景
    /// </summary>
    public void RegisterBaseScene()
    {
        RegisterScene((int)EnumSceneID.StartScene, "StartGameScene", null, null);
        RegisterScene((int)EnumSceneID.LoginScene, "LoginScene", null, null);
        // Only the main scene gets a helper script, which AsyncLoadScene creates when that scene
        // loads.
        RegisterScene((int)EnumSceneID.MainScene, "MainScene", typeof(KillerScene), null);
    }

    /// <summary>
    /// 向场景管理器注册一个场景信息
    /// </summary>
    /// <param name="sceneId">场景编号</param>
    /// <param name="fileName">场景源文件名称</param>
    /// <param name="sceneType">场景辅助脚本类型</param> 
    public void RegisterScene(int sceneId, string fileName, System.Type sceneType, object parameter)
    {
        // The first registration wins, and a later one with the same id is ignored.
        if (!dicSceneList.ContainsKey(sceneId))
        {
            SceneInfo newSceneInfo = new SceneInfo(fileName, sceneType, parameter);
            dicSceneList.Add(sceneId, newSceneInfo);
        }
    }

    /// <summary>
    /// 通过场景编号获取场景信息
    /// </summary>
    /// <param name="sceneId"></param>
    /// <returns></returns>
    public SceneInfo GetSceneInfo(int sceneId)
    {
        if (dicSceneList.ContainsKey(sceneId))
        {
            return dicSceneList[sceneId];
        }
        return null;
    }


    /// <summary>
    /// 通过场景编号获取场景源文件名称
    /// </summary>
    /// <param name="sceneId">场景编号</param>
    /// <returns></returns>
    public string GetSceneFileName(int sceneId)
    {
        if (dicSceneList.ContainsKey(sceneId))
        {
            return dicSceneList[sceneId].FileName;
        }
        return null;
    }
    #endregion

    #region 场景改变
    // 场景跳转通知,由场景界面触发，通知界面逻辑层切换场景
    // 场景切换期间，进入场景界面显示“场景加载中提示界面”
    /// <summary>
    /// 场景跳转方法，通过场景编号
    /// </summary>
    /// <param name="sceneId">场景编号</param>
    /// <param name="isLoading">是否显示加载界面</param>
    /// <param name="isCloseUI">是否关闭所有界面</param>
    public void ChangeScene(int sceneId, bool isLoading = true, bool isCloseUI = false, System.Action<object> loadCompleteHandle = null, object data = null)
    {
        isSceneLoadComplete = false;

        if (isCloseUI)
        {
            UIManager.Instance.CloseAllUI();
            UIPanelManager.Instance.CloseAllTopUI();
        }

        if (isLoading)
        {
            // The load is handed to the change-scene UI instead of starting the coroutine here.
            UIManager.Instance.OpenMutexUI(false, EnumUIType.theChangeSceneUI, sceneId, loadCompleteHandle,data);
        }
        else
        {
            // Game.Instance runs the coroutine because this class cannot run one itself.
            Game.Instance.StartCoroutine(AsyncLoadScene(sceneId, loadCompleteHandle, data));
        }
    }

    /// <summary>
    /// 异步加载场景
    /// </summary>
    /// <param name="sceneId">场景编号</param>
    /// <returns></returns>
    public IEnumerator<AsyncOperation> AsyncLoadScene(int sceneId, System.Action<object> completeAction = null, object data = null)
    {
        // For example, moving from MainScene to LoginScene leaves lastSceneID as MainScene and
        // currentSceneID as LoginScene.
        lastSceneID = currentSceneID;
        currentSceneID = (EnumSceneID)sceneId;

        if (currentScene != null)
        {
            currentScene.Release();
            currentScene = null;
        }

        SceneInfo currentSceneInfo = GetSceneInfo((int)currentSceneID);
        // Scenes registered with a null type, such as the start and login scenes, leave
        // currentScene null.
        if (currentSceneInfo.SceneType != null)
        {
            //用反射实例化新场景脚本
            currentScene = System.Activator.CreateInstance(currentSceneInfo.SceneType) as BaseScene;
        }

        AsyncOperation async = SceneManager.LoadSceneAsync(currentSceneInfo.FileName);
        // Yielding the AsyncOperation suspends the coroutine until Unity finishes loading.
        yield return async;
        if (async.isDone)
        {
            // The flag and the notification come before the caller's callback.
            SceneLoadCompleteNotify();
            if (null != completeAction)
            {
                completeAction(data);
            }
        }
        
    }

    private void SceneLoadCompleteNotify()
    {
        isSceneLoadComplete = true;
        Singleton<MessageController>.Instance.SendNotification("gamescene_changecomplete", this, null);
    }

    #endregion
}
