/*
 * Login screen shown once an account is known. Play enables every tween on the logo; these were
 * disabled on load so the logo stays still. When the logo's rotation tween finishes, play() checks
 * the account: with no role it opens role creation, otherwise it enters the game. Switch sends a
 * QuitLogin message with an empty JSON body.
 */
using UnityEngine;

public class NewLoginUI : BaseUI
{
    public UIButton BtnPlay;
    public UIButton BtnSwitch;

    public GameObject sprite_Logo;
    TweenRotation tweenRotation;
    UITweener[] uiTweener;

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theLoginUI;
    }

    protected override void OnLoad()
    {
        UIExtraManager.SetButtonEventHandler(BtnPlay.gameObject, EnumButtonEvent.OnClick, BtnPlay_Click);
        UIExtraManager.SetButtonEventHandler(BtnSwitch.gameObject, EnumButtonEvent.OnClick, BtnSwitch_Click);
        uiTweener = sprite_Logo.GetComponents<UITweener>();
        for (int i = 0; i < uiTweener.Length; i++)
        {
            // Disabled here so nothing animates until Play re-enables them.
            uiTweener[i].enabled = false;
        }
        tweenRotation = sprite_Logo.GetComponent<TweenRotation>();

        // Entering the game waits for the rotation tween to finish rather than running on the
        // click itself.
        tweenRotation.SetOnFinished(play);

        base.OnLoad();
    }

    void BtnNotice_Click(ButtonScript obj, object args, object param1, object param2)
    {

    }

    void BtnSwitch_Click(ButtonScript obj, object args, object param1, object param2)
    {
        Singleton<GameNet>.Instance.Send(MessageID.QuitLogin, new JSONObject());
    }

    void BtnPlay_Click(ButtonScript obj, object args, object param1, object param2)
    {
        for (int i = 0; i < uiTweener.Length; i++)
        { 
            uiTweener[i].enabled = true;
        }
    }

    void play()
    {
        PlayerModule playerModule = ModuleManager.Instance.GetModule<PlayerModule>();
        // A RoleID of 0 is treated as an account that has no role yet.
        if (playerModule.Account.RoleID == 0)
        {
            UIManager.Instance.OpenMutexUI(true, EnumUIType.theCreateRoleUI);
        }
        else
        {
            GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();
            gameModule.EnterGame();
        }
    }
}
