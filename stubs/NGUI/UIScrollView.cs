// Replacement of the NGUI kit's members that the game calls: UIScrollView, UIDragScrollView, UICenterOnChild, SpinWithMouse, UIFollowTarget, UITextList.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Moves its panel's content: the transform moves and the panel's clip offset follows back, so the clip stays put.</summary>
[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
	}

	public Movement movement = Movement.Horizontal;
	public bool disableDragIfFits = false;
	public bool restrictWithinPanel = true;

	UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null) mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			p.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
		}
	}

	/// <summary>Places the content within the clip: 0 puts its left/top edge at the clip's, 1 its right/bottom edge.</summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		if (b.size.x == 0f && b.size.y == 0f) return;
		Vector4 clip = p.finalClipRegion;
		float left = clip.x - clip.z * 0.5f, right = clip.x + clip.z * 0.5f;
		float bottom = clip.y - clip.w * 0.5f, top = clip.y + clip.w * 0.5f;
		float dx = 0f, dy = 0f;
		if (movement != Movement.Vertical) dx = Mathf.Lerp(left, right - b.size.x, x) - b.min.x;
		if (movement != Movement.Horizontal) dy = Mathf.Lerp(top, bottom + b.size.y, y) - b.max.y;
		if (dx != 0f || dy != 0f) MoveRelative(new Vector3(dx, dy, 0f));
	}

	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}
}

public class UIDragScrollView : MonoBehaviour
{
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;

	public void CenterOn(Transform target)
	{
		if (onCenter != null) onCenter(target.gameObject);
	}
}

/// <summary>No pointer here, so nothing spins.</summary>
public class SpinWithMouse : MonoBehaviour
{
}

public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;
}

public class UITextList : MonoBehaviour
{
	// The label the paragraphs are shown on, one a line.
	public UILabel textLabel;

	List<string> mParagraphs = new List<string>();

	public void Add(string text)
	{
		mParagraphs.Add(text);
		Rebuild();
	}

	public void Clear()
	{
		mParagraphs.Clear();
		Rebuild();
	}

	void Rebuild()
	{
		if (textLabel != null)
			textLabel.text = string.Join("\n", mParagraphs);
	}
}
