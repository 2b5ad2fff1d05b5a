/*
 * One camp block on the record detail screen. It adds a player item for each identity in the map
 * and then derives the block's bottom edge from the grid's row count.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameRecordCamp : MonoBehaviour
{
    public UIGrid Grid;
    public UILabel LabCampName;
    public UILabel LabResult;

    float _itemHeight;

    public void SetItemData(string campName, string result, Dictionary<int, GameIdentityData> map, GameObject prefab)
    {
        LabCampName.text = campName;
        LabResult.text = result;
        foreach (KeyValuePair<int, GameIdentityData> kvp in map)
        {
            GameObject go = NGUITools.AddChild(Grid.gameObject, prefab);
            GameRecordPlayerItem item = go.GetComponent<GameRecordPlayerItem>();
            item.SetItemData(kvp.Value);
        }

        // Row count by rounding up. Example: 7 players with maxPerLine 4 give 7 / 4 = 1, plus 1
        // for the remainder, for 2 rows.
        int line = map.Count / Grid.maxPerLine;
        if (map.Count % Grid.maxPerLine != 0)
        {
            line += 1;
        }
        // Example: a grid at y = -60 with cellHeight 100 and 2 rows gives -260, the y value below
        // the last row.
        _itemHeight = Grid.transform.localPosition.y - line * Grid.cellHeight;
        Grid.Reposition();
    }
    public int GetItemHeight()
    {
        return (int)_itemHeight;
    }
}
