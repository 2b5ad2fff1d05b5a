// Replacement of the NGUI kit's members that the game calls: UIInput (text value shown on its label).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;

	[SerializeField] string mValue = "";
	bool mSelected = false;

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}

	public bool isSelected
	{
		get { return mSelected; }
		set { mSelected = value; }
	}
}
