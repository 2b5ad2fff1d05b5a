/*
 * Wolf target cell that shows the player's Index plus the indices kept in indexList, one per label
 * in label_selects. ActionUI's RefreshWolfSelectTarget calls AddIndex and RemoveIndex. AddIndex
 * skips an index already present, and RemoveIndex skips one that is absent. Both hide every label,
 * then show label i with entry i in insertion order, and reposition the grid.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 狼人
/// </summary>
public class ActionWolfItem : ActionItemBase
{
    public UILabel label_Num;

    public UILabel[] label_selects;
    public UIGrid grid;
    public List<int> indexList = new List<int>();

    void Awake()
    {
        // Starts with every select label hidden, matching the empty indexList.
        for (int i = 0; i < label_selects.Length; i++) 
        {
            Utilities.SetActive(label_selects[i].gameObject, false);
        }
    }

    public override void SetPlayerItemInfo(BattlePlayerData playerInfo)
    {
        if (playerInfo == null)
        {
            return;
        }
        label_Num.text = string.Empty + playerInfo.Index;
        base.SetPlayerItemInfo(playerInfo);
    }

    public void AddIndex(int index)
    {
        // For example, AddIndex(4) then AddIndex(2) shows 4 and 2 in that order, and a second
        // AddIndex(4) changes nothing.
        if (!indexList.Contains(index))
        {
            indexList.Add(index);

            for (int i = 0; i < label_selects.Length; i++)
            {
                label_selects[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < indexList.Count; i++)
            {
                label_selects[i].gameObject.SetActive(true);
                label_selects[i].text = indexList[i].ToString();
            }

            grid.Reposition();
        }
    }

    public void RemoveIndex(int index)
    {
        if (indexList.Remove(index))
        {
            for (int i = 0; i < label_selects.Length; i++)
            {
                label_selects[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < indexList.Count; i++)
            {
                label_selects[i].gameObject.SetActive(true);
                label_selects[i].text = indexList[i].ToString();
            }

            grid.Reposition();
        }
    }
}
