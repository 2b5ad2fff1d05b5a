/*
 * Draws one seat in the room view: its empty or occupied state, owner badge, name, avatar, frame
 * and seat number. Outside the waiting phase, it also looks up that seat's battle player. It then
 * shows the identity label for werewolves and a dead flag for dead players.
 */
using UnityEngine;
/// <summary>
/// 房间内显示的玩家信息
/// </summary>
public class RoomDetailItem : MonoBehaviour
{
    public UILabel LabIndex;
    public UISprite SprFrame;
    public GameObject ObjEvent;
    public GameObject ObjEmpty;//无人
    public GameObject ObjMember;//有人
    public UILabel LabName;//名字
    public GameObject ObjOwner;//角标
    private RoomPlayerData _data;

    public GameObject ObjReady;
    public GameObject ObjSelect;
    public UITexture texture_Icon;

    public UILabel LabIdentity;
    public GameObject ObjDeadFlag;

    public void SetItemData(RoomPlayerData data)
    {
        _data = data;
        // Exactly one of the empty and member objects is active, decided by whether the seat has
        // battle player data.
        NGUITools.SetActive(ObjEmpty, data.battlePlayerData == null);
        NGUITools.SetActive(ObjMember, data.battlePlayerData != null);
        NGUITools.SetActive(ObjOwner, data.isOwner);
        if (_data.battlePlayerData != null)
        {
            LabName.text = data.battlePlayerData.Name;
            Utilities.SetLabMineNameColor(LabName, data.battlePlayerData.RoleID);
            GameIconNameTools.SetPlayerIcon(texture_Icon, data.battlePlayerData, true);
            GameIconNameTools.SetPlayerFrame(SprFrame, data.battlePlayerData);
        }
        RoomData roomData = RoomModule.Instance.GetCurrentRoomData;
        // Both game-only markers are reset first, so a reused item never keeps the markers of a
        // previous seat.
        Utilities.SetActive(LabIdentity.gameObject, false);
        Utilities.SetActive(ObjDeadFlag, false);

        EnumRoomStatus state=EnumRoomStatus.Waiting;
        // With no current room the seat is treated as in-game, so the game data path below runs.
        if (roomData == null)
        {
            state = EnumRoomStatus.Night;
        }
        else
        {
            state = roomData.Status;
        }
        switch (state)
        {
            case EnumRoomStatus.Waiting:
                break;
            default:// 游戏中阶段
                GameModule gameModule = ModuleManager.Instance.GetModule<GameModule>();
                // The player is looked up by seat index, and a missing player leaves both markers
                // hidden.
                BattlePlayerData playerData = gameModule.GetPlayerDataByIndex(data.index);

                if (playerData != null)
                {
                    //如果是狼人  显示身份
                    if (playerData.Identity == EnumPlayerIdentity.Werewolf)
                    {
                        Utilities.SetActive(LabIdentity.gameObject, true);
                        LabIdentity.text = GameLanguageHelp.GetLangIdentity(playerData.Identity);
                    }
                    switch (playerData.Status)
                    {
                        // Dead, left-while-dead and offline-while-dead all show the same dead
                        // flag.
                        case EnumPlayerStatus.Dead:
                        case EnumPlayerStatus.DeadLeave:
                        case EnumPlayerStatus.DeadOffLine:
                            Utilities.SetActive(ObjDeadFlag, true);
                            break;
                    }
                }
                break;
        }

        LabIndex.text = data.index.ToString();
    }

}
