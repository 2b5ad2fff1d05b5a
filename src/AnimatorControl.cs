/*
 * Pairs a thin wrapper over the Animator on the same object with a base state behaviour.
 * AnimatorBaseState sets the "ActionID" integer parameter to 0 whenever a state it is attached to
 * is entered, clearing any pending action request. AnimatorControl caches the Animator in Awake
 * and forwards parameter, play and behaviour calls to it. It keeps the last integer written
 * through SetInt in ActionID and raises AnimationOnceComplete with layer 0's state info when
 * animatorCallBack is called.
 */
using UnityEngine;
using System;

/// <summary>
/// 动画状态机基础状态
/// </summary>
public class AnimatorBaseState : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Entering the state clears the action request at once, so a value set through SetInt
        // lasts only until the next entry into such a state.
        animator.SetInteger("ActionID", 0);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}

public class AnimatorControl : MonoBehaviour
{
    /// <summary>
    /// animator组件
    /// </summary>
    private Animator spriteAnimator;

    /// <summary>
    /// 动画播放完毕回调
    /// </summary>
    public event EventHandler<AnimationEventArgs> AnimationOnceComplete;
    public event EventHandler<AnimationEventArgs> AnimatorEvent;
    /// <summary>
    /// Holds the last value passed to SetInt or SetActionID. It is never read back from the
    /// Animator, so the base state's reset to 0 does not show here.
    /// </summary>
    public int ActionID
    {
        get;
        private set;
    }
    private void Awake()
    {
        spriteAnimator = gameObject.GetComponent<Animator>();
    }

    /// <summary>
    /// 设置animator参数
    /// </summary>
    /// <param name="triggerName"></param>
    public void SetTrigger(string triggerName)
    {
        spriteAnimator.SetTrigger(triggerName);
    }

    /// <summary>
    /// 重置animator参数
    /// </summary>
    /// <param name="triggerName"></param>
    public void ResetTrigger(string triggerName)
    {
        spriteAnimator.ResetTrigger(triggerName);
    }
    /// <summary>
    /// 设置动画bool参数
    /// </summary>
    /// <param name="triggerName"></param>
    /// <param name="flag"></param>
    public void SetBool(string triggerName, bool flag)
    {
        spriteAnimator.SetBool(triggerName, flag);
    }
    /// <summary>
    /// 设置动画float参数
    /// </summary>
    /// <param name="triggerName"></param>
    /// <param name="param"></param>
    public void SetFloat(string triggerName, float param)
    {
        spriteAnimator.SetFloat(triggerName, param);
    }
    /// <summary>
    /// 设置int参数
    /// </summary>
    /// <param name="triggerName"></param>
    /// <param name="param"></param>
    public void SetInt(string triggerName, int param)
    {
        // The value is copied into ActionID for any parameter name, not only "ActionID".
        SetActionID(param);
        spriteAnimator.SetInteger(triggerName, param);
    }

    public void Play(string stateName)
    {
        spriteAnimator.Play(stateName);
    }

    public T GetBehaviour<T>() where T : AnimatorBaseState
    {
        // Returns the first behaviour of type T on the controller. When there is none, it logs the
        // type as an error and returns null.
        T obj = spriteAnimator.GetBehaviour<T>();
        if (obj != null)
        {
            return obj;
        }
        GameDebug.LogError("  Get Behaviour  Is  Null   " + typeof(T));
        return null;
    }

    public void SetActionID(int actionId)
    {
        ActionID = actionId;
    }

    public void animatorCallBack()
    {
        if (AnimationOnceComplete != null)
        {
            // The name is empty and the kind is Animator. Handlers tell which state finished from
            // content, which holds layer 0's current state info.
            AnimationEventArgs animationEventArgs = new AnimationEventArgs(string.Empty,EnumAnimateSystemType.EnumAnimator);
            animationEventArgs.content = spriteAnimator.GetCurrentAnimatorStateInfo(0);
            AnimationOnceComplete(this, animationEventArgs);
        }
    }
}
