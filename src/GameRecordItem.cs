/*
 * Fills one game-history row from a RoleHistoryData record, showing the end time, the current
 * role's identity, the result icon, and signed experience and coin changes.
 */
using UnityEngine;
using System;

public class GameRecordItem : MonoBehaviour {
    public UILabel LabTime;
    public UIButton BtnDetail;
    public UILabel LabIdentity;
    public UILabel LabAddCoin;
    public UILabel LabAddExp;
    public UISprite SprResult;
    public GameObject ObjBg;

    public void SetGameData(RoleHistoryData data, int idx) {
        LabTime.text = Utilities.GetTime(data.GameHisData.EndTime).ToString("yyyy.MM.dd HH:mm:ss");

        // Identity is looked up for the logged-in role; when it is null, LabIdentity keeps
        // whatever text it already had.
        GameIdentityData identityData = data.GameHisData.GetIdentityData(PlayerModule.Instance.Role.RoleID);
        SprResult.spriteName = GameIconNameTools.GetResultCamp(data.GameResult);

        if (identityData != null) {
            LabIdentity.text = GameLanguageHelp.GetLangIdentity(identityData.Identity);
        }
        // The background shows only on even indexes, striping rows: 0 and 2 shaded, 1 plain.
        NGUITools.SetActive(ObjBg, idx % 2 == 0);

        LabAddExp.text = GameLanguageHelp.GetLangSymbol(EnumSymbolType.Plus) + data.AddExp;

        // A minus symbol is prefixed to the absolute value, so -30 shows as that symbol followed
        // by 30.
        if (data.AddCoin < 0) {
            LabAddCoin.text = GameLanguageHelp.GetLangSymbol(EnumSymbolType.Minus) + Math.Abs(data.AddCoin);
        } else {
            LabAddCoin.text = GameLanguageHelp.GetLangSymbol(EnumSymbolType.Plus) + data.AddCoin;
        }
    }
}
