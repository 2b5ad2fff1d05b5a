/*
 * Moves one bullet-screen label. Initial records the tween's endpoints and the owning panel.
 * SetItemInfo fills the label and sets up either a scroll or, for type 2, a fixed timed display.
 * Update drives the item until OnFinish returns it through RemoveItem. Initial must run first,
 * because scrolling reads those endpoints.
 */
using UnityEngine;

public class BulletScreenDetailItem : MonoBehaviour {
	public int ID;
	public UILabel LabText;
	public TweenPosition TwPosition;
	
	Vector3 _moveTo;
	Vector3 _moveForm;
	
	float _distance;
	float _speed;
	float _startTime;
	float fraction;
	Vector3 _form;
	Vector3 _to;
	
	bool _isEnable;
	int type;
	float showTime;
	
	BulletScreenDetail _bulletUI;

	public void Initial(BulletScreenDetail ui) {
		_moveTo = TwPosition.to;
		_moveForm = TwPosition.from;
		_bulletUI = ui;
	}
	
	public void SetItemInfo(string content, Color color, float time, int size, int type) {
		LabText.text = content;
		LabText.fontSize = size;
		LabText.color = color;
		TwPosition.duration = time;
		if (type == 2) {
			TwPosition.transform.localPosition = new Vector3(-LabText.width / 2, 0, 0);
			_to = TwPosition.transform.localPosition;
			_form = TwPosition.transform.localPosition - Vector3.back;
		} else {
			// For scrolling types the end point is moved left by the label width, so a tween end x
			// of -500 with a 200-wide label gives -700.
			_to = _moveTo - new Vector3(LabText.width, 0, 0);
			_form = _moveForm;
		}
		_startTime = Time.time;
		
		_distance = _to.x - _form.x;
		
		_speed = _distance / time;
		
		_isEnable = true;
		this.showTime = time;
		this.type = type;
		
	}
	
	void Update() {
		if (_isEnable) {
			if (type == 2) {
				showTime -= Time.deltaTime;
				if (showTime <= 0) {
					OnFinish();
				}
			} else {
				// _speed is _distance / time, so fraction works out to elapsed / time: with time
				// 8, after 2 s it is 0.25. Lerp clamps at 1, where x equals _to.x and the item
				// finishes.
				fraction = (Time.time - _startTime) * _speed / _distance;
				TwPosition.transform.localPosition = Vector3.Lerp(_form, _to, fraction);
				if (TwPosition.transform.localPosition.x == _to.x) {
					OnFinish();
				}
			}
		}
	}
	
	public void OnFinish() {
		_isEnable = false;
		_bulletUI.RemoveItem(this);
	}
}
