/*
 * Player header showing name, level, exp bar, gender, icon, coin and gold from PlayerModule.Role.
 * It refreshes in Start and on each game_result_role_info notification. The first refresh writes
 * the coin and gold totals directly. Later refreshes compare against the last seen values and play
 * a floating +/- change label instead. The add buttons center the shop page, and the icon opens
 * role details.
 */
using UnityEngine;

public class RoleInfoItem : MonoBehaviour
{
    public UILabel LblName;
    public UILabel LabCoin;
    public UILabel LabLevel;
    public UILabel LabGold;
    public UITexture TexPlayerIcon;
    public UITexture TexGender;
    public UISlider SliderExp;
    public UIButton BtnAddCoin;
    public UIButton BtnAddGold;
    public UIPlayTween TweenPlayCoin;
    public UIPlayTween TweenPlayGold;
    public UILabel LabTwCoin;
    public UILabel LabTwGold;

    private PlayerModule playerModule;

    /// <summary>
    /// -1 means nothing has been shown yet, so the first refresh writes the totals without a change
    /// animation.
    /// </summary>
    private int _currentCoin = -1;
    private int _currentGold = -1;
    void Start()
    {
        playerModule = ModuleManager.Instance.GetModule<PlayerModule>();
        Singleton<MessageController>.Instance.AddNotification("game_result_role_info", EventRefreshRoleInfo);
        // The icon texture acts as a button.
        UIExtraManager.SetButtonEventHandler(TexPlayerIcon.gameObject, EnumButtonEvent.OnClick, TexPlayerIcone_Click);
        UIExtraManager.SetButtonEventHandler(BtnAddCoin.gameObject, EnumButtonEvent.OnClick, EventAddCoin_Click);
        UIExtraManager.SetButtonEventHandler(BtnAddGold.gameObject, EnumButtonEvent.OnClick, EventAddGold_Click);

        RefreshPlayerData();
    }

    void EventAddGold_Click(ButtonScript obj, object args, object param1, object param2)
    {

        MainUI mainUi = UIManager.Instance.GetUI<MainUI>(EnumUIType.theMainUI);
        // Both add buttons center the shop page when the main UI is open; otherwise they do
        // nothing.
        if (mainUi != null)
        {
            mainUi.CenterPanel(EnumMainDragPanelType.Panel_Shop);
        }

    }

    void EventAddCoin_Click(ButtonScript obj, object args, object param1, object param2)
    {

        MainUI mainUi = UIManager.Instance.GetUI<MainUI>(EnumUIType.theMainUI);
        if (mainUi != null)
        {
            mainUi.CenterPanel(EnumMainDragPanelType.Panel_Shop);
        }

    }

    void EventRefreshRoleInfo(Notification notify)
    {
        RefreshPlayerData();
    }

    private void RefreshPlayerData()
    {
        RoleInfo roleInfo = playerModule.Role;
        LblName.text = roleInfo.Name;
        PlayTweenCoin();
        PlayTweenGold();
        // The level and the exp bar both come from the level prototype found for the role's total
        // exp.
        LevelPrototype prototype = Utilities.GetLevelPrototype(roleInfo.Exp);
        LabLevel.text = GameLanguageHelp.GetLangLevel(prototype.level);
        SliderExp.value = Utilities.GetRate(roleInfo.Exp, prototype.exp);
        GameIconNameTools.SetGender(TexGender, roleInfo.Sex);
        TexGender.MakePixelPerfect();
        GameIconNameTools.SetPlayerIcon(TexPlayerIcon, roleInfo, true);
    }

    private void PlayTweenGold()
    {
        RoleInfo roleInfo = playerModule.Role;
        // First refresh: write the total, hide the change label and remember the value.
        if (_currentGold == -1)
        {
            TweenFinshGold();
            _currentGold = roleInfo.Gold;
            return;
        }

        // Example: with 100 shown and 130 now, the label reads +30 in green and the tween plays
        // forward. With 70 now, it reads minus 30 in red and plays backward.
        int gold = roleInfo.Gold - _currentGold;
        // No change means no tween and no label update.
        if (gold == 0) return;

        // resetOnPlay restarts the tween from its beginning even if an earlier change is still
        // animating.
        TweenPlayGold.resetOnPlay = true;
        Utilities.SetActive(TweenPlayGold.gameObject, true);

        if (gold > 0)
        {
            TweenPlayGold.Play(true);

            LabTwGold.text = GameLanguageHelp.GetLangSymbol(EnumSymbolType.Plus) + gold;
            LabTwGold.color = Color.green;
        }
        else
        {
            TweenPlayGold.Play(false);
            LabTwGold.text = GameLanguageHelp.GetLangSymbol(EnumSymbolType.Minus) + Mathf.Abs(gold);
            LabTwGold.color = Color.red;
        }

        // Stored after playing, so the next refresh measures its change from here.
        _currentGold = roleInfo.Gold;
    }

    /// <summary>
    /// Same flow as PlayTweenGold, with Money in place of Gold.
    /// </summary>
    private void PlayTweenCoin()
    {
        RoleInfo roleInfo = playerModule.Role;
        if (_currentCoin == -1)
        {
            TweenFinishCoin();
            _currentCoin = roleInfo.Money;
            return;
        }

        int coin = roleInfo.Money - _currentCoin;
        if (coin == 0) return;

        TweenPlayCoin.resetOnPlay = true;
        Utilities.SetActive(TweenPlayCoin.gameObject, true);

        if (coin > 0)
        {
            TweenPlayCoin.Play(true);

            LabTwCoin.text = GameLanguageHelp.GetLangSymbol(EnumSymbolType.Plus) + coin;
            LabTwCoin.color = Color.green;
        }
        else
        {
            TweenPlayCoin.Play(false);
            LabTwCoin.text = GameLanguageHelp.GetLangSymbol(EnumSymbolType.Minus) + Mathf.Abs(coin);
            LabTwCoin.color = Color.red;
        }

        _currentCoin = roleInfo.Money;
    }


    /// <summary>
    /// In this class only the first refresh calls this, so later totals in LabCoin change only when
    /// an outside caller invokes it.
    /// </summary>
    public void TweenFinishCoin()
    {
        RoleInfo roleInfo = playerModule.Role;

        LabCoin.text = Utilities.ShowLongMoney(roleInfo.Money);
        Utilities.SetActive(TweenPlayCoin.gameObject, false);
    }

    /// <summary>
    /// In this class only the first refresh calls this, so later totals in LabGold change only when
    /// an outside caller invokes it.
    /// </summary>
    public void TweenFinshGold()
    {
        RoleInfo roleInfo = playerModule.Role;
        LabGold.text = Utilities.ShowLongMoney(roleInfo.Gold);
        Utilities.SetActive(TweenPlayGold.gameObject, false);
    }

    void TexPlayerIcone_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // Opens role details for the player's own RoleID; the two flags go straight to
        // OpenMutexUI.
        UIManager.Instance.OpenMutexUI(false, true, EnumUIType.theRoleDetailUI, playerModule.Role.RoleID);
    }
    void OnDestroy()
    {
        // Matches the AddNotification in Start, so a destroyed item gets no further refresh calls.
        Singleton<MessageController>.Instance.RemoveNotification("game_result_role_info", EventRefreshRoleInfo);
    }
}
