/*
 * One shop category block that creates an item from the prefab for each ShopData under its grid.
 * It lays the grid out and then stretches the background to cover the number of rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopGroup : MonoBehaviour
{ 
    public UISprite SprBg;
    public UILabel LabTitleName;
    public UISprite SprTitleIcon;
    public UIGrid Grid;

    public void SetItemData(List<ShopData> list, GameObject prefab)
    {
        foreach (ShopData data in list)
        {
            GameObject obj = NGUITools.AddChild(Grid.gameObject, prefab);
            ShopGroupItem ui = obj.GetComponent<ShopGroupItem>();
            ui.SetItemData(data);
        }
        Grid.Reposition();

        // Rounds up to whole rows: 7 items at 3 per line give 2 rows with remainder 1, so 3 rows.
        // With a cell height of 120 the height is 120*3+100 = 460.
        int row = list.Count / Grid.maxPerLine;
        if (list.Count % Grid.maxPerLine != 0)
            row++;
        SprBg.height = (int)Grid.cellHeight*row + 100;
    }
}
