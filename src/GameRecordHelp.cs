/*
 * Static helpers that derive a player's camp from an identity, and a win or loss from a role
 * history entry.
 */
using UnityEngine;

public class GameRecordHelp
{
    public GameRecordHelp()
    {
    }

    /// <summary>
    /// Only Werewolf maps to the Werewolf camp. Every other identity, listed or not, keeps the
    /// Villager default.
    /// </summary>
    public static EnumCampType GetIdentityCamp(EnumPlayerIdentity identity)
    {
        EnumCampType type = EnumCampType.Villager;
        switch (identity)
        {
            case EnumPlayerIdentity.Unknown:
            case EnumPlayerIdentity.Villager:
            case EnumPlayerIdentity.Prophet:
            case EnumPlayerIdentity.Witch:
            case EnumPlayerIdentity.Hunter:
            case EnumPlayerIdentity.Guard:
            case EnumPlayerIdentity.Cupid:
            case EnumPlayerIdentity.Thief:
            case EnumPlayerIdentity.Idiot:
                type = EnumCampType.Villager;
                break;
            case EnumPlayerIdentity.Werewolf:
                type = EnumCampType.Werewolf;
                break;
        }

        return type;
    }

    /// <summary>
    /// Returns Win only when GameResult is exactly 1; 0, 2 or any other value counts as Lose.
    /// </summary>
    public static EnumGameResult GetGameResult(RoleHistoryData rh, GameHistoryData gh)
    {
        if (rh.GameResult == 1)
        {
            return EnumGameResult.Win;
        }
        return EnumGameResult.Lose;
    }
}
