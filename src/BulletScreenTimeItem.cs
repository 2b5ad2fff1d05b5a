/*
 * Display-time option entry: for ShowTime prototypes the label is itemParam followed by "s", so 5
 * reads 5s.
 */
using UnityEngine;

public class BulletScreenTimeItem : BulletScreenItem {
	public UILabel LabTime;
	public override void SetItemData(BarragePrototype data){
		base.SetItemData(data);
		if (data.itemType == (int)BulletScreenModule.EnumType.ShowTime) {
			LabTime.text = data.itemParam + "s";
		}
	}
}
