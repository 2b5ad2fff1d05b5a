/*
 * Sends bullet-screen text from an input bar. Start wires the send and settings buttons,
 * subscribes to the money notification so the cost labels follow the module's NeedCoin and
 * NeedGold, and sets the placeholder. A send checks for empty text, checks length against
 * barrageLength and checks both costs. The first send only opens a confirmation box; later ones go
 * straight to the module.
 */
using UnityEngine;

public class BulletScreenInputItem : MonoBehaviour {
	
	public UIInput InputContent;
	public UIButton BtnSend;
	public UIButton BtnSetting;
	public UIToggle TogControl;
	public UIGrid Grid;
	
	public UILabel LabCoin;
	public UILabel LabGold;
	public UILabel LabControl;
	
	BulletScreenModule _module;
	
	// Use this for initialization
	void Start () {
		UIExtraManager.SetButtonEventHandler(BtnSend.gameObject, EnumButtonEvent.OnClick, BtnSend_Click);
		UIExtraManager.SetButtonEventHandler(BtnSetting.gameObject, EnumButtonEvent.OnClick, BtnSetting_Click);
		Singleton<MessageController>.Instance.AddNotification("game_bullet_screen_money", EventRefreshMoney);
		_module = ModuleManager.Instance.GetModule<BulletScreenModule>();
		
		// With state false and an empty value, this only puts the placeholder into the label.
		EventSelect(null,false);
		EventRefreshMoney(null);
	}
	
	
	void BtnSend_Click(ButtonScript obj, object args, object param1, object param2){
		string itemContent = InputContent.value;
		if (string.IsNullOrEmpty(itemContent)) {
			UIPanelManager.Instance.OpenMessageTips("发送内容不能为空", 3f);
			return;
		}
		bool isValid = Utilities.CalclateTextSize(itemContent,PlayerModule.Instance.loginInfo.barrageLength);
		if (!isValid) {
			UIPanelManager.Instance.OpenMessageTips("发送内容太长", 3f);
			return;
		}
		// Both currency checks must pass; && skips the coin check when the gold check fails.
		bool isBuy = Utilities.MoneyBuyTips((int)EnumMoneyType.Gold,_module.NeedGold) && Utilities.MoneyBuyTips((int)EnumMoneyType.Money,_module.NeedCoin);
		if (isBuy) {
			if (_module.IsBuyTip) {
				SendBulletScreen();
			} else {
				// IsBuyTip is set before the dialog is answered and lives on the module, so any
				// later send skips confirmation even if this one was declined.
				_module.IsBuyTip = true;
				UIPanelManager.Instance.OpenDoubleMessageBox("是否要发送弹幕？", BtnConfire_MsgOK,null,null,true);
			}
		}
	}
	
	void BtnSetting_Click(ButtonScript obj, object args, object param1, object param2){
		UIManager.Instance.OpenMutexUI(false,true,EnumUIType.theBulletScreenInput);
	}
	
	void BtnConfire_MsgOK(ButtonScript obj, object args, object param1, object param2) {
		SendBulletScreen();
	}

	
	void SendBulletScreen() {
		// Reads InputContent.value at call time, so the confirm path sends whatever the box holds
		// when OK is pressed.
		_module.SendBullectScreen(InputContent.value);
	}
	
	void EventSelect(GameObject go, bool state) {
		if (state) {
			InputContent.label.text = string.Empty;
			InputContent.value = string.Empty;
		} else {
			if (string.IsNullOrEmpty(InputContent.value)) {
				InputContent.label.text = "请输入内容";
			}
		}
	}
	
	/// <summary>
	/// Toggle 动画回调
	/// </summary>
	public void TweenFinish() {
		if (TogControl.value) {
			LabControl.text = "隐藏";
		} else {
			LabControl.text = "弹幕";
			InputContent.label.text = "请输入内容";
			InputContent.value = string.Empty;
		}
	}
	
	
	void EventRefreshMoney(Notification notify) {
		int coin = _module.NeedCoin;
		int gold = _module.NeedGold;
		// Rows with a zero cost are hidden, and Reposition closes the gap in the grid.
		Utilities.SetActive(LabCoin.transform.parent.gameObject, coin != 0);
		Utilities.SetActive(LabGold.transform.parent.gameObject, gold != 0);
		LabCoin.text = coin.ToString();
		LabGold.text = gold.ToString();
		Grid.Reposition();
	}
	
	void OnDestroy() {
		Singleton<MessageController>.Instance.RemoveNotification("game_bullet_screen_money", EventRefreshMoney);	
	}
}
