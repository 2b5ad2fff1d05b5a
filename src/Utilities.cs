/*
 * Shared helpers for Unity/NGUI UI setup, text length and number formatting, level lookup, money
 * checks and tolerant JSON reading. The JSON readers put defaults in place of absent fields: -1,
 * an empty string or an empty collection, and numeric strings are parsed into ints. SetListData is
 * the common way to reuse pooled row components for a data list. Several helpers read live state
 * from PlayerModule, UIManager and PrototypeManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通用工具类
/// </summary>
public static class Utilities
{
    #region UI

    /// <summary>
    /// 设置显示隐藏，对象为空时不处理
    /// </summary>
    public static void SetActive(GameObject go, bool active)
    {
        if (go != null)
        {
            go.SetActive(active);
        }
    }

    /// <summary>
    /// 设置对象及其所有子对象的层；对象为空（如还没显示过的提示）时不处理
    /// </summary>
    public static void SetLayer(this GameObject go, int layer)
    {
        if (go == null)
        {
            return;
        }
        go.layer = layer;
        foreach (Transform child in go.transform)
        {
            // The recursion visits every descendant, not just the direct children.
            SetLayer(child.gameObject, layer);
        }
    }

    /// <summary>
    /// 按数据顺序填充列表：复用已有条目，不够时通过getItem创建，多余的条目隐藏
    /// </summary>
    public static void SetListData<TItem, TData>(List<TItem> items, List<TData> datas, Func<TItem> getItem, Action<TItem, TData> setData) where TItem : Component
    {
        for (int i = 0; i < datas.Count; i++)
        {
            TItem item;
            if (i < items.Count)
            {
                item = items[i];
            }
            else
            {
                // getItem is called only when the pool is too short, and new items are appended,
                // so the pool grows to the largest data count seen and does not shrink.
                item = getItem();
                items.Add(item);
            }
            SetActive(item.gameObject, true);
            setData(item, datas[i]);
        }

        // Surplus items stay in the list, only deactivated, ready for the next call.
        for (int i = datas.Count; i < items.Count; i++)
        {
            SetActive(items[i].gameObject, false);
        }
    }

    /// <summary>
    /// 下拉列表：每项显示数据的ToString()，数据存为该项的data，并选中第一项
    /// </summary>
    public static void SetPopListData(UIPopupList pop, List<object> list)
    {
        pop.Clear();
        foreach (object item in list)
        {
            pop.AddItem(item.ToString(), item);
        }
        pop.keepValue = true;
        // The list needs at least one entry, because its first item is selected.
        pop.Set(list[0].ToString(), true);
    }

    /// <summary>
    /// 玩家自己的名字显示为绿色，其他玩家为白色
    /// </summary>
    public static void SetLabMineNameColor(UILabel label, int roleId)
    {
        if (roleId == PlayerModule.Instance.Role.RoleID)
        {
            label.color = new Color(83f / 255f, 230f / 255f, 156f / 255f);
        }
        else
        {
            label.color = Color.white;
        }
    }

    /// <summary>
    /// 身份牌图片
    /// </summary>
    public static Texture GetIdentityCardTexture(EnumPlayerIdentity identity)
    {
        return UIManager.Instance.GetIcon("identity/" + GameIconNameTools.GetIdentityName(identity));
    }

    /// <summary>
    /// 创建UI上显示的模型
    /// </summary>
    public static GameObject CreateUIModel(string path)
    {
        GameObject model = ResourcesManager.Instance.ResourcesLoadInstance(path);
        ChangeUIModelShader(model);
        return model;
    }

    /// <summary>
    /// 重新查找模型材质上的Shader
    /// </summary>
    public static void ChangeUIModelShader(GameObject model)
    {
        Renderer[] renderers = model.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            // sharedMaterials is edited, so the shader change reaches every renderer that shares
            // those materials.
            Material[] materials = renderers[i].sharedMaterials;
            for (int j = 0; j < materials.Length; j++)
            {
                if (materials[j] != null && materials[j].shader != null)
                {
                    materials[j].shader = Shader.Find(materials[j].shader.name);
                }
            }
        }
    }

    #endregion

    #region 文字与计算

    /// <summary>
    /// 文字长度是否在限制内：中文等宽字符算2，其他算1
    /// </summary>
    public static bool CalclateTextSize(string text, int maxSize)
    {
        int size = 0;
        foreach (char c in text)
        {
            // Example: "狼人ab" counts 2+2+1+1 = 6, so it passes with maxSize 6 and fails with 5.
            size += c > 127 ? 2 : 1;
        }
        return size <= maxSize;
    }

    /// <summary>
    /// 显示金钱：一万及以上以“万”为单位
    /// </summary>
    public static string ShowLongMoney(int money)
    {
        if (money >= 10000)
        {
            // Example: 12345 becomes 1.2345, which the "0.#" format turns into "1.2万"; 10000 gives
            // "1万".
            return (money / 10000f).ToString("0.#") + "万";
        }
        return money.ToString();
    }

    /// <summary>
    /// 秒数转为 时:分:秒
    /// </summary>
    public static string SecondConvertTime(int seconds)
    {
        // Hours do not wrap at 24: 90061 seconds gives "25:01:01".
        return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
    }

    /// <summary>
    /// 时间戳（秒）转为本地时间
    /// </summary>
    public static DateTime GetTime(int unixSeconds)
    {
        // The value is read as seconds since the Unix epoch in UTC and then converted to the
        // device's local time zone.
        return DateTimeOffset.FromUnixTimeSeconds(unixSeconds).LocalDateTime;
    }

    /// <summary>
    /// 比例 0~1
    /// </summary>
    public static float GetRate(int value, int max)
    {
        // A zero or negative max returns 0 instead of dividing. Otherwise the ratio is clamped:
        // 150 of 100 gives 1, and -5 of 100 gives 0.
        if (max <= 0)
        {
            return 0f;
        }
        return Mathf.Clamp((float)value / max, 0f, 1f);
    }

    public static string Format(string format, params object[] args)
    {
        return string.Format(format, args);
    }

    public static List<string> SplitString(string text, char separator)
    {
        return new List<string>(text.Split(separator));
    }

    /// <summary>
    /// 经验对应的等级：等级表中第一个经验上限大于当前经验的等级，满级时为最后一级
    /// </summary>
    public static LevelPrototype GetLevelPrototype(int exp)
    {
        // The table is walked in list order, so it must be sorted by rising exp. With caps 100,
        // 300 and 600, exp 250 stops at the 300 row, exp 300 moves on to the 600 row, and exp 600
        // or more runs off the end and keeps the 600 row. An empty table returns null.
        List<LevelPrototype> list = PrototypeManager.Instance.GetPrototypeList<LevelPrototype>(TableIdDefine.TAB_LEVEL);
        LevelPrototype proto = null;
        for (int i = 0; i < list.Count; i++)
        {
            proto = list[i];
            if (proto.exp > exp)
            {
                break;
            }
        }
        return proto;
    }

    #endregion

    #region 金钱

    /// <summary>
    /// 钱是否够：不够时提示并返回false
    /// </summary>
    public static bool MoneyBuyTips(int priceType, int price)
    {
        RoleInfo role = PlayerModule.Instance.Role;
        // Only EnumMoneyType.Gold is checked against role.Gold with the diamond-shortage tip.
        // Every other price type is checked against role.Money with the gold-coin tip.
        if (priceType == (int)EnumMoneyType.Gold)
        {
            if (role.Gold < price)
            {
                UIPanelManager.Instance.OpenMessageTips("钻石不足", 3f);
                return false;
            }
        }
        else if (role.Money < price)
        {
            UIPanelManager.Instance.OpenMessageTips("金币不足", 3f);
            return false;
        }
        return true;
    }

    #endregion

    #region JSON读取（不返回null）

    /// <summary>
    /// 没有该字段时返回-1
    /// </summary>
    public static int TryReadJsonInt(string key, JSONObject data)
    {
        // The same -1 stands for a missing field, an unparseable string and a real -1 value, so
        // callers cannot tell these apart.
        JSONObject field = data.GetField(key);
        if (field == null)
        {
            return -1;
        }
        return JsonToInt(field);
    }

    /// <summary>
    /// 没有该字段时返回空字符串，数字按文字返回
    /// </summary>
    public static string TryReadJsonString(string key, JSONObject data)
    {
        JSONObject field = data.GetField(key);
        // A JSON null counts as a missing field. Non-string values return their JSON text, for
        // example 12 gives "12".
        if (field == null || field.IsNull)
        {
            return string.Empty;
        }
        if (field.IsString)
        {
            return field.str;
        }
        return field.ToString();
    }

    public static List<int> TryReadJsonListInt(string key, JSONObject data)
    {
        List<int> list = new List<int>();
        JSONObject field = data.GetField(key);
        // A missing or non-array field gives an empty list. Each element goes through JsonToInt,
        // so a non-numeric string becomes -1.
        if (field != null && field.IsArray)
        {
            foreach (JSONObject item in field.list)
            {
                list.Add(JsonToInt(item));
            }
        }
        return list;
    }

    /// <summary>
    /// 读取 {"键":值} 形式的整数表
    /// </summary>
    public static Dictionary<int, int> TryReadJsonIntMap(string key, JSONObject data)
    {
        Dictionary<int, int> map = new Dictionary<int, int>();
        JSONObject field = data.GetField(key);
        if (field != null && field.IsObject)
        {
            for (int i = 0; i < field.keys.Count; i++)
            {
                // Keys must parse as ints because int.Parse is used, and keys and list are paired
                // by the same index. Example: {"3":5,"7":"2"} gives 3→5 and 7→2.
                map[int.Parse(field.keys[i])] = JsonToInt(field.list[i]);
            }
        }
        return map;
    }

    public static List<T> TryReadJsonList<T>(string key, JSONObject data) where T : IReadJsonData, new()
    {
        List<T> list = new List<T>();
        JSONObject field = data.GetField(key);
        if (field != null && field.IsArray)
        {
            foreach (JSONObject item in field.list)
            {
                // Each element gets a fresh T from its parameterless constructor, which is then
                // filled by its own ReadData.
                T t = new T();
                t.ReadData(item);
                list.Add(t);
            }
        }
        return list;
    }

    /// <summary>
    /// 数字或数字文字转为整数，不能转换时为-1
    /// </summary>
    private static int JsonToInt(JSONObject value)
    {
        if (value.IsString)
        {
            int result;
            return int.TryParse(value.str, out result) ? result : -1;
        }
        // Non-string values are read from the integer field i and cast to int.
        return (int)value.i;
    }

    #endregion
}
