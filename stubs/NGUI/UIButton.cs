// Replacement of the NGUI kit's members that the game calls: UIButtonColor, UIButton.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
}

public class UIButton : UIButtonColor
{
	[SerializeField] bool mIsEnabled = true;

	/// <summary>A disabled button takes no clicks (UICamera.Notify skips its object); its collider follows.</summary>
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col != null ? col.enabled : mIsEnabled;
		}
		set
		{
			mIsEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
		}
	}
}
