/*
 * Holds the player's bullet-screen choices and converts them to and from network messages. For
 * each of the four option groups it stores the position of the chosen BarragePrototype within that
 * group's filtered table list. GetSelect turns those positions back into prototypes, and the cost
 * properties sum the chosen items by currency. Sending packs the four chosen prototype ids with
 * the text. A push looks the ids up again, decodes colour, seconds and size from itemParam, and
 * rebroadcasts them as a notification for the display area.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 弹幕模块
/// 发送：SendBulletScreen {msg, model, time, color, size}，后四项为所选 BarragePrototype 的 pid
/// 推送：PushBulletScreen 同样的字段，发给 BulletScreenDetail 显示（"game_bullet_screen_push"）
/// </summary>
public class BulletScreenModule : BaseObject
{
    /// <summary>
    /// 弹幕选项分组，即 BarragePrototype.itemType
    /// </summary>
    public enum EnumType
    {
        ShowModel = 0, // 显示方式
        ShowTime = 1, // 显示时间，itemParam 为秒数
        TxtColor = 2, // 文字颜色，itemParam 为 rrggbb
        TxtSize = 3, // 文字大小，itemParam 为字号
    }

    /// <summary>
    /// 显示方式，即 BarragePrototype.subType
    /// </summary>
    public enum EnumSubShowModel
    {
        Roll = 0, // 滚动
        Fixation = 1, // 固定
    }

    public enum EnumSubColor
    {
        Blue = 0,
        Gray = 1,
        Green = 2,
        Orange = 3,
        Purple = 4,
        Red = 5,
        Yellow = 6,
    }

    public enum EnumSubSize
    {
        Small = 0,
        Middle = 1,
        Large = 2,
    }

    public BulletScreenModule()
    {
        AutoRegisterToModuleManager = true;
        // Bullet screens start visible; only SetBulletScreenState changes this.
        IsShowBulletScreen = true;
    }

    public bool IsShowBulletScreen { get; private set; }

    /// <summary>
    /// 第一次发送时已经确认过花费
    /// </summary>
    public bool IsBuyTip { get; set; }

    /// <summary>
    /// 各组所选项在该组列表中的位置（下标为 EnumType），默认第一项
    /// </summary>
    private int[] selectIndexes = new int[4];

    /// <summary>
    /// These setters store a position directly with no range check; a position at or past the
    /// group's item count makes GetSelect return null for that group.
    /// </summary>
    public int IndexModel { set { selectIndexes[(int)EnumType.ShowModel] = value; } }
    public int IndexTime { set { selectIndexes[(int)EnumType.ShowTime] = value; } }
    public int IndexColor { set { selectIndexes[(int)EnumType.TxtColor] = value; } }
    public int IndexSize { set { selectIndexes[(int)EnumType.TxtSize] = value; } }

    /// <summary>
    /// 所选各项需要的金币
    /// </summary>
    public int NeedCoin
    {
        get { return GetNeedMoney(EnumMoneyType.Money); }
    }

    /// <summary>
    /// 所选各项需要的钻石
    /// </summary>
    public int NeedGold
    {
        get { return GetNeedMoney(EnumMoneyType.Gold); }
    }

    public void SetBulletScreenState(bool isShow)
    {
        IsShowBulletScreen = isShow;
        Singleton<MessageController>.Instance.SendNotification("game_bullet_screen_show", this);
    }

    public List<BarragePrototype> GetBulletScreenForTypes(EnumType type)
    {
        // Reads the whole barrage table and keeps the items of the given group in table order;
        // that order defines the positions stored in selectIndexes.
        List<BarragePrototype> list = PrototypeManager.Instance.GetPrototypeList<BarragePrototype>(TableIdDefine.TAB_BARRAGE);
        return list.FindAll(delegate(BarragePrototype item) { return item.itemType == (int)type; });
    }

    public BarragePrototype GetSelect(int type)
    {
        List<BarragePrototype> list = GetBulletScreenForTypes((EnumType)type);
        // For example, position 2 in a group of three items returns the third item, and position 3
        // returns null.
        int index = selectIndexes[type];
        if (index < list.Count)
        {
            return list[index];
        }
        return null;
    }

    public void SelectBullectType(BarragePrototype data)
    {
        // The position is recomputed from the table, so data must be an item of its group's list;
        // listeners of the money notification can then reread NeedCoin and NeedGold.
        selectIndexes[data.itemType] = GetBulletScreenForTypes((EnumType)data.itemType).IndexOf(data);
        Singleton<MessageController>.Instance.SendNotification("game_bullet_screen_money", this);
    }

    private int GetNeedMoney(EnumMoneyType coinType)
    {
        int money = 0;
        // Walks all four groups and sums only the items paid in the requested currency; for
        // example, a colour costing 10 Money and a size costing 5 Gold give NeedCoin 10 and
        // NeedGold 5.
        for (int type = (int)EnumType.ShowModel; type <= (int)EnumType.TxtSize; type++)
        {
            BarragePrototype data = GetSelect(type);
            if (data != null && data.coinType == (int)coinType)
            {
                money += data.coinNumber;
            }
        }
        return money;
    }

    #region 发送
    public void SendBullectScreen(string content)
    {
        JSONObject json = new JSONObject();
        json.AddField("msg", content);
        // Each group needs a valid selection before sending, because GetSelect returns null for a
        // position that is out of range.
        json.AddField("model", GetSelect((int)EnumType.ShowModel).PrototypeId);
        json.AddField("time", GetSelect((int)EnumType.ShowTime).PrototypeId);
        json.AddField("color", GetSelect((int)EnumType.TxtColor).PrototypeId);
        json.AddField("size", GetSelect((int)EnumType.TxtSize).PrototypeId);
        Singleton<GameNet>.Instance.Send(MessageID.SendBulletScreen, json);
    }
    #endregion

    #region 接收
    /// <summary>
    /// 发送的返回；弹幕本身随推送显示
    /// </summary>
    public void ProcessMsgSend(JSONObject data)
    {
        GameDebug.Log("发送弹幕返回 " + data);
    }

    public void ProcessMsgPush(JSONObject data)
    {
        string content = Utilities.TryReadJsonString("msg", data);
        BarragePrototype model = GetPrototype("model", data);
        BarragePrototype time = GetPrototype("time", data);
        BarragePrototype color = GetPrototype("color", data);
        BarragePrototype size = GetPrototype("size", data);
        // itemParam is read as hex rrggbb; for example, "ff8000" gives r 1, g about 0.502 and b 0,
        // and alpha stays 1.
        int rgb = int.Parse(color.itemParam, NumberStyles.HexNumber);
        Color textColor = new Color(((rgb >> 16) & 0xff) / 255f, ((rgb >> 8) & 0xff) / 255f, (rgb & 0xff) / 255f);
        // BulletScreenDetailItem 的显示类型：2 固定，其他滚动
        int type = model.subType == (int)EnumSubShowModel.Fixation ? 2 : 1;
        // The trailing arguments follow the order BulletScreenDetail reads them: colour, seconds,
        // font size and display type.
        Singleton<MessageController>.Instance.SendNotification("game_bullet_screen_push", this, content,
            textColor, float.Parse(time.itemParam, CultureInfo.InvariantCulture), int.Parse(size.itemParam), type);
    }

    private BarragePrototype GetPrototype(string key, JSONObject data)
    {
        // Reads the integer id stored under key and asks PrototypeManager for the matching barrage
        // prototype.
        return PrototypeManager.Instance.GetPrototype<BarragePrototype>(Utilities.TryReadJsonInt(key, data));
    }
    #endregion
}
