/*
 * Connects the game to the ShareSDK component for third-party login and sharing. Init looks up
 * that component on the Game object once and points its five result callbacks at the private
 * handlers here, so Login and ShareGame call Init before touching _shareSDK. Login turns its
 * string into a PlatformType and starts authorization. On success, OnAuthResultHandler reads the
 * platform user ID, and SendLoginPlatform forwards it to the game server with a short platform
 * code. ProcessLoginPlatform takes the server's reply data, saves it as the account and broadcasts
 * it, while the share, user-info, friends and follow callbacks only log their results.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;

public partial class ShareSDKManager : Singleton<ShareSDKManager>, IDevice
{
    /// <summary>
    /// Null until Init runs; Login and ShareGame call Init first.
    /// </summary>
    private ShareSDK _shareSDK;
    /// <summary>
    /// Returns the string parsed as an integer. int.TryParse writes 0 into pf when the text is not
    /// an integer, so "7" gives 7 but "abc" gives 0, not the -1 set before the call.
    /// </summary>
    public int IsShareSDKLogin(string type)
    {
        int pf = -1;
        if (int.TryParse(type, out pf))
        {
        }
        return pf;
    }

    #region Init
    /// <summary>
    /// Requires a ShareSDK component on the same GameObject as Game.Instance, because the handler
    /// assignments below dereference the looked-up component straight away.
    /// </summary>
    public void Init()
    {
        // The null check makes repeated calls from Login and ShareGame do nothing after the first,
        // so the component is looked up and the handlers are assigned only once.
        if (_shareSDK == null) 
        {
            _shareSDK = Game.Instance.gameObject.GetComponent<ShareSDK>();
            // From here on ShareSDK reports each request's outcome by calling these private
            // methods, so every result of Authorize, ShowPlatformList and the other requests lands
            // in the CallBack region below.
            _shareSDK.authHandler = OnAuthResultHandler;
            _shareSDK.shareHandler = OnShareResultHandler;
            _shareSDK.showUserHandler = OnGetUserInfoResultHandler;
            _shareSDK.getFriendsHandler = OnGetFriendsResultHandler;
            _shareSDK.followFriendHandler = OnFollowFriendResultHandler;
        }
    }
#endregion


    /// <summary>
    /// Returns true for every input; the platform check has an empty body, so WindowsDevice.Login
    /// always goes on to call Login.
    /// </summary>
    public bool IsShareLogin(string json)
    {
        int pf = ConvertLoginType(json);
        if (pf == (int)PlatformType.QQ || pf == (int)PlatformType.WeChat)
        {
            
        }
        return true;
    }

    /// <summary>
    /// Parses the same way as IsShareSDKLogin, so a non-integer string becomes 0, which Login then
    /// casts to (PlatformType)0.
    /// </summary>
    int ConvertLoginType(string json)
    {
        int pf = -1;
        if (int.TryParse(json, out pf))
        {
        }
        return pf;
    }

    /// <summary>
    /// Authorization finishes asynchronously. For example, "1" becomes (PlatformType)1, and the
    /// outcome arrives later in OnAuthResultHandler rather than as a return value.
    /// </summary>
    public void Login(string json)
    {
        Init();
        GameDebug.Log("  shareSDK   Login  " + json);
        _shareSDK.Authorize((PlatformType)ConvertLoginType(json));
    }

    public void Logout(string json)
    {
    }

    public void SwitchAccount(string json)
    {
    }




    #region event
    /// <summary>
    /// 分享
    /// </summary>
    public void ShareGame(ShareObject shareObject)
    {
        // Init must come first because _shareSDK stays null until it has run.
        Init();
        // The argument's title, text, picture and link are shared; an empty one keeps the game's
        // own. This base content is used for platforms without a customized entry below; QQ,
        // WeChat, QZone and WeChatMoments each get their own copy.
        string title = string.IsNullOrEmpty(shareObject.Title) ? "狼人杀3D：高智商的情景聊天游戏" : shareObject.Title;
        string text = string.IsNullOrEmpty(shareObject.Content) ? "来，请开始你的表演！谁的智商能够碾压全场？" : shareObject.Content;
        string image = string.IsNullOrEmpty(shareObject.PicPath) ? "http://cdn.gamestudio.example/share.png" : shareObject.PicPath;
        string url = string.IsNullOrEmpty(shareObject.URL) ? "http://www.gamestudio.example" : shareObject.URL;
        ShareContent content = new ShareContent();
        content.SetText(text);
        content.SetImageUrl(image);
        content.SetTitle(title);
        content.SetTitleUrl(url);
        content.SetSite("示例游戏");
        content.SetSiteUrl("http://www.gamestudio.example");
        content.SetUrl(url);
        content.SetComment(text);
        content.SetShareType(ContentType.Image);

        ShareContent qq = new ShareContent();
        qq.SetTitle(title);
        qq.SetText(text);
        qq.SetImageUrl(image);
        qq.SetShareType(ContentType.Image);
        qq.SetObjectID("QQ ID");
        content.SetShareContentCustomize(PlatformType.QQ, qq);

        ShareContent weChat = new ShareContent();
        weChat.SetTitle(title);
        weChat.SetText(text);
        weChat.SetImageUrl(image);
        weChat.SetShareType(ContentType.Image);
        weChat.SetObjectID("WeChat ID");
        content.SetShareContentCustomize(PlatformType.WeChat, weChat);

        ShareContent qzone = new ShareContent();
        qzone.SetTitle(title);
        qzone.SetText(text);
        qzone.SetImageUrl(image);
        qzone.SetShareType(ContentType.Image);
        qzone.SetObjectID("QZone ID");
        content.SetShareContentCustomize(PlatformType.QZone, qzone);

        ShareContent pengyoqun = new ShareContent();
        pengyoqun.SetTitle(title);
        pengyoqun.SetText(text);
        pengyoqun.SetImageUrl(image);
        pengyoqun.SetShareType(ContentType.Image);
        pengyoqun.SetObjectID("WeChatMoments ID");
        content.SetShareContentCustomize(PlatformType.WeChatMoments, pengyoqun);

        // The share result is reported through OnShareResultHandler, which was assigned in Init.
        _shareSDK.ShowPlatformList(null, content, 100, 100);
    }
    #endregion



    /// <summary>
    /// Builds a JSON object with "pf" set to the platform code and "uid" set to the platform user
    /// ID, then sends it to the game server as a LoginPlatform message.
    /// </summary>
    void SendLoginPlatform(PlatformType platform, string id)
    {
        JSONObject json = new JSONObject();
        json.AddField("pf", ConvertAccount((int)platform));
        json.AddField("uid", id);
        Singleton<GameNet>.Instance.Send(MessageID.LoginPlatform, json, true);
    }

    /// <summary>
    /// Maps QQ to "qq" and WeChat to "wx", and uses the enum name for any other platform. For
    /// example, PlatformType.QZone gives "QZone", and an integer with no matching enum member, such
    /// as 999, gives "999".
    /// </summary>
    string ConvertAccount(int platform)
    {
        string account = string.Empty;
        switch (platform)
        {
            case (int)PlatformType.QQ:
                account = "qq";
                break;
            case (int)PlatformType.WeChat:
                account = "wx";
                break;
            default:
                account = ((PlatformType)platform).ToString();
                break;
        }
        return account;
    }

    /// <summary>
    /// Fills a new AccountSp from the server data, saves it, then sends it with this manager as the
    /// sender under "login_account_info". IsAutoLogin is set to true before ReadData runs.
    /// </summary>
    public void ProcessLoginPlatform(JSONObject data)
    {
        AccountSp accountSp = new AccountSp();
        accountSp.IsAutoLogin = true;
        accountSp.ReadData(data);
        accountSp.SaveAccount();
        Singleton<MessageController>.Instance.SendNotification("login_account_info", this, accountSp);
    }

    #region CallBack
    /// <summary>
    /// 用户授权回调
    /// </summary>
    /// <param name="reqID">返回请求ID，在发送请求时可以由用户自己定义，回调方法中会返回该请求ID以区分针对哪个请求的回调<param>
    /// <param name="state">返回状态，使用时直接比较该值和ResponseState的枚举值来判断授权是否成功</param>
    /// <param name="type">平台类型</param>
    /// <param name="result">请求结果的详细描述，以key-value形式存在，在获取用户信息成功后可以从此字段取得用户信息和授权信息</param>
    private void OnAuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // The user ID is read from GetAuthInfo, not from the result argument. If that table has no
        // "userID" key, nothing is sent to the server and only the success line is logged.
        if (state == ResponseState.Success)
        {
            Hashtable resultTable = _shareSDK.GetAuthInfo(type);
            if (resultTable.ContainsKey("userID"))
            {
                SendLoginPlatform(type, resultTable["userID"].ToString());
            }
            print("authorize success !Platform :" + type);
        }
        else if (state == ResponseState.Fail)
        {
            // Hashtable returns null for a missing key, so an absent "stack" or "msg" entry prints
            // as empty text rather than throwing.
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// 获取用户资料回调
    /// </summary>
    /// <param name="reqID">请求ID，在发送请求时可以由用户自己定义，回调方法中会返回该请求ID以区分针对哪个请求的回调<param>
    /// <param name="state">返回状态，使用时直接比较该值和ResponseState的枚举值来判断是否成功</param>
    /// <param name="type">平台类型</param>
    /// <param name="result">请求结果的详细描述，以key-value形式存在，在获取用户信息成功后可以从此字段取得用户信息</param>
    private void OnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // Success only logs the user data encoded as JSON; nothing is stored or sent.
        if (state == ResponseState.Success)
        {
            print("get user info result :");
            print(MiniJSON.jsonEncode(result));
            print("Get userInfo success !Platform :" + type);
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// 分享结果回调方法整合至此
    /// </summary>
    ///  <param name="reqID">请求ID，在发送请求时可以由用户自己定义，回调方法中会返回该请求ID以区分针对哪个请求的回调<param>
    /// <param name="state">返回状态，使用时直接比较该值和ResponseState的枚举值来判断分享是否成功</param>
    /// <param name="type">平台类型</param>
    /// <param name="result">请求结果的详细描述，以key-value形式存在，在分享成功后可以从此字段取得分享状态信息</param>
    private void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // The share outcome is only logged, whatever the state, so callers of ShareGame get no
        // notice of success or failure.
        if (state == ResponseState.Success)
        {
            print("share successfully - share result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// 获取好友列表的回调
    /// </summary>
    /// <param name="reqID">请求ID，在发送请求时可以由用户自己定义，回调方法中会返回该请求ID以区分针对哪个请求的回调<param>
    /// <param name="state">返回状态，使用时直接比较该值和ResponseState的枚举值来判断是否成功</param>
    /// <param name="type">平台类型</param>
    /// <param name="result">请求结果的详细描述，以key-value形式存在，在获取用户信息成功后可以从此字段取得获取到的好友列表</param>
    private void OnGetFriendsResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // The friend list is only encoded and logged, not kept.
        if (state == ResponseState.Success)
        {
            print("get friend list result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }

    /// <summary>
    /// 关注回调
    /// </summary>
    /// <param name="reqID">请求ID，在发送请求时可以由用户自己定义，回调方法中会返回该请求ID以区分针对哪个请求的回调<param>
    /// <param name="state">返回状态，使用时直接比较该值和ResponseState的枚举值来判断操作是否成功</param>
    /// <param name="type">平台类型</param>
    /// <param name="result">请求结果的详细描述，以key-value形式存在</param>
    private void OnFollowFriendResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("Follow friend successfully !");
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
    #endregion

    /// <summary>
    /// Sends the handlers' print calls to GameDebug.Log.
    /// </summary>
    private void print(string str)
    {
        GameDebug.Log(str);
    }
}
