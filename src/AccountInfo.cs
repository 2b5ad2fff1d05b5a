/*
 * Holds an account's id, status and role id, read from a JSON message by the constructor or by
 * later Update calls. Each call overwrites only the fields whose keys are present, so partial
 * messages merge into earlier values.
 */
using UnityEngine;

public class AccountInfo
{
    /// <summary>
    /// -1000 marks a field that no message has set yet. It stays at -1000 until a matching key
    /// arrives.
    /// </summary>
    private int _accountId = -1000;
    private int _status = -1000;
    private int _roleId = -1000;


    public AccountInfo(JSONObject data)
    {
        Update(data);
    }

    public int AccountId
    {
        get { return _accountId; }
    }

    public int Status
    {
        get { return _status; }
    }

    public int RoleID
    {
        get { return _roleId; }
    }

    /// <summary>
    /// Accepts the fields either nested under "account" or at the top level of data.
    /// </summary>
    public void Update(JSONObject data)
    {
        if (data.HasField("account"))
        {
            JSONObject jsonBase = data.GetField("account");
            getData(jsonBase);
        }
        else
        {
            getData(data);
        }
    }

    private void getData(JSONObject data)
    {
        if (data.HasField("accountID"))
        {
            data.GetField(ref this._accountId, "accountID");
        }

        if (data.HasField("status"))
        {
            data.GetField(ref this._status, "status");
        }

        if (data.HasField("roleID"))
        {
            data.GetField(ref this._roleId, "roleID");
        }
    }
}
