// Replacement of the NGUI kit's members that the game calls: UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel, UIWidgetContainer.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
}

public class UIWidget : UIRect
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;
	[SerializeField] int mDepth = 0;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	/// <summary>The pivot as a fraction of the size: x from the left, y from the bottom.</summary>
	internal Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	public int width
	{
		get { return mWidth; }
		// Any value is kept in this stub; NGUI raises a width below the widget's minimum to that
		// minimum, and does the same for height.
		set { mWidth = value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>
	/// Empty in this stub; NGUI snaps the widget to whole pixels.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
	}
}

public abstract class UIBasicSprite : UIWidget
{
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp(value, 0f, 1f); }
	}
}

public class UISprite : UIBasicSprite
{
	[SerializeField] string mSpriteName;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}

public class UILabel : UIWidget
{
	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight,
	}

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value; }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set { mOverflow = value; }
	}
}

public class UIWidgetContainer : MonoBehaviour
{
}
