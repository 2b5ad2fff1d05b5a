/*
 * Wraps the legacy Animation component on the same object so callers can play clips by name and
 * learn when a clip has run through once. Each play method checks that the named clip state
 * exists, starts it, resets the elapsed counter and records the name. Update adds frame time to
 * that counter and raises AnimationOnceComplete when it reaches the clip length divided by its
 * speed. The speed and time properties, Pause and the parameterless Play all act on the most
 * recently played clip name. Pause stops Update from counting and sets the speed to zero, and Play
 * puts back the saved speed and time.
 */
using UnityEngine;
using System;
/// <summary>
/// 动画控制
/// </summary>
public class AnimationControl : MonoBehaviour
{
    /// <summary>
    /// legacy动画组件
    /// </summary>
    private Animation spriteAnimation;
    /// <summary>
    /// 当前调用的动画名字
    /// </summary>
    private string showName;
    /// <summary>
    /// 是否暂停
    /// </summary>
    private bool isPause;
    /// <summary>
    /// 动画播放完毕回调
    /// </summary>
    public event EventHandler<AnimationEventArgs> AnimationOnceComplete;

    /// <summary>
    /// 当前动画名
    /// </summary>
    public string ShowName
    {
        get
        {
            return showName;
        }
    }

    /// <summary>
    /// 动画播放速度
    /// </summary>
    public float AnimationSpeed
    {
        get
        {
            // Returns 0 when the component has no state with the recorded name, so callers can't
            // tell a missing clip from a stopped one.
            if (spriteAnimation[ShowName] != null)
            {
                return spriteAnimation[ShowName].speed;
            }
            return 0;
        }
        set
        {
            if (spriteAnimation[ShowName] != null)
            {
                spriteAnimation[ShowName].speed = value;
            }
        }
    }
    /// <summary>
    /// 当前动画播放时间
    /// </summary>
    public float AnimationTime
    {
        get
        {
            if (spriteAnimation[ShowName] != null)
            {
                return spriteAnimation[ShowName].time;
            }
            return 0;
        }
        set
        {
            if (spriteAnimation[ShowName] != null)
            {
                spriteAnimation[ShowName].time = value;
            }
        }
    }
    /// <summary>
    /// 动画名字
    /// </summary>
    /// <param name="animationName"></param>
    /// <returns></returns>
    public bool CanPlay(string animationName)
    {
        // True only when the component holds a state with this exact name.
        if (spriteAnimation[animationName] == null)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 获取动画长度
    /// </summary>
    /// <param name="animationName"></param>
    /// <returns></returns>

    public float GetAnimationLength(string animationName)
    {
        if (spriteAnimation[animationName] != null)
        {
            // Length is in seconds at speed 1, regardless of the state's current speed.
            return spriteAnimation[animationName].length;
        }
        return 0;
    }

    private void Awake()
    {
        // When the object has no Animation component, the play methods return early and Update
        // skips counting.
        spriteAnimation = gameObject.GetComponent<Animation>();
    }
    private void Start()
    {
    }
    private void Update()
    {
        // While paused the counter is frozen, so the completion event can't fire during a pause.
        if (isPause)
        {
            return;
        }
        if (spriteAnimation == null || spriteAnimation[showName] == null)
        {
            return;
        }
        currenTime += Time.deltaTime;
        // The completion threshold is clip time scaled by speed. For example, a 2 s clip at speed
        // 0.5 fires after 4 s of accumulated frame time. At speed 0 the float division gives
        // infinity, so the event never fires.
        if (spriteAnimation[showName].length / spriteAnimation[showName].speed <= currenTime)
        {
            if (AnimationOnceComplete != null)
            {
                AnimationOnceComplete(this, new AnimationEventArgs(showName,EnumAnimateSystemType.EnumAnimation));
            }
            // Resetting the count lets looping clips fire the event again after each full pass. A
            // play-once clip has stopped, so its count is held below any length until the next play.
            currenTime = spriteAnimation[showName].wrapMode == WrapMode.Once ? float.NegativeInfinity : 0;
        }
    }
    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="animationName">动画名字</param>
    public void PlayAnimation(string animationName)
    {
        if (spriteAnimation == null)
        {
            return;
        }
        if (spriteAnimation[animationName] == null)
        {
            GameDebug.LogError(gameObject.name + " " + animationName);
            return;
        }
        // Looping is forced over the clip's own wrap mode, so the event fires again after each
        // full pass.
        spriteAnimation[animationName].wrapMode = WrapMode.Loop;
        spriteAnimation.Play(animationName);
        // Completion is measured from this call, not from any earlier play.
        currenTime = 0;
        showName = animationName;
    }
    public void Play(string animationName)
    {
        if (spriteAnimation == null)
        {
            return;
        }
        if (spriteAnimation[animationName] == null)
        {
            GameDebug.LogError(gameObject.name + " " + animationName);
            return;
        }

        // Unlike PlayAnimation, this keeps whatever wrap mode the clip state already has.
        spriteAnimation.Play(animationName);
        currenTime = 0;
        showName = animationName;
    }

    /// <summary>
    /// 分离播放
    /// </summary>
    /// <param name="animationName">动画名字</param>
    /// <param name="fadeTime">分离时间</param>
    public void PlayAnimation(string animationName, float fadeTime)
    {
        if (spriteAnimation == null)
        {
            return;
        }
        if (spriteAnimation[animationName] == null)
        {
            GameDebug.LogError(gameObject.name + " " + animationName);
            return;
        }
        spriteAnimation[animationName].wrapMode = WrapMode.Loop;
        // The clip blends in over fadeTime seconds, but the counter starts at this call, not when
        // the fade ends.
        spriteAnimation.CrossFade(animationName, fadeTime);
        currenTime = 0;
        showName = animationName;
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="animationName">动画名字</param>
    public void PlayAnimation(string animationName, float fadeTime, float speed, WrapMode mode, bool isCross)
    {
        // Here speed is a target duration in seconds, not a multiplier, because the state speed is
        // set to length / speed. A value of 0 becomes 1 second. A value of -1 becomes the clip's
        // own length, which gives speed 1.
        if (Mathf.Approximately(speed, 0f))
        {
            speed = 1f;
        }
        // The null checks are repeated here because this runs before the guards below.
        if (Mathf.Approximately(speed, -1f) && spriteAnimation != null && spriteAnimation[animationName] != null)
        {
            speed = spriteAnimation[animationName].length;
        }
        if (spriteAnimation == null)
        {
            return;
        }
        if (spriteAnimation[animationName] == null)
        {
            GameDebug.LogError(gameObject.name + " " + animationName);
            return;
        }
        spriteAnimation[animationName].wrapMode = mode;
        // For example, a 3 s clip asked to last 1.5 s gets speed 2, and Update's threshold becomes
        // 3 / 2 = 1.5 s.
        spriteAnimation[animationName].speed = spriteAnimation[animationName].length / speed;
        if (isCross)
        {
            spriteAnimation.CrossFade(animationName, fadeTime);
        }
        else
        {
            spriteAnimation.Play(animationName);
        }
        currenTime = 0;
        showName = animationName;
    }
    /// <summary>
    /// 动画停止
    /// </summary>
    public void StopAnimation()
    {
        if (spriteAnimation == null || spriteAnimation[showName] == null)
        {
            return;
        }
        // Stop halts every clip on the component, not only the recorded one.
        spriteAnimation.Stop();
    }
    /// <summary>
    /// 动画数据暂存
    /// </summary>
    private float currenTime;
    /// <summary>
    /// 动画暂停前的速度
    /// </summary>
    private float animationSpeedBeforePause;
    /// <summary>
    /// 动画暂停前的时间
    /// </summary>
    private float animationTimeBeforePause;
    /// <summary>
    /// 动画暂停
    /// </summary>
    public void Pause()
    {
        // The guard keeps a second Pause from saving the already-zeroed speed as the pre-pause
        // speed.
        if (!isPause)
        {
            isPause = true;
            animationSpeedBeforePause = AnimationSpeed;
            AnimationSpeed = 0;
            animationTimeBeforePause = AnimationTime;
        }
    }
    /// <summary>
    /// 动画播放
    /// </summary>
    public void Play()
    {
        // Only a paused control resumes. Both the saved speed and the saved time are written back
        // to the recorded clip.
        if (isPause)
        {
            isPause = false;
            AnimationSpeed = animationSpeedBeforePause;
            AnimationTime = animationTimeBeforePause;
        }
    }
}
