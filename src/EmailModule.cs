/*
 * Keeps the client's copy of the mail list and syncs it with the server through a single message
 * id. Requests carry an action and, when it is not -1, a mail id. Replies either replace the whole
 * list, for fetch-all and delete-all, or mark a claimed mail as Normal. Pushes merge new mails by
 * id, and every change is announced with a notification so listeners can refresh.
 */
using System.Collections.Generic;

/// <summary>
/// 邮件模块
/// 请求与返回都走 MessageID.GetEmail：{action:EnumEmailAction, id}
/// 每次邮件变化后发送 "game_email_event"，内容为装箱的 EnumEmailAction
/// </summary>
public class EmailModule : BaseObject
{
    private List<EmailData> _listEmail;

    public EmailModule()
    {
        AutoRegisterToModuleManager = true;
    }

    protected override void OnLoad()
    {
        // The list is created in OnLoad, so the module must be loaded before any reply or push is
        // processed.
        _listEmail = new List<EmailData>();
        base.OnLoad();
    }

    protected override void OnRelease()
    {
        _listEmail.Clear();
        base.OnRelease();
    }

    /// <summary>
    /// 未读或未领取的邮件数
    /// </summary>
    public int EmailCount
    {
        get
        {
            // Counts every mail whose State differs from Normal; a mail claimed through
            // ProcessMsgEmailGet is set to Normal and drops out of the count.
            return _listEmail.FindAll(delegate(EmailData item) { return item.State != EnumEmailState.Normal; }).Count;
        }
    }

    public List<EmailData> GetAllEmail()
    {
        // Returns the live list rather than a copy; a fetch-all or delete-all reply replaces it
        // with a new list, so an old reference no longer reflects later changes.
        return _listEmail;
    }

    #region 请求
    public void SendMsgGetAll()
    {
        SendMsg(EnumEmailAction.GetAll, -1);
    }

    /// <summary>
    /// 领取邮件附件
    /// </summary>
    public void SendMsgGet(int id)
    {
        SendMsg(EnumEmailAction.Get, id);
    }

    public void SendMsgDeleteAll()
    {
        SendMsg(EnumEmailAction.DeleteAll, -1);
    }

    private void SendMsg(EnumEmailAction action, int id)
    {
        JSONObject json = new JSONObject();
        json.AddField("action", (int)action);
        // An id of -1 means no id: the field is left out, as for GetAll and DeleteAll.
        if (id != -1)
        {
            json.AddField("id", id);
        }
        Singleton<GameNet>.Instance.Send(MessageID.GetEmail, json);
    }
    #endregion

    #region 接收数据
    /// <summary>
    /// 请求的返回：GetAll/DeleteAll 带回服务器上剩下的全部邮件 emails[]，Get 带回领取的邮件 id
    /// </summary>
    public void ProcessMsgEmailGet(JSONObject data)
    {
        EnumEmailAction action = (EnumEmailAction)Utilities.TryReadJsonInt("action", data);
        switch (action)
        {
            case EnumEmailAction.GetAll:
            case EnumEmailAction.DeleteAll:
                // The whole local list is replaced by the server's remaining mails.
                _listEmail = Utilities.TryReadJsonList<EmailData>("emails", data);
                break;
            case EnumEmailAction.Get:
                EmailData email = GetEmail(Utilities.TryReadJsonInt("id", data));
                // An id that is not in the local list is ignored, but the notification is still
                // sent.
                if (email != null)
                {
                    email.State = EnumEmailState.Normal;
                }
                break;
        }
        Singleton<MessageController>.Instance.SendNotification("game_email_event", this, action);
    }

    /// <summary>
    /// 新邮件推送：emails[]，同 id 的邮件被替换
    /// </summary>
    public void ProcessMsgEmailPush(JSONObject data)
    {
        List<EmailData> list = Utilities.TryReadJsonList<EmailData>("emails", data);
        for (int i = 0; i < list.Count; i++)
        {
            // Remove(null) does nothing when no mail has that id, so a new mail is simply
            // appended; an existing mail is removed and the new copy is added at the end.
            _listEmail.Remove(GetEmail(list[i].Id));
            _listEmail.Add(list[i]);
        }
        // Pushes are announced as GetAll, so listeners treat them like a full refresh.
        Singleton<MessageController>.Instance.SendNotification("game_email_event", this, EnumEmailAction.GetAll);
    }
    #endregion

    private EmailData GetEmail(int id)
    {
        return _listEmail.Find(delegate(EmailData item) { return item.Id == id; });
    }
}
