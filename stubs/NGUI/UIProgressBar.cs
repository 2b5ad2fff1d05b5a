// Replacement of the NGUI kit's members that the game calls: UIProgressBar, UISlider.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] float mValue = 1f;

	/// <summary>0..1; a change calls onChange.</summary>
	public float value
	{
		get { return mValue; }
		set
		{
			float val = Mathf.Clamp(value, 0f, 1f);
			if (mValue == val) return;
			mValue = val;
			ForceUpdate();
			EventDelegate.Execute(onChange);
		}
	}

	/// <summary>Nothing is drawn here, so there is nothing to refresh.</summary>
	public virtual void ForceUpdate()
	{
	}
}

public class UISlider : UIProgressBar
{
}
