/*
 * Contract for a list row that holds arbitrary data, knows its index, position, visibility and
 * size, and receives its data through SetItemCellData.
 */
using UnityEngine;

/// <summary>
/// 列表条目
/// </summary>
public interface IListItem
{
    object Data { get; set; }
    int ItemIndex { get; set; }
    Vector3 Position { get; set; }
    bool Visible { get; set; }
    float Width { get; }
    float Height { get; }
    void SetItemCellData(object data, Component manager = null);
}
