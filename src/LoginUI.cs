/*
 * Turns the Enter click into a frame-driven progress bar and then loads the main scene. Update
 * adds 5 per frame and calls resource collection at 50. At 100 it starts an async scene load on
 * Game.Instance's coroutine runner, so the load is not tied to this object's lifetime. Once the
 * load is done, LoadCompleted subscribers are notified.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class LoginUI : BaseUI
{
    public UIButton button_Enter;
    public UISlider Slider_Progress;

    private int changeSceneId = (int)EnumSceneID.MainScene;
    private AsyncOperation oper;
    private event EventHandler<EventArgs> m_LoadCompleted;

    public event EventHandler<EventArgs> LoadCompleted
    {
        add
        {
            m_LoadCompleted += value;
        }
        remove
        {
            m_LoadCompleted -= value;
        }
    }

    void Update()
    {
        if (!isStart) return;


        // loadStep starts at 0, so twenty frames reach 100, and the exact check for 50 is hit once
        // because every step is a multiple of 5.
        loadStep += 5;

        if (loadStep == 50)
        {
            Game.Instance.ResourcesCollection();
        }
        else if (loadStep >= 100)
        {
            isStart = false;
            Game.Instance.StartCoroutine(AsyncLoadedNextScene());
        }

        SetLoadingStep(loadStep);
    }

    private bool isStart;
    IEnumerator AsyncLoadedNextScene()
    {
        oper = SceneManager.LoadSceneAsync(SceneLogicManager.Instance.GetSceneFileName(changeSceneId));
        yield return oper;

        if (oper.isDone && this.m_LoadCompleted != null)
        {
            // The boxed scene id is passed as the sender, with null event args.
            this.m_LoadCompleted.Invoke(changeSceneId, null);
        }
    }

    private int loadStep;
    public void SetLoadingStep(int step)
    {
        // Steps 0 to 100 map to slider values 0 to 1; for example, 35 gives 0.35.
        this.Slider_Progress.value = step * 0.01f;
    }



    public override EnumUIType GetUIType()
    {
        return EnumUIType.theLoginUI;
    }

    protected override void OnLoad()
    {
        Slider_Progress.gameObject.SetActive(false);
        UIExtraManager.SetButtonEventHandler(button_Enter.gameObject, EnumButtonEvent.OnClick, this.ButtonOnClick_EnterGame);
        base.OnLoad();
    }

    void ButtonOnClick_EnterGame(ButtonScript obj, object args, object param1, object param2)
    {
        // Starts the per-frame progress in Update; hiding the button keeps it from being pressed a
        // second time.
        isStart = true;

        button_Enter.gameObject.SetActive(false);
        Slider_Progress.gameObject.SetActive(true);
    }
}
