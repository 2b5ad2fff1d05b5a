/*
 * Loading screen that fills a slider in fixed steps and then starts an asynchronous scene load.
 * SetUI takes the scene id, completion callback and data. OnLoad raises the panel to the top and
 * starts the count.
 */
using UnityEngine;

public class ChangeSceneUI : BaseUI
{
    public UISlider Slider_Progress;

    private int changeSceneId = 0;
    private AsyncOperation oper;

    private int loadStep = 0;
    private bool isStart = false;

    System.Action<object> loadSceneCompleteAction;

    object data = null;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theChangeSceneUI;
    }

    protected override void SetUI(params object[] uiParams)
    {
        // Only a three-item call is read; with any other count, the earlier values remain.
        if (uiParams.Length == 3)
        {
            changeSceneId = (int)uiParams[0];
            loadSceneCompleteAction = uiParams[1] as System.Action<object>;
            data = uiParams[2];
        }

        base.SetUI(uiParams);
    }

    protected override void OnLoad()
    {
        isStart = true;

        UIManager.Instance.Set2Top(this.gameObject);

        base.OnLoad();
    }

    protected override void OnUpdate(float deltaTime)
    {
        if (!isStart)
        {
            return;
        }

        // The step grows by 5 per update regardless of deltaTime. The 10th update calls
        // ResourcesCollection once, and the 20th clears isStart so the load starts once.
        loadStep += 5;
        if (loadStep == 50)
        {
            Game.Instance.ResourcesCollection();
        }
        else if (loadStep >= 100)
        {
            isStart = false;
            var enumerator = SceneLogicManager.Instance.AsyncLoadScene(changeSceneId, loadSceneCompleteAction, data);
            oper = enumerator.Current;
            StartCoroutine(enumerator);
        }

        SetLoadingStep(loadStep);

        base.OnUpdate(deltaTime);
    }

    public void SetLoadingStep(int step)
    {
        // Steps 0 to 100 map to slider values 0 to 1.
        Slider_Progress.value = step * 0.01f;
    }
}
