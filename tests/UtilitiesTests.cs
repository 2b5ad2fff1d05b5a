using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UtilitiesTests
{
    #region JSON readers

    [Fact]
    public void JsonReaders_AbsentField_AnswerMinusOneOrEmptyNeverNull()
    {
        PlayerLoop.Reset();
        // None of the fields read below exist here, so each reader must fall back to its default.
        JSONObject data = new JSONObject("{\"other\":1}");

        Assert.Equal(-1, Utilities.TryReadJsonInt("target", data));
        Assert.Equal("", Utilities.TryReadJsonString("msg", data));
        Assert.Empty(Utilities.TryReadJsonListInt("dieList", data));
        Assert.Empty(Utilities.TryReadJsonIntMap("voteMap", data));
        Assert.Empty(Utilities.TryReadJsonList<RoleHistoryData>("roleHistorys", data));
    }

    [Fact]
    public void JsonList_ReadsEachItemThroughReadData()
    {
        PlayerLoop.Reset();
        JSONObject data = new JSONObject("{\"roleHistorys\":[{\"historyID\":7,\"roleID\":3},{\"historyID\":8}]}");

        List<RoleHistoryData> list = Utilities.TryReadJsonList<RoleHistoryData>("roleHistorys", data);

        Assert.Equal(2, list.Count);
        Assert.Equal(7, list[0].HistoryId);
        Assert.Equal(3, list[0].RoleID);
        Assert.Equal(8, list[1].HistoryId);
        // The second item has no roleID, so it gets the same -1 default as TryReadJsonInt.
        Assert.Equal(-1, list[1].RoleID);
    }

    #endregion

    #region money

    /// <summary>The player holds 100 coins (type 1) and 5 diamonds (type 2).</summary>
    [Theory]
    [InlineData(1, 100, true)]
    [InlineData(1, 101, false)]
    [InlineData(2, 5, true)]
    [InlineData(2, 6, false)]
    public void MoneyBuyTips_RefusesWithTipWhenShort(int priceType, int price, bool expected)
    {
        PlayerLoop.Reset();
        GameObject boot = new GameObject("Game");
        // The object stays inactive until mainUICamera is set, because Unity defers Awake until
        // activation.
        boot.SetActive(false);
        Game game = boot.AddComponent<BareGame>();
        game.mainUICamera = new GameObject("UICamera").AddComponent<UICamera>();
        boot.SetActive(true);
        // Swaps in a fresh PlayerModule holding 100 coins and 5 of "gold", which the price types
        // treat as diamonds.
        ModuleManager.Instance.UnRegisterModule(typeof(PlayerModule).ToString());
        PlayerModule player = new PlayerModule();
        player.Load();
        player.UpdateRoleInfo(new JSONObject("{\"roleGame\":{\"coin\":\"100\",\"gold\":\"5\"}}"));

        Assert.Equal(expected, Utilities.MoneyBuyTips(priceType, price));

        // The tip is looked for under the UI camera; no tip means the purchase was allowed.
        MessageTips tip = game.mainUICamera.gameObject.GetComponentInChildren<MessageTips>();
        Assert.Equal(expected, tip == null);
        if (tip != null)
            Assert.Equal(priceType == 1 ? "金币不足" : "钻石不足", tip.label_Text.text);
    }

    /// <summary>The boot object without the full game start (tables, modules, scenes).</summary>
    private class BareGame : Game
    {
        /// <summary>
        /// An empty OnLoad keeps the start-up from loading tables, modules and scenes.
        /// </summary>
        protected override void OnLoad()
        {
        }
    }

    #endregion

    #region text

    /// <summary>The create-role name rule "最多10个字": a Chinese character counts 2 against 20.</summary>
    [Theory]
    [InlineData("狼人杀狼人杀狼人杀狼", true)]
    [InlineData("狼人杀狼人杀狼人杀狼人", false)]
    [InlineData("abcdefghijklmnopqrst", true)]
    [InlineData("狼人杀狼人杀狼人abcde", false)]
    public void CalclateTextSize_NameLimit(string name, bool within)
    {
        // Ten Chinese characters count 10×2 = 20, which is within 20, and eleven count 22. Eight
        // Chinese characters plus five letters count 16+5 = 21, which is over.
        PlayerLoop.Reset();
        Assert.Equal(within, Utilities.CalclateTextSize(name, 20));
    }

    /// <summary>
    /// At font size 20 the expected values match 10 per letter and 20 per Chinese character: "ab"
    /// uses 20 of 50 and leaves 30, and "ab狼" uses 40 and leaves 10.
    /// </summary>
    [Theory]
    [InlineData("ab狼人杀", 50, new[] { "ab狼", "人杀" }, 10)]
    [InlineData("ab", 50, new[] { "ab" }, 30)]
    public void FontUtility_SubString_GivesFittingPartThenRest(string text, int surplus, string[] parts, int left)
    {
        PlayerLoop.Reset();
        UILabel label = new GameObject("label").AddComponent<UILabel>();
        label.fontSize = 20;

        int surplusLeft;
        List<string> list = FontUtility.SubString(text, 1, surplus, out surplusLeft, label);

        Assert.Equal(parts, list);
        Assert.Equal(left, surplusLeft);
    }

    #endregion
}
