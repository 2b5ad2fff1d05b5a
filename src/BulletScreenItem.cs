/*
 * Base option entry that puts its toggle into a group per itemType.
 */
using UnityEngine;

public class BulletScreenItem : MonoBehaviour {
	
	public UIToggle TogSelect;

	public virtual void SetItemData(BarragePrototype data) {
		BulletScreenModule.EnumType type = (BulletScreenModule.EnumType)data.itemType;
		// For example, itemType 2 gives group 392, so only entries of the same type exclude each
		// other.
		TogSelect.group = 390 + data.itemType;
		switch (type)
		{
			case BulletScreenModule.EnumType.ShowModel:
				
			break;
			case BulletScreenModule.EnumType.ShowTime:
				
			break;
			case BulletScreenModule.EnumType.TxtColor:
				
			break;
			case BulletScreenModule.EnumType.TxtSize:
				
			break;

		}
	}
}
