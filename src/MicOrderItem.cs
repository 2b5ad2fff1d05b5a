/*
 * A seat entry in the mic order list that shows the seat index, icon and frame from a
 * BattlePlayerData. InitData stores the data and resets the entry. PlayTween shows GoIcon and
 * plays the scale tween forward.
 */
using UnityEngine;

public class MicOrderItem : MonoBehaviour {

    public UITexture SpIcon;
    public GameObject GoIcon;

    public UILabel LblIndex;
    public UISprite SprFrame;

    public TweenScale ItemTweenScale;

    public int Index;

    BattlePlayerData data;
	// Use this for initialization
	void Start () {
	}
	
	void OnDestroy () {
    }

    /// <summary>
    /// Shows GoIcon only when the notification content, an int, equals this seat's index.
    /// </summary>
    void responseCurrentSpeak(Notification notify) {
        int index = (int)notify.Content;
        if (index == data.Index)
        {
            GoIcon.SetActive(true);
        }
        else {
            GoIcon.SetActive(false);
        }
    }

    public void InitData(BattlePlayerData data) {
        this.data = data;
        refreshUI();
    }

    void refreshUI() {
        Index = data.Index;
        LblIndex.text = data.Index.ToString();
        GameIconNameTools.SetPlayerIcon(SpIcon, data, true);
        GameIconNameTools.SetPlayerFrame(SprFrame, data);

        // Scale is set back to one and the tween is rewound, so an entry that was played before
        // starts from a clean state.
        ItemTweenScale.gameObject.transform.localScale = Vector3.one;
        ItemTweenScale.ResetToBeginning();
        NGUITools.SetActive(GoIcon, false);
    }

    public void PlayTween() {
        NGUITools.SetActive(GoIcon, true);
        ItemTweenScale.PlayForward();
    }
}
