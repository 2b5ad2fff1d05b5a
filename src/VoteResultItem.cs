/*
 * Row of the vote result list. Given a player, it shows that player's number, vote count, icon,
 * sheriff mark and result highlight and lists the voters. Given null, it becomes the abstain row.
 * The voter cells are created by a coroutine that lays out its grid at the end of the frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class VoteResultItem : MonoBehaviour
{
    public UILabel label_VoteNum;
    public UILabel label_TargetNumber;
    public UITexture TexIcon;
    public GameObject ObjSheriff;
    public GameObject ObjNormal;
    public GameObject ObjAbstain;
    public UIGrid GridAbstain;
    public UIGrid GridNormal;
    public UISprite SprBgNormal, SprBgHighlight;
    public GameObject ObjDeadFlag;
    public void Init(BattlePlayerData player, int targetNum, int maxVote, List<int> voteList, bool isSheriff, GameObject objPlayer, DayTime_Schedule type)
    {
        if (player != null)
        {
            NGUITools.SetActive(ObjNormal, true);
            NGUITools.SetActive(ObjAbstain, false);
            // maxVote holds the player index of the result, so exactly one of the highlight and
            // normal backgrounds is shown for this row.
            NGUITools.SetActive(SprBgHighlight.gameObject, player.Index == maxVote);
            NGUITools.SetActive(SprBgNormal.gameObject, player.Index != maxVote);

            NGUITools.SetActive(ObjSheriff, isSheriff);
            label_TargetNumber.text = string.Empty + player.Index;
            label_VoteNum.text = string.Empty + targetNum;
            GameIconNameTools.SetPlayerIcon(TexIcon, player, true);
            StartCoroutine(LoadItem(GridNormal, voteList, objPlayer));
            // The dead flag is shown only in the DAYTIME_VOTE_4 stage and only on the row of the
            // resulting player.
            if (type == DayTime_Schedule.DAYTIME_VOTE_4)
            {
                NGUITools.SetActive(ObjDeadFlag, player.Index == maxVote);
            }
            else
            {
                NGUITools.SetActive(ObjDeadFlag, false);
            }
        }
        else
        {
            NGUITools.SetActive(ObjNormal, false);
            NGUITools.SetActive(ObjAbstain, true);
            NGUITools.SetActive(ObjDeadFlag, false);

            // Abstainers are listed in their own grid. The normal part of the row stays hidden.
            StartCoroutine(LoadItem(GridAbstain, voteList, objPlayer));
        }
    }
    IEnumerator LoadItem(UIGrid grid, List<int> voteList, GameObject objPlayer)
    {
        GameObject item = null;
        // Adds one cell per voter number. A prefab without VoteResultPlayerItem still adds a cell,
        // but its label is not set.
        for (int i = 0; i < voteList.Count; i++)
        {
            item = NGUITools.AddChild(grid.gameObject, objPlayer);
            VoteResultPlayerItem playerItem = item.GetComponent<VoteResultPlayerItem>();
            if (playerItem != null)
            {
                playerItem.Init(voteList[i]);
            }
        }
        yield return new WaitForEndOfFrame();
        grid.Reposition();
    }
}
