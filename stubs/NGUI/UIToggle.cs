// Replacement of the NGUI kit's members that the game calls: UIToggle (with radio groups).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	static List<UIToggle> mList = new List<UIToggle>();

	/// <summary>Toggles sharing a non-zero group act as radio buttons.</summary>
	public int group = 0;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] bool mIsActive = false;

	/// <summary>In a group, only switching on is taken; Set(false) still switches off.</summary>
	public bool value
	{
		get { return mIsActive; }
		set
		{
			if (group == 0 || value) Set(value);
		}
	}

	public void Set(bool state)
	{
		if (!mList.Contains(this)) mList.Add(this);
		if (mIsActive == state) return;
		if (state && group != 0)
		{
			foreach (UIToggle other in mList.ToArray())
			{
				if (other != this && other != null && other.group == group && other.gameObject.activeInHierarchy)
					other.Set(false);
			}
		}
		mIsActive = state;
		EventDelegate.Execute(onChange);
	}

	protected virtual void OnEnable()
	{
		if (!mList.Contains(this)) mList.Add(this);
	}

	protected virtual void OnDisable()
	{
		mList.Remove(this);
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}
}
