/*
 * Settings panel for bullet-screen options. OnLoad wires the OK, show-toggle and outside-click
 * handlers and loads four item prefabs. OnLoadData fills one grid per option type from the
 * module's prototypes, checks the module's current choice, and shows the show flag and costs.
 * Clicking an option hands its prototype to the module, refreshes the costs and stores the item's
 * index under its type.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletScreenInputUI : BaseUI {
	public UIButton BtnOk;
	
	public UIGrid GridModel;
	public UIGrid GridTime;
	public UIGrid GridSize;
	public UIGrid GridColor;
	
	public UILabel LabCoin;
	public UILabel LabGold;
	public UIToggle TogShow;
	
	Dictionary<int, BarragePrototype> _mapSelect = new Dictionary<int, BarragePrototype>();
	/// <summary>
	/// Keyed by PrototypeId across all four grids; Dictionary.Add throws on a repeated id, so ids
	/// must be unique across option types.
	/// </summary>
	Dictionary<int, BulletScreenItem> _mapAllItems = new Dictionary<int, BulletScreenItem>();
	
	GameObject _prefabColor;
	GameObject _prefabTime;
	GameObject _prefabModel;
	GameObject _prefabSize;
	
	BulletScreenModule _module;
	
	int _coin;
	int _gold;
	bool _canClear;

	public override EnumUIType GetUIType (){
		return EnumUIType.theBulletScreenInput;
	}

	protected override void OnLoad (){
		base.OnLoad ();
		UIExtraManager.SetUIToMessageBlock(gameObject, ButtonOnClick_Close, true, true, 0.8f);
		UIExtraManager.SetButtonEventHandler(BtnOk.gameObject, EnumButtonEvent.OnClick, BtnOk_Click);
		UIExtraManager.SetButtonEventHandler(TogShow.gameObject, EnumButtonEvent.OnClick, TogShow_Click);
			
		_prefabColor = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/BulletScreenColorItem") as GameObject;
		_prefabTime = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/BulletScreenTimeItem") as GameObject;
		_prefabModel = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/BulletScreenModelItem") as GameObject;
		_prefabSize = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/BulletScreenSizeItem") as GameObject;
			
		_module = ModuleManager.Instance.GetModule<BulletScreenModule>();
	}
	
	
	protected override void OnLoadData (){
		base.OnLoadData ();
		InitialShowContent<BulletScreenColorItem>(GridColor,BulletScreenModule.EnumType.TxtColor,_prefabColor);
		InitialShowContent<BulletScreenSizeItem>(GridSize,BulletScreenModule.EnumType.TxtSize,_prefabSize);
		InitialShowContent<BulletScreenTimeItem>(GridTime,BulletScreenModule.EnumType.ShowTime,_prefabTime);
		InitialShowContent<BulletScreenModelItem>(GridModel,BulletScreenModule.EnumType.ShowModel,_prefabModel);
		
		TogShow.value = _module.IsShowBulletScreen;
		
		CalclateMoney();
	}
	
	
	/// <summary>
	/// T picks the subclass fetched from each new child, so the prefab must carry a T component for
	/// SetItemData to run.
	/// </summary>
	void InitialShowContent<T>(UIGrid grid,BulletScreenModule.EnumType type,GameObject prefab) where T:BulletScreenItem {
		List<BarragePrototype> list = _module.GetBulletScreenForTypes(type);
		BarragePrototype select = _module.GetSelect((int)type);
		for (int i = 0; i < list.Count; i++) {
			BarragePrototype data = list[i];
			GameObject obj = NGUITools.AddChild(grid.gameObject, prefab);
			T bulletScreenItem = obj.GetComponent<T>();
			bulletScreenItem.SetItemData(data);
			// The prototype and its position i in this type's list travel as param1 and param2,
			// which TogSelect_Click reads back.
			UIExtraManager.SetButtonEventHandler(bulletScreenItem.TogSelect.gameObject,EnumButtonEvent.OnClick,TogSelect_Click,data,i);
			_mapAllItems.Add(data.PrototypeId,bulletScreenItem);
			// The current choice is matched by subType only, within this type's list; with no
			// choice, nothing is checked.
			if (select != null) {
				if (select.subType == data.subType) {
					bulletScreenItem.TogSelect.value = true;	
				}
			} 
		}
		
		grid.Reposition();
	}
	
	
	void TogSelect_Click(ButtonScript obj, object args, object param1, object param2){
		BarragePrototype data = param1 as BarragePrototype;
		SelectBullectType(data);
		// Costs are redrawn after the module records the new choice, so the labels read the
		// module's values after the change.
		CalclateMoney();
		int index = (int)param2;
		// data.itemType decides which of the module's four index fields receives the index.
		switch ((BulletScreenModule.EnumType)data.itemType)
		{
			case BulletScreenModule.EnumType.ShowModel:
				_module.IndexModel = index;
			break;
			case BulletScreenModule.EnumType.ShowTime:
				_module.IndexTime = index;
			break;
			case BulletScreenModule.EnumType.TxtColor:
				_module.IndexColor = index;
			break;
			case BulletScreenModule.EnumType.TxtSize:
				_module.IndexSize = index;
			break;

		}
		
	}
	
	void SelectBullectType(BarragePrototype data) {
		_module.SelectBullectType(data);
		if (_mapAllItems.ContainsKey(data.PrototypeId)) {
			// Items of one type share a toggle group, so turning this one on turns its siblings
			// off.
			_mapAllItems[data.PrototypeId].TogSelect.value = true;
		} else {
			GameDebug.LogError("  Select  Items  Error  " + data.PrototypeId);
		}		
	}
	
	void  CalclateMoney() {
		LabCoin.text = _module.NeedCoin.ToString();
		LabGold.text = _module.NeedGold.ToString();
	}
	
	
	void BtnConfire_MsgOK(ButtonScript obj, object args, object param1, object param2) {
	}
	
	void BtnOk_Click(ButtonScript obj, object args, object param1, object param2){
		UIManager.Instance.CloseMutexUI(new EnumUIType[] {this.GetUIType()});
	}
	
	
	void ButtonOnClick_Close(GameObject go){
		UIManager.Instance.CloseMutexUI(new EnumUIType[] {this.GetUIType()});	
	}
	
	void TogShow_Click(ButtonScript obj, object args, object param1, object param2){
		_module.SetBulletScreenState(TogShow.value);
	}
	
	protected override void OnRelease (){
		base.OnRelease ();
	}
}
