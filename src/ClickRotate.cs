/*
 * Spins the object around its own up axis when clicked; the spin decays over time and is raised
 * according to how quickly clicks follow each other.
 */
using UnityEngine;

public class ClickRotate : MonoBehaviour {

    //转的速度
    float speed = 0;

    float lastTime;

    float deltaTime;

    [System.Serializable]
    public class ClickTime {
        //触发速度
        public float speed;
        //两次点击之间的间距
        public float upTime;
        public float downTime;
    }

    //速度触发列表
    [SerializeField]
    public ClickTime[] ClickTimes;

    private void Start() {
        lastTime = Time.realtimeSinceStartup;
    }

    void Update() {
        if (speed > 0) {
            // Speed falls by 30 degrees per second; once it is no longer positive it is set to
            // zero on the next frame.
            speed -= 30 * Time.deltaTime;
        } else {
            speed = 0;
        }
        Debug.DrawRay(transform.position, transform.up);
        transform.RotateAround(transform.position, transform.up, Time.deltaTime * speed);
    }

    void OnMouseDown() {
        Rotate();
    }

    /// <summary>
    /// 转动
    /// </summary>
    /// <param name="randomSpeed">-1的时候，系统通过点击来判断转的速度</param>
    public void Rotate(float randomSpeed = -1) {
        deltaTime = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;
        // Any value other than -1 sets the speed directly and skips the tiers, but the interval
        // timer above is still updated.
        if (!Mathf.Approximately(randomSpeed, -1)) {
            speed = randomSpeed;
            return;
        }
        if (ClickTimes != null && ClickTimes.Length > 0) {
            for (int i = 0; i < ClickTimes.Length; i++) {
                // The first tier whose [upTime, downTime) holds the interval wins and can only
                // raise speed. For example, a tier 0.2–0.5 with speed 200 and a click 0.3 s after
                // the last sets speed to 200 if it was lower.
                if (deltaTime >= ClickTimes[i].upTime && deltaTime < ClickTimes[i].downTime) {
                    if (speed < ClickTimes[i].speed) {
                        speed = ClickTimes[i].speed;
                    }
                    break;
                }
            }
        }
    }
}
