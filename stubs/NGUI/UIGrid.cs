// Replacement of the NGUI kit's members that the game calls: UIGrid, UITable (layout of active children).
using System.Collections.Generic;
using UnityEngine;

/// <summary>Lays out its active children in cells, in child order, starting at the local origin and going right and down.</summary>
public class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>Cells per row (Horizontal) or column (Vertical); 0 puts them all on one line.</summary>
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool keepWithinPanel = false;
	public OnReposition onReposition;

	protected bool mReposition = false;
	protected UIPanel mPanel;
	protected bool mInitDone = false;

	/// <summary>Setting it repositions on the next Update.</summary>
	public bool repositionNow
	{
		get { return mReposition; }
		set { mReposition = value; }
	}

	protected virtual void Init()
	{
		mInitDone = true;
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
	}

	protected virtual void Start()
	{
		if (!mInitDone) Init();
		Reposition();
	}

	protected virtual void Update()
	{
		if (mReposition)
		{
			mReposition = false;
			Reposition();
		}
	}

	public virtual void Reposition()
	{
		if (!mInitDone) Init();
		mReposition = false;

		List<Transform> list = new List<Transform>();
		foreach (Transform child in transform)
			if (child.gameObject.activeSelf) list.Add(child);
		ResetPosition(list);

		if (keepWithinPanel) ConstrainWithinPanel();
		if (onReposition != null) onReposition();
	}

	/// <summary>Places the list's transforms in cells by their index.</summary>
	protected virtual void ResetPosition(List<Transform> list)
	{
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int cell = maxPerLine > 0 ? i % maxPerLine : i;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * cell, -cellHeight * line, z)
				: new Vector3(cellWidth * line, -cellHeight * cell, z);
		}
	}

	/// <summary>Nothing to drag here, so the grid stays where it is laid out.</summary>
	public void ConstrainWithinPanel()
	{
	}
}

/// <summary>Stacks its active children downward, one under the other, by the height of their widgets.</summary>
public class UITable : UIWidgetContainer
{
	public void Reposition()
	{
		float y = 0f;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(child);
			Vector3 pos = child.localPosition;
			child.localPosition = new Vector3(pos.x, y - b.max.y, pos.z);
			y -= b.size.y;
		}
	}
}
