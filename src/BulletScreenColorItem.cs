using UnityEngine;

public class BulletScreenColorItem : BulletScreenItem {
	public UILabel LabColor;
	public override void SetItemData(BarragePrototype data){
		base.SetItemData(data);
		// The label is filled only for colour data.
		if (data.itemType == (int)BulletScreenModule.EnumType.TxtColor) {
			LabColor.text = GameLanguageHelp.GetLangBullectScreenColor(data.subType);
		}
	}
}
