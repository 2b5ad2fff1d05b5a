/*
 * Holds the signed-in player's account and role data. Each is created on its first update and
 * updated in place after that. It also raises a flag when a role update carries experience past
 * the login info's contest threshold. Instance fetches the module from ModuleManager, and the
 * constructor asks to be registered there automatically.
 */
using UnityEngine;

public class PlayerModule : BaseObject
{
    public PlayerModule()
    {
        AutoRegisterToModuleManager = true;
    }

    public LoginInfo loginInfo;

    public AccountInfo Account
    {
        get; 
        private set;
    }

    public RoleInfo Role
    {
        get; 
        private set;
    }

    public void UpdateAccountInfo(JSONObject data)
    {
        if (Account == null)
        {
            Account = new AccountInfo(data);
        }
        else
        {
            Account.Update(data);
        }
    }

    public bool ShowPendingCompete = false;
    public void UpdateRoleInfo(JSONObject data)
    {
        if (Role == null)
        {
            Role = new RoleInfo(data);
        }
        else
        {
            // loginInfo must be set before the second role update, because only this update path
            // reads contestExp.
            var reachedBefore = Role.Exp >= loginInfo.contestExp;
            Role.Update(data);
            var reachedNow = Role.Exp >= loginInfo.contestExp;
            // Example with contestExp 100: Exp going from 90 to 120 sets the flag, but 110 to 130
            // does not; nothing in this class clears it again.
            if (!reachedBefore)
                if (reachedNow)
                    ShowPendingCompete = true;
        }
    }
    public static PlayerModule Instance
    {
        get
        {
            return ModuleManager.Instance.GetModule<PlayerModule>();
        }
    }
}
