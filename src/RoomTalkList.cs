/*
 * Speaking-order strip for a room. RefreshTalk stores the talk list, has it refresh its players
 * against the room, and maps each RoomTalkData onto a reused MicOrderItem row in order.
 * RefreshTime shows the whole seconds left until the list's StopTime, and PlayTween animates the
 * rows whose entry is marked as talking. Both read the data that RefreshTalk last stored, and
 * neither schedules itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 房间准备阶段的发言顺序：按顺序显示发言玩家，当前发言者播放动画，并显示剩余发言时间
/// </summary>
public class RoomTalkList : MonoBehaviour
{
    public UIGrid Grid;
    public UILabel LabTime;

    GameObject _prefabItem;
    RoomTalkListData _data;
    List<RoomTalkData> _listTalk = new List<RoomTalkData>();
    readonly List<MicOrderItem> _listItem = new List<MicOrderItem>();

    void Awake()
    {
        _prefabItem = ResourcesManager.Instance.ResourcesLoad("Prefabs/UI/Control/speakOrder_cellItem") as GameObject;
    }

    /// <summary>
    /// data 为空（房间还没有发言列表）时列表为空
    /// </summary>
    public void RefreshTalk(RoomTalkListData data, RoomData room)
    {
        _data = data;
        // A fresh empty list is assigned first, so a null data hides every existing row.
        _listTalk = new List<RoomTalkData>();
        if (data != null)
        {
            data.RefreshPlayer(room);
            _listTalk = data.ListPlayers;
        }
        // Rows are reused by index and extra rows are hidden, so _listItem[i] matches _listTalk[i]
        // for every talk entry; PlayTween relies on this.
        Utilities.SetListData(_listItem, _listTalk, EventGetItem, EventSetData);
        Grid.Reposition();
        RefreshTime();
    }

    /// <summary>
    /// 每秒刷新当前发言者的剩余时间
    /// </summary>
    public void RefreshTime()
    {
        if (_data == null || _data.CurrentIndex <= 0)
        {
            LabTime.text = string.Empty;
            return;
        }
        // The seconds are truncated toward zero and then clamped at 0: 4.7 seconds left shows
        // "4秒", and a StopTime already passed shows "0秒".
        int time = (int)(_data.StopTime - DateTime.Now).TotalSeconds;
        if (time < 0)
        {
            time = 0;
        }
        LabTime.text = time + "秒";
    }

    /// <summary>
    /// 当前发言者播放动画
    /// </summary>
    public void PlayTween()
    {
        for (int i = 0; i < _listTalk.Count; i++)
        {
            if (_listTalk[i].IsTalk)
            {
                _listItem[i].PlayTween();
            }
        }
    }

    private void EventSetData(MicOrderItem item, RoomTalkData data)
    {
        item.InitData(data.PlayerData);
    }

    private MicOrderItem EventGetItem()
    {
        GameObject go = NGUITools.AddChild(Grid.gameObject, _prefabItem);
        return go.GetComponent<MicOrderItem>();
    }
}
