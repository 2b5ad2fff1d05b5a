/*
 * Switches between a login view and a main view, each a SceneGroup, by enabling one group's camera
 * and optional effect and disabling the other's. On Awake it swaps the sceneRoot reference for a
 * fresh instantiated copy and static-batches that copy. On Start it reads the WaterWave component
 * from the main group's camera, which ShowWaterWave later enables. Release, OnUpdate and
 * ChangeComplate have empty bodies.
 */
using UnityEngine;

public class SceneRender : MonoBehaviour
{
    /// <summary>
    /// 场景根节点
    /// </summary>
    public GameObject sceneRoot;

    /// <summary>
    /// 其它物体
    /// </summary>
    public GameObject[] otherGameObject;

    //主场景组
    [SerializeField]
    public SceneGroup mainSceneGroup;

    /// <summary>
    /// 玩家坐标组点
    /// </summary>
    public GameObject playerPositionGroupPoint;


    ////登录场景组
    [SerializeField]
    public SceneGroup loginSceneGroup;

    /// <summary>
    /// 人物出生点
    /// </summary>
    public GameObject CharactorPoint;

    public WaterWave waterWave;

    public void Awake()
    {
        if(sceneRoot!=null)
        {
            // After this line sceneRoot points to the clone in the scene, not the object first
            // assigned, so later code sees the copy.
            sceneRoot = GameObject.Instantiate(sceneRoot);
            StaticBatchingUtility.Combine(sceneRoot.gameObject);
        }
    }

    void Start()
    {
        // Start runs after Awake, so this reference is only ready for ShowWaterWave once Start has
        // run.
        waterWave = mainSceneGroup.focusCamera.GetComponent<WaterWave>();
    }
    /// <summary>
    /// 释放所有资源
    /// </summary>
    public void Release()
    {

    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="ElapsedSeconds"></param>
    public void OnUpdate(float ElapsedSeconds)
    {

    }

    /// <summary>
    /// 切换完成
    /// </summary>
    public void ChangeComplate()
    {
    }


    public void ShowWaterWave()
    {
        waterWave.enabled = true;
    }

    /// <summary>
    /// 显示主场景
    /// </summary>
    public void ShowMainScene()
    {
        // sceneEffect is null-checked and optional, but focusCamera is used directly, so both
        // groups need a camera assigned.
        if (loginSceneGroup.sceneEffect != null)
        {
            loginSceneGroup.sceneEffect.gameObject.SetActive(false);
        }
        loginSceneGroup.focusCamera.gameObject.SetActive(false);

        if (mainSceneGroup.sceneEffect != null)
        {
            mainSceneGroup.sceneEffect.gameObject.SetActive(true);
        }
        mainSceneGroup.focusCamera.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示登录场景
    /// </summary>
    public void ShowLoginScene()
    {
        if (mainSceneGroup.sceneEffect != null)
        {
            mainSceneGroup.sceneEffect.gameObject.SetActive(false);
        }
        mainSceneGroup.focusCamera.gameObject.SetActive(false);

        if (loginSceneGroup.sceneEffect != null)
        {
            loginSceneGroup.sceneEffect.gameObject.SetActive(true);
        }
        loginSceneGroup.focusCamera.gameObject.SetActive(true);
    }
}
