/*
 * Handles player interaction actions in a room. The UI picks a target through SelectTarget and an
 * action from the InteractPrototype table. CheckSendInteractAction validates the action by its
 * type, applies the price check and sends the action to the server. ProcessMsgAction forwards
 * incoming actions to the current scene's SpriteInteractAction.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 交互行为
/// </summary>
public class InteractActionModule : BaseObject
{
    /// <summary>
    /// The last sprite passed to SelectTarget; type 2 actions use it as their target.
    /// </summary>
    private BaseSprite _selectRoleInfo = null;

    public InteractActionModule()
    {
        AutoRegisterToModuleManager = true;
    }

    public BaseSprite SelectRoleInfo
    {
        get { return _selectRoleInfo; }
    }

    /// <summary>
    /// Copies the table's values into a new list, so callers can change the list without touching
    /// the table. The order follows the dictionary's enumeration.
    /// </summary>
    public List<InteractPrototype> GetAllInteractAction()
    {
        Dictionary<int, InteractPrototype> mapCard = PrototypeManager.Instance.GetPrototypeTable<InteractPrototype>(TableIdDefine.TAB_INTERACT);
        List<InteractPrototype> listCard = new List<InteractPrototype>();

        foreach (KeyValuePair<int, InteractPrototype> t in mapCard)
        {
            listCard.Add(t.Value);
        }

        return listCard;
    }

    public void SendInteractActionMessage(int action, int targetIndex)
    {
        GameDebug.Log("发送交互行为 action = " + action + " targetIndex = " + targetIndex);
        JSONObject jsonData = new JSONObject();
        jsonData.AddField("action", action);
        // -1 means no target, and in that case the "target" field is left out of the message.
        if (targetIndex != -1)
        {
            jsonData.AddField("target", targetIndex);
        }
        Singleton<GameNet>.Instance.Send(MessageID.InteractAction, jsonData, true);
    }

    public void CheckSendInteractAction(InteractPrototype data)
    {
        BattlePlayerData targetBD = null;
        // Type 1 is a solo action. It is blocked for spectators, when your own player is dead, and
        // once the current room is no longer waiting.
        if (data.type == 1)
        {
            if (!RoomModule.Instance.CanUseRoom())
            {
                UIPanelManager.Instance.OpenMessageTips("旁观不可以使用单人动作", 3.0f);
                return;
            }
            GameModule gm = ModuleManager.Instance.GetModule<GameModule>();
            BattlePlayerData bd = gm.GetSelfData();
            // With no self data, the death check is skipped.
            if (bd != null)
            {
                switch (bd.Status)
                {
                    case EnumPlayerStatus.Dead:
                    case EnumPlayerStatus.DeadLeave:
                    case EnumPlayerStatus.DeadOffLine:
                        UIPanelManager.Instance.OpenMessageTips("阵亡之后不可以使用单人动作", 3.0f);
                        return;
                }
            }
            if (RoomModule.Instance.GetCurrentRoomData != null && RoomModule.Instance.GetCurrentRoomData.Status != EnumRoomStatus.Waiting)
            {
                UIPanelManager.Instance.OpenMessageTips("游戏过程中不可以使用单人动作", 3.0f);
                return;
            }
        }
        else if (data.type == 2)
        {
            // Type 2 needs a selected player other than yourself, and that player's seat index
            // becomes the target.
            if (SelectRoleInfo == null)
            {
                UIPanelManager.Instance.OpenMessageTips("您还未选择玩家", 3.0f);
                return;
            }

            RoleSprite roleSprite = SelectRoleInfo as RoleSprite;
            if (roleSprite.BattlePlayerData.IsPlayerSelf)
            {
                UIPanelManager.Instance.OpenMessageTips("不能指定自己为对象", 3.0f);
                return;
            }

            targetBD = roleSprite.BattlePlayerData;
        }

        // Stays -1 for type 1 and for any other type, so those actions send no target.
        int index = -1;
        if (targetBD != null)
        {
            index = targetBD.Index;
        }

        // The message is sent only when MoneyBuyTips returns true for the action's price type and
        // value.
        if (Utilities.MoneyBuyTips(data.priceType, data.priceValue))
        {
            SendInteractActionMessage(data.PrototypeId, index);
        }
    }

    public void ProcessMsgAction(JSONObject data)
    {
        // Any missing field stays -1 when passed on to the scene.
        int action = -1;
        if (data.HasField("action"))
        {
            data.GetField(ref action, "action");
        }
        int source = -1;
        if (data.HasField("source"))
        {
            data.GetField(ref source, "source");
        }
        int target = -1;
        if (data.HasField("target"))
        {
            data.GetField(ref target, "target");
        }

        // With no current scene, the incoming action is dropped.
        if (SceneLogicManager.Instance.CurrentScene != null)
        {
            KillerScene scene = SceneLogicManager.Instance.CurrentScene as KillerScene;
            scene.SpriteInteractAction(source, target, action);
        }
    }

    public void SelectTarget(BaseSprite owner)
    {
        _selectRoleInfo = owner;
        // owner is sent as the notification payload, so listeners know which sprite was chosen.
        Singleton<MessageController>.Instance.SendNotification("game_select_role", this, owner);
    }

    protected override void OnLoad()
    {
        base.OnLoad();
    }

    protected override void OnRelease()
    {
        base.OnRelease();
    }
}
