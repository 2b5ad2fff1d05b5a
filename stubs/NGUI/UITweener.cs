// Replacement of the NGUI kit's members that the game calls: UITweener, TweenPosition, TweenScale, TweenRotation, TweenAlpha, UIPlayTween.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs from 'from' to 'to' over duration seconds (after delay) while enabled, in Update, like NGUI: an enabled
/// tween plays; at the end it disables itself and calls onFinished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay = 0f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted = false;
	float mStartTime = 0f;
	float mFactor = 0f;
	int mDirection = 1;

	float amountPerDelta
	{
		get { return (duration > 0f ? 1f / duration : 1000f) * mDirection; }
	}

	protected virtual void Update()
	{
		float time = Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;

		mFactor += amountPerDelta * Time.deltaTime;
		if (duration == 0f || (mFactor >= 1f && mDirection > 0) || (mFactor <= 0f && mDirection < 0))
		{
			mFactor = Mathf.Clamp(mFactor, 0f, 1f);
			OnUpdate(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else OnUpdate(mFactor, false);
	}

	public void SetOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Set(onFinished, del);
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction; it plays again from there.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0 ? 1f : 0f;
		OnUpdate(mFactor, false);
	}

	public void Toggle()
	{
		mDirection = mFactor > 0f ? -mDirection : 1;
		enabled = true;
	}

	/// <summary>The tween of type T on go (added when missing), restarted forward over duration.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDirection = 1;
		comp.enabled = true;
		return comp;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>From and to start at the object's current value.</summary>
	protected virtual void Reset()
	{
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}

	protected override void Reset()
	{
		from = to = transform.localPosition;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		if (duration <= 0f)
		{
			comp.OnUpdate(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}

	protected override void Reset()
	{
		from = to = transform.localScale;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
	}

	protected override void Reset()
	{
		from = to = transform.localRotation.eulerAngles;
	}
}

/// <summary>Tweens the alpha of the UIWidget on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = Mathf.Lerp(from, to, factor);
	}

	protected override void Reset()
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) from = to = w.alpha;
	}
}

/// <summary>Plays the tweens of its own object (and children when includeChildren); a click plays them forward.
/// When all the tweens it played have finished, it calls onFinished.</summary>
public class UIPlayTween : MonoBehaviour
{
	public bool includeChildren = false;
	public bool resetOnPlay = false;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	int mActive = 0;

	void OnClick()
	{
		if (enabled) Play(true);
	}

	public void Play(bool forward)
	{
		UITweener[] tweens = includeChildren ? GetComponentsInChildren<UITweener>() : GetComponents<UITweener>();
		mActive = tweens.Length;
		foreach (UITweener tw in tweens)
		{
			tw.Play(forward);
			if (resetOnPlay) tw.ResetToBeginning();
			EventDelegate.Add(tw.onFinished, OnFinished);
		}
	}

	void OnFinished()
	{
		if (--mActive == 0) EventDelegate.Execute(onFinished);
	}
}
