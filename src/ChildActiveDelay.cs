/*
 * Whenever enabled, hides child and shows it again after delay seconds, cancelling any reveal
 * still pending from an earlier enable.
 */
using UnityEngine;

public class ChildActiveDelay : MonoBehaviour {

    public GameObject child;

    public float delay;

    float currentTime = 0;

	void OnEnable () {
        currentTime = 0;
        child.SetActive(false);
        CancelInvoke("ShowChild");
        Invoke("ShowChild", delay);
	}

    private void ShowChild() {
        child.SetActive(true);
    }
}
