/*
 * Mode option entry: after the base sets the toggle group, it shows the localized mode name and
 * icon for subType, only for ShowModel prototypes.
 */
using UnityEngine;

public class BulletScreenModelItem : BulletScreenItem {
	
	public UILabel LabText;
	public UISprite SprIcon;
	public override void SetItemData(BarragePrototype data){
		base.SetItemData(data);
		if (data.itemType == (int)BulletScreenModule.EnumType.ShowModel) {
			LabText.text = GameLanguageHelp.GetLangBullectScreenModel(data.subType);
			SprIcon.spriteName = GameIconNameTools.GetBulletScreenModel(data.subType);
		}
	}
}
