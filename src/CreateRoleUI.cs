/*
 * Runs the character-creation screen: the player picks a sex through toggles or by clicking a 3D
 * model, edits or randomises a nickname, and submits a create-role request. OnLoad wires the
 * button handlers, subscribes to "game_random_name", prepares both models and hides the login
 * background; OnLoadData then requests a random name number and selects the male model. The number
 * arrives through EventRandomName, which stores it in currentNum and writes the chosen sex's base
 * name plus that number into the input. currentSex is shared by the sex handlers, the name
 * builders and BtnCreate_Click, and OnRelease removes the subscription.
 */
using UnityEngine;

public class CreateRoleUI : BaseUI
{
    public UIToggle BtnMale;
    public UIToggle BtnFemale;
    public UIButton BtnRandomName;
    public UIButton BtnCreate;
    public UIInput IpName;
    public GameObject MaleObj;                       //  男性
    public GameObject FemaleObj;                   //   女性
    private Animator _aniMale;
    private Animator _aniFemale;
    public GameObject ObjEvent;
    public Camera CameraCharacter;

    private bool isChooseSex = false;
    /// <summary>
    /// Holds a PlayerSexType value as int; it is sent as "sex" and picks both the base name and the
    /// figure id.
    /// </summary>
    private int currentSex = 0;                         //  当前性别
    /// <summary>
    /// Number from the last random-name notification, 0 until one arrives; SelectGender appends it
    /// so switching sex keeps the same number.
    /// </summary>
    private int currentNum = 0;                       //  当前随机名字的 编号 ，随机过程中 为 初始化后的那个 名字
    /// <summary>
    /// Base names that SelectGender and EventRandomName put in front of the number.
    /// </summary>
    private string _femaleName = "小萝莉";
    private string _maleName = "小正太";

    public override EnumUIType GetUIType()
    {
        return EnumUIType.theCreateRoleUI;
    }

    /// <summary>
    ///   初始化
    /// </summary>
    protected override void OnLoad()
    {
        // param1 carries the PlayerSexType as int; BtnSex_Click casts it back.
        UIExtraManager.SetButtonEventHandler(BtnMale.gameObject, EnumButtonEvent.OnClick, BtnSex_Click, (int)PlayerSexType.Male);
        UIExtraManager.SetButtonEventHandler(BtnFemale.gameObject, EnumButtonEvent.OnClick, BtnSex_Click, (int)PlayerSexType.Female);
        UIExtraManager.SetButtonEventHandler(BtnRandomName.gameObject, EnumButtonEvent.OnClick, BtnRandomName_Click);
        UIExtraManager.SetButtonEventHandler(BtnCreate.gameObject, EnumButtonEvent.OnClick, BtnCreate_Click);
        UIExtraManager.SetButtonEventHandler(ObjEvent.gameObject, EnumButtonEvent.OnClick, ObjEvent_Click);

        // Must be removed again in OnRelease; the handler writes the received number into the name
        // field.
        Singleton<MessageController>.Instance.AddNotification("game_random_name", EventRandomName);

        Utilities.ChangeUIModelShader(MaleObj);
        Utilities.ChangeUIModelShader(FemaleObj);

        FemaleObj.AddComponent<SpinWithMouse>();
        MaleObj.AddComponent<SpinWithMouse>();

        _aniMale = MaleObj.GetComponent<Animator>();
        _aniFemale = FemaleObj.GetComponent<Animator>();
        // GameObject.Find returns null when no active object has that name, so an active "loginBG"
        // must exist when this runs.
        GameObject loginBg = GameObject.Find("loginBG");
        loginBg.SetActive(false);

        // 播放背景音乐
        AudioManager.Instance.PlayGameAudio(34004, false);
        base.OnLoad();
    }

    protected override void OnLoadData()
    {
        base.OnLoadData();

        // The number arrives later through EventRandomName; until then the name shows the base
        // name followed by 0.
        RandomName();

        // Also sets the male toggle, so the screen opens with the male model selected.
        SelectCharacter(PlayerSexType.Male);
    }

    private void SelectCharacter(PlayerSexType type)
    {
        currentSex = (int)type;  //玩家选择性别
        SelectGender(type);
        // Setting the toggle here as well keeps toggle and model in step when the choice comes
        // from clicking a model.
        if (type == PlayerSexType.Female)
        {
            BtnFemale.value = true;
        }
        else
        {
            BtnMale.value = true;
        }
    }

    /// <summary>
    ///   创建新角色
    /// </summary>
    private void BtnCreate_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // Leading and trailing spaces are trimmed before every check and are not sent.
        string name = IpName.value.Trim();
        if (string.IsNullOrEmpty(name))
        {
            UIPanelManager.Instance.OpenMessageTips("未输入名称", 3);
            return;
        }

        // A false result from Utilities.CalclateTextSize with the limit 20 rejects the name with a
        // tip and sends nothing.
        if (!Utilities.CalclateTextSize(name, 20))
        {
            UIPanelManager.Instance.OpenMessageTips("昵称长度最多10个字", 3);
            return;
        }
        if (name.Length < 1)
        {
            UIPanelManager.Instance.OpenMessageTips("昵称太短", 3);
            return;
        }
        // The request body holds sex, nickname and a figure id chosen by sex.
        JSONObject json = new JSONObject();
        json.AddField("sex", currentSex);
        json.AddField("nickname", name);  //昵称

        //使用默认 的模型
        if (currentSex == (int)PlayerSexType.Female)
        {
            json.AddField("figure", 1100000);  
        }
        else
        {
            json.AddField("figure", 1100001);
        } 
        Singleton<GameNet>.Instance.Send(MessageID.CreateRole, json, true);
    }
    /// <summary>
    ///   点击中间的空物体 区分男女
    /// </summary>
    private void ObjEvent_Click(ButtonScript obj, object args, object param1, object param2)
    {
        // Casts a ray from the character camera through the mouse position and stops at the first
        // hit whose collider name contains "Zhengtai" or "Luoli"; RaycastAll returns hits in no
        // guaranteed order, so that order decides when both models are hit.
        Ray ray = this.CameraCharacter.ScreenPointToRay(Input.mousePosition);       //   摄像机发射射线
        RaycastHit[] hit = Physics.RaycastAll(ray);                                                     //  射线检测
        for (int i = 0; i < hit.Length; i++)
        {
            if (hit[i].collider.name.Contains("Zhengtai"))         //  男 
            {
                this.SelectCharacter(PlayerSexType.Male);
                break;
            }
            if (hit[i].collider.name.Contains("Luoli"))            // 女
            {
                this.SelectCharacter(PlayerSexType.Female);
                break;
            }
        }
    }

    /// <summary>
    ///   随机名字 按钮
    /// </summary>
    private void BtnRandomName_Click(ButtonScript obj, object args, object param1, object param2)
    {
        RandomName();
    }

    private void RandomName()
    {
        JSONObject data = new JSONObject();
        // Sends an empty body; the number comes back to EventRandomName.
        Singleton<GameNet>.Instance.Send(MessageID.RandomName, data, true);
    }

    /// <summary>
    ///   性别按钮
    /// </summary>
    private void BtnSex_Click(ButtonScript obj, object args, object param1, object param2)
    {
        isChooseSex = true;
        // Updates model, button states and name only; SelectCharacter additionally sets the toggle
        // value.
        currentSex = (int)param1;
        SelectGender((PlayerSexType)currentSex);
    }

    /// <summary>
    /// Disables the button of the chosen sex, sets the Animator's "ActionID" to 2 on the chosen
    /// model and 1 on the other, and replaces whatever name was typed with that sex's base name
    /// plus currentNum.
    /// </summary>
    private void SelectGender(PlayerSexType sex)
    {

        if (sex == PlayerSexType.Female)
        {
            BtnFemale.GetComponent<UIButton>().isEnabled = false;
            BtnMale.GetComponent<UIButton>().isEnabled = true;
            _aniFemale.SetInteger("ActionID", 2);
            _aniMale.SetInteger("ActionID", 1);
            IpName.value = _femaleName;
        }
        else
        {
            BtnFemale.GetComponent<UIButton>().isEnabled = true;
            BtnMale.GetComponent<UIButton>().isEnabled = false;
            _aniFemale.SetInteger("ActionID", 1);
            _aniMale.SetInteger("ActionID", 2);
            IpName.value = _maleName;
        }
        // After a notification carrying 37, choosing female shows the female base name followed by
        // 37.
        IpName.value = IpName.value + currentNum.ToString();
    }

    private void EventRandomName(Notification notify)
    {                      //  请求随机名字，接服务器返回数据后执行函数  Observer模式
        // notify.Content must be a boxed int, or this cast throws.
        int num = (int)notify.Content;
        currentNum = num;
        string name = string.Empty;
        if (currentSex == (int)PlayerSexType.Female)
        {
            name = _femaleName + num;
        }
        else
        {
            name = _maleName + num;
        }
        IpName.value = name;
    }

    /// <summary>
    ///   释放
    /// </summary>
    protected override void OnRelease()
    {
        base.OnRelease();
        Singleton<MessageController>.Instance.RemoveNotification("game_random_name", EventRandomName);
    }
}
