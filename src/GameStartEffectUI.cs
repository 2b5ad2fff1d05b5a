/*
 * Plays the pre-game countdown overlay. SetUI chooses how many numbers to show from the time it
 * receives, and each "gametimecount_onesecond" notification advances TimeCountDown by one step.
 * When the count reaches zero, the start sprite replaces the number, a different sound plays and
 * the handler unsubscribes itself. Leave plays the exit tween, and End announces ShowIdentityCard
 * and closes this UI.
 */
using UnityEngine;

public class GameStartEffectUI : BaseUI 
{
    public UISprite sprite_start;
    public UISprite sprite_num;
    public GameObject bg;

    TweenPosition TP_leave;
    TweenPosition TP_begin;

    int time;
    int countDownTime = 5;

	public override EnumUIType GetUIType()
	{
        return EnumUIType.theGameStartEffectUI;
	}

    protected override void OnLoad()
    {
        UIManager.Instance.Set2Top(gameObject);

        // The two TweenPosition components on bg are told apart by component order: the first is
        // the entry tween and the second is the exit tween used by Leave.
        TweenPosition[] tweens = bg.GetComponents<TweenPosition>();
        TP_leave = tweens[1];
        TP_begin = tweens[0];
        TP_begin.ResetToBeginning();
        TP_begin.PlayForward();
        Singleton<MessageController>.Instance.AddNotification("gametimecount_onesecond",TimeCountDown);
        SceneLogicManager.Instance.CurrentScene.sceneRender.ShowWaterWave();

        base.OnLoad();
    }

    protected override void SetUI(params object[] uiParams)
    {
        if (uiParams != null && uiParams.Length > 0)
        {
            time = (int)uiParams[0];
            // A time of 10 gives 5 numbers, and a time of 8 gives 3. Without a parameter, the
            // field default of 5 stays.
            if (time > 8)
            {
                countDownTime = 5;
            }
            else
            {
                countDownTime = 3;
            }
        }
        base.SetUI(uiParams);
    }

    protected override void OnRelease()
    {
		Singleton<MessageController>.Instance.RemoveNotification("gametimecount_onesecond", TimeCountDown);
    }

    public void TimeCountDown(Notification notify)
    {
        // With countDownTime at 3, four notifications show 3, 2, 1 and then the start sprite.
        if (countDownTime == 0)
        {
            sprite_num.gameObject.SetActive(false);
            sprite_start.gameObject.SetActive(true);
            TweenScale tw = sprite_start.GetComponent<TweenScale>();
            tw.ResetToBeginning();
            tw.PlayForward();
			Singleton<MessageController>.Instance.RemoveNotification("gametimecount_onesecond", TimeCountDown);
			AudioManager.Instance.PlayGameAudio(32015,false);
        }
        else
        {
            sprite_num.gameObject.SetActive(true);
            sprite_num.spriteName = countDownTime.ToString();
            sprite_num.MakePixelPerfect();
            TweenScale ts = sprite_num.GetComponent<TweenScale>();
            ts.ResetToBeginning();
            ts.PlayForward();
			AudioManager.Instance.PlayGameAudio(32002, true);
            countDownTime--;
        }
    }

    public void Leave()
    {
        TP_leave.ResetToBeginning();
        TP_leave.PlayForward();
    }

    public void End()
    {
        Singleton<MessageController>.Instance.SendNotification("ShowIdentityCard", this);
        UIManager.Instance.CloseMutexUI(GetUIType());
    }

}
