/*
 * Covers the capsule machine side of the Game scene: tokens bought in the shop, loaded by tapping
 * a token object and spent by pulling the lever, which drops a capsule into the tray. Pull queues
 * one roll for the rarity draw, Open taps the tray and then the capsule, and Capsules reads back
 * the quality of each capsule still in the scene. Across tests the draw takes a roll r from 0 to
 * 99 and walks the token's percentages in order, so rarities at 0% are skipped. Start is shared
 * with ClawTests and turns the tutorial off.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Game scene's token shop, capsule machine, opening, tutorial, collection and reset (jobs 7, 8, 9, 11, 12, 13).</summary>
public class GameTests
{
    internal static void Start(params (string, int)[] prefs)
    {
        // TutorialCompleted is appended after the caller's prefs and set last, so every test that
        // uses Start skips the tutorial.
        Play.Start("Game", prefs.Append(("TutorialCompleted", 1)).ToArray());
    }

    /// <summary>Loads the capsule machine with the token, forces the roll r, pulls the lever and waits for the capsule.</summary>
    private static void Pull(string token, int r)
    {
        Play.Do("tap " + token);
        // Queued after the token tap and before the lever, so it is still waiting when the lever
        // draws the rarity.
        Play.Rolls(r);
        // 2.1 s covers the machine running and the capsule dropping into the tray.
        Play.Do("tap MachineLever", "wait 2.1");
    }

    /// <summary>
    /// The tray has to be tapped first to bring a capsule up, and only then can that capsule be
    /// tapped open.
    /// </summary>
    private static void Open() { Play.Do("tap Tray", "tap Capsule(Clone)"); }

    private static int[] Capsules()
    {
        return Engine.SceneObjects().Where(go => go.name == "Capsule(Clone)").Select(go => go.GetComponent<Capsule>().GetQuality()).ToArray();
    }

    /// <summary>
    /// Page arrows are dimmed to alpha 0.5 at an end of the collection and show 1 otherwise.
    /// </summary>
    private static float Alpha(string name) { return Host.Find(name).GetComponent<Image>().color.a; }

    [Fact]
    public void TokenShopSellsTokensForCoins()
    {
        Start();
        // Money starts at 100 and BuyToken1 leaves 25, so that token costs 75 and the second
        // purchase is refused for lack of coins.
        Play.Do("click ShopButton", "click BuyToken1", "click BuyToken2");
        Assert.True(Play.Printed("ad: shop"));
        Assert.Equal("25", Play.Text("Money"));
        Assert.Equal("x1", Play.Text("TokenCount1"));
        Assert.Equal("x0", Play.Text("TokenCount2"));
        Play.Do("click ShopBackButton");
        Assert.True(Play.Shown("GamePanel"));
        // Token 1 is the rare token, so its count shows on the game panel once the shop closes.
        Assert.Equal("1", Play.Text("RareCount"));
        Assert.Equal(1, PlayerPrefs.GetInt("rareTokens"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CapsuleMachineDropsACapsuleOfTheDrawnRarity()
    {
        Start();
        Pull("CommonToken", 95); // common token: 60 common, 30 uncommon, 9 rare, 1 legendary
        // Five common tokens at the start, one loaded into the machine.
        Assert.Equal("4", Play.Text("CommonCount"));
        Assert.True(Play.Printed("sound: machineActivate") && Play.Printed("sound: capsuleDrop"));
        // With 60/30/9/1 the roll 95 falls past 60 + 30 = 90 and before 99, so the capsule is
        // rare, quality 2.
        Assert.Equal(new[] { 2 }, Capsules());
        Assert.Equal("Insert token", Play.Text("MachineText"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TrayGivesTheFirstCapsuleToOpen()
    {
        Start();
        Pull("CommonToken", 0);
        // Roll 0 gives a common capsule and roll 99 a legendary one; the tray hands out the first
        // of them.
        Pull("CommonToken", 99);
        Play.Do("tap Tray");
        // While a capsule is being opened the token objects cannot be tapped.
        Assert.False(Host.Tappable(Host.Find("CommonToken")));
        Play.Do("tap Capsule(Clone)");
        Assert.Equal("Common", Play.Text("MonsterQuality"));
        // The item's index is found from the shown monster name, because the count pref is keyed
        // by that index.
        int id = System.Array.FindIndex(ItemList.instance.items, item => item.name == Play.Text("MonsterName"));
        Assert.Equal(1, PlayerPrefs.GetInt("itemCount" + id));
        Play.Do("click ContinueButton");
        Assert.True(Play.Shown("GamePanel"));
        // Only the legendary capsule from the second pull is left in the scene.
        Assert.Equal(new[] { 3 }, Capsules());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TutorialPausesTheGameUntilItsStepIsClosed()
    {
        Play.Start("Game");
        Play.Do("wait 0.5");
        Assert.True(Play.Shown("Tutor0"));
        // Time stops at 0.02 while Tutor0 is shown, even though 0.5 s of waiting has passed.
        Assert.Equal(0.02f, Time.time, 3);
        Play.Do("click Tutor0", "wait 0.5");
        Assert.False(Play.Shown("Tutor0"));
        Assert.True(Time.time > 0.5f);
        Pull("CommonToken", 0);
        Assert.True(Play.Shown("Tutor0"));
        // Since the tutorial is still running, the pull brings up another tutorial step and
        // timeScale drops to 0.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void CollectionShowsSellsAndTurnsItems()
    {
        Start(("itemCount0", 2), ("legendaryTokens", 1));
        // Any roll from 60 up draws a legendary capsule from the legend token, and 99 is one of
        // them.
        Pull("LegendToken", 99);
        Open();
        // The collection opens on the page that holds the new item.
        Play.Do("click ViewInCollectionButton", "wait 0.1");
        Assert.Equal("Goldfang", Play.Text("SlotName1"));
        Assert.Equal("x1", Play.Text("SlotCount1"));
        // On the first page Slot1's item has none owned, so its button cannot be pressed.
        Play.Do("click PrevArrow", "click PrevArrow", "click Slot1");
        Assert.True(Play.Printed("Slot1 cannot be pressed"));
        Play.Do("click Slot0");
        Assert.Equal("x2", Play.Text("PreviewCount"));
        // Two copies come from the itemCount0 pref; one copy sells for 5.
        Assert.Equal("Sell:5 G", Play.Text("PreviewCost"));
        Transform stand = Host.Find("stand (1)").transform;
        Play.Do("drag RotateArea 40");
        Assert.NotEqual(0f, stand.eulerAngles.z);
        Play.Do("click SellButton");
        // 100 + 5 = 105, and one copy is taken off the count.
        Assert.Equal("105", Play.Text("Money"));
        Assert.Equal("x1", Play.Text("PreviewCount"));
        Play.Do("click ClosePreviewButton");
        // Closing the preview turns the stand back to 0.
        Assert.Equal(0f, stand.eulerAngles.z);
        Assert.Equal("x1", Play.Text("SlotCount0"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ResetWipesProgressAndShowsItsAdOnce()
    {
        Start(("money", 7), ("itemCount3", 4));
        Play.Do("click ResetButton", "wait 0.1");
        // The scene loads twice, at the start and again after the reset; the reset ad shows once.
        Assert.Equal(2, Engine.Log.Count(line => line == "scene: Game"));
        Assert.Equal(1, Engine.Log.Count(line => line == "ad: reset"));
        // The wiped prefs bring back the defaults: 100 money, no items and the tutorial.
        Assert.Equal("100", Play.Text("Money"));
        Assert.Equal(0, ItemList.instance.items[3].count);
        Assert.True(Play.Shown("Tutor0"));
        // Starting again without Play.Start keeps the prefs, and the reset ad does not come back.
        Host.Start("Game");
        Assert.False(Play.Printed("ad: reset"));
    }

    [Fact]
    public void TokenIsRefusedWhenNoneLoadedOrTheTrayIsFull()
    {
        Start();
        // No rare or legend tokens are owned at the start, so these taps load nothing and play no
        // insert sound.
        Play.Do("tap RareToken", "tap LegendToken");
        Assert.False(Play.Printed("sound: tokenInsert"));
        // Only one token can be loaded at a time, so the second tap is refused: 5 - 1 = 4.
        Play.Do("tap CommonToken", "tap CommonToken");
        Assert.Equal("4", Play.Text("CommonCount"));
        Play.Do("tap MachineLever", "wait 2.1");
        Pull("CommonToken", 0);
        Pull("CommonToken", 0);
        // With three capsules in the tray it is full, so the tap is refused and the count stays at
        // 2.
        Play.Do("tap CommonToken");
        Assert.Equal("2", Play.Text("CommonCount"));
        Open();
        // Opening one capsule frees a place in the tray, so the next token is accepted.
        Play.Do("click ContinueButton", "tap CommonToken");
        Assert.Equal("1", Play.Text("CommonCount"));
    }

    [Fact]
    public void RarityAtZeroPercentIsNeverDrawn()
    {
        Start(("legendaryTokens", 3));
        Pull("LegendToken", 0); // legend token: 0 common, 0 uncommon, 60 rare, 40 legendary
        Pull("LegendToken", 59);
        Pull("LegendToken", 60);
        // Roll 0 skips the 0% common and uncommon and gives rare; 59 is the last rare; 60 is the
        // first legendary.
        Assert.Equal(new[] { 2, 2, 3 }, Capsules());
    }

    [Fact]
    public void ContinueShowsNoMoneyOnlyWhenNoTokenCanBeBought()
    {
        // After the pull no token is left and 24 is short of the 25 a common token costs, so the
        // no-money panel shows.
        Start(("commonTokens", 1), ("money", 24));
        Pull("CommonToken", 0);
        Open();
        Play.Do("click ContinueButton");
        Assert.True(Play.Shown("NoMoneyPanel"));
        Play.Do("click NoMoneyShopButton");
        Assert.True(Play.Shown("TokenShopPanel"));
        // With 25 a token can still be bought, so play goes on.
        Start(("commonTokens", 1), ("money", 25));
        Pull("CommonToken", 0);
        Open();
        Play.Do("click ContinueButton");
        Assert.True(Play.Shown("GamePanel"));
    }

    [Fact]
    public void CollectionPagesStopAtTheEnds()
    {
        Start();
        // On the first page PrevArrow does nothing and stays dimmed.
        Play.Do("click CollectionButton", "click PrevArrow");
        Assert.Equal("Blobby", Play.Text("SlotName0"));
        Assert.Equal(0.5f, Alpha("PrevArrow"));
        // Three pages on is the last page; it is only partly filled, so Slot2 is hidden and
        // NextArrow is dimmed.
        Play.Do("click NextArrow", "click NextArrow", "click NextArrow");
        Assert.Equal("Frostbite", Play.Text("SlotName0"));
        Assert.False(Play.Shown("Slot2"));
        Assert.Equal(0.5f, Alpha("NextArrow"));
        Assert.Equal(1f, Alpha("PrevArrow"));
    }

    [Fact]
    public void SellingTheLastCopyClosesTheView()
    {
        Start(("itemCount9", 1));
        // Four slots a page put item 9 on page 2, slot 1 (2 × 4 + 1 = 9).
        Play.Do("click CollectionButton", "click NextArrow", "click NextArrow", "click Slot1", "click SellButton");
        // The only copy sells for 100, so 100 + 100 = 200, and with none left the preview closes.
        Assert.Equal("200", Play.Text("Money"));
        Assert.False(Play.Shown("PreviewPanel"));
        Assert.Equal("x0", Play.Text("SlotCount1"));
        Assert.Equal(0, PlayerPrefs.GetInt("itemCount9"));
        Assert.Empty(Engine.Exceptions);
    }
}
