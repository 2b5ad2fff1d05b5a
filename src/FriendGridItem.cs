/*
 * Base list cell for a friend. It keeps the FriendData it is given and shows that player's icon,
 * and subclasses add more fields through SetItemData.
 */
using UnityEngine;

public class FriendGridItem : ListItemBase
{
    public UITexture TexIcon;

    FriendData _friendData;

    public FriendData FriData
    {
        get { return _friendData; }
    }

    /// <summary>
    /// Data that is not FriendData is logged as an error and leaves the earlier data in place.
    /// </summary>
    public override void SetItemCellData(object data, UnityEngine.Component manager)
    {
        var friData = data as FriendData;
        if (friData != null)
        {
            _friendData = friData;
            SetItemData(friData);
        }
        else
        {
            GameDebug.LogError(" SetItemCellData FriendData Is  Null");
        }
    }

    public virtual void SetItemData(FriendData data)
    {
        GameIconNameTools.SetPlayerIcon(TexIcon, data, true);
    }
}
