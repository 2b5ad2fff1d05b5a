/*
 * Size option entry: for TxtSize prototypes it shows the localized size text for subType.
 */
using UnityEngine;

public class BulletScreenSizeItem : BulletScreenItem {
	public UILabel LabTime;
	public override void SetItemData(BarragePrototype data){
		base.SetItemData(data);
		if (data.itemType == (int)BulletScreenModule.EnumType.TxtSize) {
			LabTime.text = GameLanguageHelp.GetLangBullectScreenSize(data.subType);
		}
	}
}
