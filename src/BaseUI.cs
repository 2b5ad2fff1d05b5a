/*
 * Base for UI panels. Awake enters Loading and calls OnLoad. The manager then calls
 * SetUIWhenOpening, which runs SetUI at once and defers OnLoadData and the switch to Ready to a
 * later frame. OnUpdate runs only while Ready, and Release moves to Closing before OnRelease and
 * destroying the object. Every state change goes through the State setter, so StateChanged
 * listeners receive both the old and the new value.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 界面基类
/// 生命周期：Awake→OnLoad（Loading）；SetUIWhenOpening→SetUI，下一帧OnLoadData后Ready；
/// Ready时每帧OnUpdate；Release：Closing→OnRelease→销毁
/// </summary>
public abstract class BaseUI : MonoBehaviour
{
    private EnumObjectState state = EnumObjectState.None;

    /// <summary>
    /// 状态改变事件，只在状态真正改变时触发
    /// </summary>
    public event StateChangedHandler StateChanged;

    public EnumObjectState State
    {
        get { return state; }
        protected set
        {
            // Setting the current state again raises nothing; for example, Loading to Loading
            // fires no event.
            if (state == value)
                return;
            EnumObjectState oldState = state;
            state = value;
            if (StateChanged != null)
                StateChanged(this, state, oldState);
        }
    }

    public abstract EnumUIType GetUIType();

    private void Awake()
    {
        State = EnumObjectState.Loading;
        OnLoad();
    }

    private void Update()
    {
        if (State == EnumObjectState.Ready)
            OnUpdate(Time.deltaTime);
    }

    /// <summary>
    /// 打开界面时由管理器调用（在Awake之后）
    /// 数据加载与Ready放在这里而不是SetUI中，因为子类可能不调用base.SetUI
    /// </summary>
    public void SetUIWhenOpening(params object[] uiParams)
    {
        SetUI(uiParams);
        StartCoroutine(AsyncOnLoadData());
    }

    private IEnumerator AsyncOnLoadData()
    {
        // Yields one frame, so OnLoadData runs at the earliest on the frame after SetUI.
        yield return null;
        // 已经开始关闭的界面不再加载数据
        if (State != EnumObjectState.Loading)
            yield break;
        OnLoadData();
        State = EnumObjectState.Ready;
    }

    /// <summary>
    /// 关闭界面：先置Closing（管理器在此移除记录），再OnRelease，最后销毁
    /// </summary>
    public void Release()
    {
        State = EnumObjectState.Closing;
        OnRelease();
        // Unity destroys the object at the end of the frame, so it still exists for the rest of
        // the caller's frame.
        Destroy(gameObject);
    }

    protected virtual void OnLoad()
    {
    }

    protected virtual void SetUI(params object[] uiParams)
    {
    }

    protected virtual void OnLoadData()
    {
    }

    protected virtual void OnUpdate(float deltaTime)
    {
    }

    protected virtual void OnRelease()
    {
    }
}
