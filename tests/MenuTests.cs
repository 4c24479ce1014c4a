/*
 * Exercises the Menu scene: panel switching, the machine shop with its buy, select and
 * bonus-upgrade tab, and the mission list that leads to the Mission scene. State lives in
 * PlayerPrefs, and Pref reads it with -1 as the default so an assertion can tell an unset key from
 * a saved 0. Restarting with Host.Start instead of Play.Start keeps the prefs, which checks that
 * shop choices last. The shop holds three machines and browsing wraps at both ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The Menu scene: main menu, machine shop, mission list (jobs 1, 2, 3).</summary>
public class MenuTests
{
    private static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }

    [Fact]
    public void MainMenuHidesLoadingSwitchesPanelsAndPlays()
    {
        // A preset selectedMission shows that Play keeps the saved choice and does not reset it.
        Play.Start("Menu", ("selectedMission", 4));
        Assert.True(Play.Shown("LoadingPanel"));
        Play.Do("wait 0.02");
        Assert.False(Play.Shown("LoadingPanel"));
        Play.Do("click ShopButton");
        Assert.True(Play.Shown("ShopPanel") && !Play.Shown("MainPanel"));
        Play.Do("click CloseShopButton", "click MissionsButton");
        // The mission panel opens over the main panel, which stays shown.
        Assert.True(Play.Shown("MissionPanel") && Play.Shown("MainPanel") && !Play.Shown("ShopPanel"));
        Play.Do("click CloseMissionsButton");
        Assert.False(Play.Shown("MissionPanel"));
        Play.Do("click PlayButton");
        Assert.True(Play.Printed("event: Shop") && Play.Printed("event: Close Shop") && Play.Printed("event: Tap Play Game MM"));
        Assert.True(Play.Printed("scene: Mission"));
        // Mission is build index 1; Menu is 0.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(4, Pref("selectedMission"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ShopBuysSelectsAndUpgradesKeptInPrefs()
    {
        Play.Start("Menu", ("money", 3000));
        // Two Next clicks reach machine 2; buying it from 3000 leaves 500, so it costs 2500, and
        // it is selected at once, which hides both Buy and Select.
        Play.Do("wait 0.02", "click ShopButton", "click NextButton", "click NextButton", "click BuyButton");
        Assert.Equal("500", Play.Text("Money"));
        Assert.True(Play.Shown("Machine2") && !Play.Shown("BuyButton") && !Play.Shown("SelectButton"));
        Assert.True(Pref("itemBuyed2") == 1 && Pref("selectedItem") == 2 && Play.Printed("ad: machinebuy"));
        // Next wraps from machine 2 back to machine 0.
        Play.Do("click NextButton", "click SelectButton");
        Assert.Equal(0, Pref("selectedItem"));
        Play.Do("click Tab1", "click UpgradeButton1");
        // Level 1 of bonus 1 costs 100 (500 - 100 = 400), and the next level's price shows as 150.
        Assert.True(Pref("bonusLvl1") == 1 && Play.Text("BonusPrice1") == "150" && Play.Text("Money") == "400");
        Assert.True(Play.Printed("ad: upgrade"));
        Host.Start("Menu");
        // Previous wraps from machine 0 to machine 2, which is now bought but not selected, so
        // Select shows.
        Play.Do("click ShopButton", "click PreviousButton");
        Assert.True(Play.Shown("Machine2") && !Play.Shown("BuyButton") && Play.Shown("SelectButton"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MissionListPlaysAnOpenMissionOnly()
    {
        // A saved win of mission 0 opens mission 1, while mission 2 stays locked.
        Play.Start("Menu", ("mission0", 1));
        Play.Do("wait 0.02", "click MissionsButton", "click Mission2");
        Assert.True(Play.Printed("Mission2 cannot be pressed") && Play.Shown("Lock2") && !Play.Shown("Lock1"));
        Play.Do("click Mission1");
        Assert.True(Play.Printed("scene: Mission") && Pref("selectedMission") == 1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BrowsingWrapsAtBothEnds()
    {
        Play.Start("Menu");
        Play.Do("click ShopButton", "click PreviousButton");
        Assert.True(Play.Shown("Machine2") && !Play.Shown("Machine0"));
        Play.Do("click NextButton");
        Assert.True(Play.Shown("Machine0") && !Play.Shown("Machine2"));
    }

    [Fact]
    public void BuyAndUpgradeAreRefusedWhenShort()
    {
        Play.Start("Menu", ("money", 99));
        Play.Do("click ShopButton", "click NextButton", "click BuyButton");
        // With 99 coins machine 1 is not bought, so its pref stays unset.
        Assert.True(Play.Shown("BuyButton") && Pref("itemBuyed1") == -1);
        Play.Do("click Tab1", "click UpgradeButton0");
        // Bonus 0 costs 100, one more than the 99 on hand, so nothing is charged or saved.
        Assert.True(Play.Text("Money") == "99" && Pref("bonusLvl0") == -1 && Play.Text("BonusPrice0") == "100");
        Assert.False(Play.Printed("ad: machinebuy") || Play.Printed("ad: upgrade"));
    }

    [Fact]
    public void SelectShowsOnlyForABoughtUnselectedMachine()
    {
        // Machine 0 is selected from the start, so Select shows only on machine 1, which the pref
        // marks as bought; machine 2 is not bought.
        Play.Start("Menu", ("itemBuyed1", 1));
        Play.Do("click ShopButton");
        Assert.False(Play.Shown("SelectButton"));
        Play.Do("click NextButton");
        Assert.True(Play.Shown("SelectButton"));
        Play.Do("click NextButton");
        Assert.False(Play.Shown("SelectButton"));
    }

    [Fact]
    public void MaxedBonusShowsItsLastLevel()
    {
        Play.Start("Menu", ("money", 2000), ("bonusLvl2", 9));
        Play.Do("click ShopButton", "click Tab1", "click UpgradeButton2");
        // Level 10 is the top level, so the price and upgrade button are hidden and every segment
        // shows the active sprite.
        Assert.True(Pref("bonusLvl2") == 10 && !Play.Shown("BonusPrice2") && !Play.Shown("UpgradeButton2"));
        Assert.All(Host.Find("Bonus2").GetComponent<BonusSlot>().segments, s => Assert.Equal("segmentActive", s.sprite.name));
    }

    [Fact]
    public void MissionListFollowsSavedWinsAndStars()
    {
        Play.Start("Menu", ("missionStars0", 2));
        Play.Do("click MissionsButton");
        Assert.False(Play.Pressable("Mission1"));
        // Two stars show star slots 0 and 1, and the third slot shows its empty star.
        Assert.True(Play.Shown("Mission0Star1") && !Play.Shown("Mission0Star2") && Play.Shown("Mission0NoStar2"));
        // Prefs are changed directly, and reopening the list rebuilds it from them.
        PlayerPrefs.SetInt("mission0", 1);
        PlayerPrefs.SetInt("missionStars0", 3);
        Play.Do("click CloseMissionsButton", "click MissionsButton");
        Assert.True(Play.Pressable("Mission1") && !Play.Shown("Lock1") && !Play.Pressable("Mission2"));
        Assert.True(Play.Shown("Mission0Star2") && !Play.Shown("Mission0NoStar2") && !Play.Shown("Mission1Star0"));
    }
}
