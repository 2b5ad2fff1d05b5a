/*
 * For each bullet-screen push notification received while enabled, adds a child item built from
 * the prefab loaded once in Awake. Each item is handed this container so it can pass itself back
 * to RemoveItem, which destroys it.
 */
using UnityEngine;

/// <summary>
/// 弹幕显示区域：显示时接收推送的弹幕，每条一个 BulletScreenDetailItem，播完移除
/// </summary>
public class BulletScreenDetail : MonoBehaviour {

	GameObject _prefabItem;

	void Awake() {
		_prefabItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/BulletScreenDetailItem") as GameObject;
	}

	// 隐藏时不接收弹幕
	void OnEnable() {
		Singleton<MessageController>.Instance.AddNotification("game_bullet_screen_push", EventPushBulletScreen);
	}

	void OnDisable() {
		Singleton<MessageController>.Instance.RemoveNotification("game_bullet_screen_push", EventPushBulletScreen);
	}

	/// <summary>
	/// Content 为文字，参数依次为颜色、显示秒数、字号、显示类型（2 固定，其他滚动）
	/// </summary>
	void EventPushBulletScreen(Notification notify) {
		GameObject go = NGUITools.AddChild(gameObject, _prefabItem);
		BulletScreenDetailItem item = go.GetComponent<BulletScreenDetailItem>();
		item.Initial(this);
		// The Content cast and the four typed parameters must match what the sender packed;
		// BulletScreenModule.ProcessMsgPush sends colour, seconds, size and display type in
		// exactly this order.
		item.SetItemInfo((string)notify.Content, notify.GetParam<Color>(0), notify.GetParam<float>(1), notify.GetParam<int>(2), notify.GetParam<int>(3));
	}

	public void RemoveItem(BulletScreenDetailItem item) {
		Destroy(item.gameObject);
	}
}
