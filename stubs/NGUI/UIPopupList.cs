// Replacement of the NGUI kit's members that the game calls: UIPopupList (items and selection, no drop-down).
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : UIWidgetContainer
{
	public List<string> items = new List<string>();
	public List<object> itemData = new List<object>();

	public List<EventDelegate> onChange = new List<EventDelegate>();

	/// <summary>Kept as a setting; there is no drop-down here that would clear the selection on close.</summary>
	public bool keepValue = false;

	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set { Set(value, true); }
	}

	/// <summary>Data of the selected item, null when none.</summary>
	public object data
	{
		get
		{
			int index = items.IndexOf(mSelectedItem);
			return index >= 0 && index < itemData.Count ? itemData[index] : null;
		}
	}

	public void Set(string value, bool notify = true)
	{
		if (mSelectedItem == value) return;
		mSelectedItem = value;
		if (mSelectedItem != null && notify) EventDelegate.Execute(onChange);
	}

	public void Clear()
	{
		items.Clear();
		itemData.Clear();
	}

	public void AddItem(string text)
	{
		AddItem(text, null);
	}

	public void AddItem(string text, object data)
	{
		items.Add(text);
		itemData.Add(data);
	}
}
