/*
 * A trigger on the sun's route that switches the day phase. While an object tagged Sun is inside
 * it and lies left of it on x, it calls the DayAndNightEffect transition chosen by dayTimeType, at
 * most once per entry.
 */
using UnityEngine;

public class ChangeDayTime : MonoBehaviour {

    public DayTimeType dayTimeType;

    public DayAndNightEffect dayAndNightEffect;

    public GameObject sun;

    public GameObject lastState;

    //处理已经切换的状态
    private bool isChange;

	void Start () {
	
	}

    void OnTriggerEnter(Collider collider) {
        // Re-arms the switch so each new entry can fire once.
        isChange = false;
    }
    void OnTriggerStay(Collider collider) {
        if (isChange) {
            return;
        }
        if (collider.gameObject.tag == "Sun") {
            if (collider.gameObject.transform.position.x - transform.position.x >= 0) {
                return;
            }
            isChange = true;
            if (dayTimeType == DayTimeType.Morning) {
                dayAndNightEffect.ChangeToMorning();
            } else if (dayTimeType == DayTimeType.Afternoon) {
                dayAndNightEffect.ChangeToAfternoon();
            } 
            else{
                dayAndNightEffect.ChangeToNight();
            }
        }
    }
	
}
