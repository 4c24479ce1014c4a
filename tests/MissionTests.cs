/*
 * Plays the Mission scene, where orders fall, the player loads tokens and clicks the slot of the
 * ordered item to serve it. Pay depends on where the order is when served, inside the green or
 * gold zone, and tokens are spent even when nothing is served. Rolls queued with Play.Rolls decide
 * whether a slot click breaks the machine and whether a repair works. Done skips the tutorial, and
 * Height reads the y position of an order's clone.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Mission scene: mission 0 orders Soda (1 token), Cake (4), Pizza (3); orders appear at
/// y 1.3 and fall 0.1 a second; green spans 0.8 to 1.2 and gold 0.9 to 1.1 in mission 0.</summary>
public class MissionTests
{
    /// <summary>
    /// Passed to Play.Start so the tutorial does not run.
    /// </summary>
    private static readonly (string, int) Done = ("TutorialCompleted", 1);

    private static void Tokens(int n)
    {
        for (int i = 0; i < n; i++) Play.Do("click TokenButton");
    }

    private static float Height(string order) { return Host.Find(order + "(Clone)").transform.position.y; }

    [Fact]
    public void MissionWonWithGoldServeAndMissOpensNextMission()
    {
        Play.Start("Mission", Done);
        // One high roll for each of the two slot clicks, so neither breaks the machine.
        Play.Rolls(99, 99);
        Tokens(4);
        // After 2.5 s the Soda is near 1.3 - 0.25 = 1.05, inside gold, and serving it pays 20 (100
        // → 120).
        Play.Do("wait 2.5", "click Slot0");
        Assert.Equal("120", Play.Text("Money"));
        Play.Do("wait 5.2");
        // The Cake is left to fall past, and the miss costs one of the three hp.
        Assert.Equal(2, PlayerHP.instance.hp);
        Play.Do("wait 1.5", "click Slot4");
        // The Pizza takes the 3 tokens left and pays 10 more, so the win shows 30 earned.
        Assert.Equal("130", Play.Text("Money"));
        Assert.True(Play.Shown("WinPanel"));
        Assert.Equal("30", Play.Text("WinMoney"));
        // One miss leaves two stars, slots 0 and 1, which are also saved to missionStars0.
        Assert.True(Play.Shown("WinStar1") && !Play.Shown("WinStar2"));
        Assert.Equal(1, PlayerPrefs.GetInt("mission0"));
        Assert.Equal(2, PlayerPrefs.GetInt("missionStars0"));
        Play.Do("click NextLevelButton", "wait 0.1");
        // The next level is mission 1, whose first order is Fries.
        Assert.Equal(1, MissionController.instance.curMission);
        Assert.True(Play.Shown("Fries(Clone)"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MissionLostAfterThreeMissesAndRestarted()
    {
        Play.Start("Mission", Done, ("selectedMission", 4));
        Play.Do("wait 1", "click PauseButton", "wait 2");
        Assert.True(Play.Shown("PausePanel"));
        // Paused after 1 s, the Pizza has fallen only 0.1 from 1.3 and does not move during the 2
        // s pause.
        Assert.Equal(1.2f, Height("Pizza"), 2);
        // 16 s of play is long enough for three orders to be missed and the mission lost.
        Play.Do("click ContinueButton", "wait 16");
        Assert.True(Play.Shown("LoosePanel"));
        Assert.Equal("0", Play.Text("LooseMoney"));
        Assert.Equal(0, PlayerPrefs.GetInt("mission4"));
        Assert.True(Play.Printed("event: Lose Level = 4"));
        Play.Do("click RestartButton", "wait 0.1");
        // A restart gives back all 3 hp.
        Assert.Equal(3, PlayerHP.instance.hp);
        Assert.True(Play.Shown("GamePanel"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BonusesDoublePayMakeOneTokenPriceAndSlowTheFallThenCoolDown()
    {
        // Mission 5 orders Cake (4 tokens), then Pizza (3).
        Play.Start("Mission", Done, ("selectedMission", 5), ("bonusLvl2", 10));
        Play.Rolls(99, 99);
        Tokens(4);
        // With 4 tokens loaded the Cake still costs only one token because of the one-token bonus,
        // and the money bonus doubles its pay: 100 + 40 = 140.
        Play.Do("click MoreMoneyButton", "click OneTokenButton", "wait 2.5", "click Slot5");
        Assert.Equal("140", Play.Text("Money"));
        Assert.Equal("3", Play.Text("TokensLoaded"));
        Play.Do("click SlowMoButton", "wait 3");
        // After 3 s of slow motion the Pizza is still near 1.15.
        Assert.InRange(Height("Pizza"), 1.14f, 1.16f);
        Play.Do("click Slot4");
        // Only 10 this time, so the doubled pay did not carry over to the next serve.
        Assert.Equal("150", Play.Text("Money"));
        Assert.False(Play.Pressable("MoreMoneyButton") || Play.Pressable("SlowMoButton"));
        Play.Do("wait 7.5");
        // After 7.5 s the slow-motion button is ready again, while the money bonus is still
        // cooling down.
        Assert.True(Play.Pressable("SlowMoButton"));
        Assert.False(Play.Pressable("MoreMoneyButton"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TutorialLeadsThroughTokenArrowBreakAndRepair()
    {
        Play.Start("Mission");
        Play.Do("wait 0.5");
        Assert.True(Play.Shown("Tutor0"));
        // Without Done the tutorial runs, and the Soda has not fallen from 1.3 while the first
        // step is shown.
        Assert.Equal(1.3f, Height("Soda"), 2);
        Play.Do("click TokenButton", "wait 1.1");
        Assert.True(Play.Shown("Tutor1") && !Play.Shown("Tutor0"));
        // The arrow sits at Slot0's screen position.
        Assert.Equal(Camera.main.WorldToScreenPoint(Host.Find("Slot0").transform.position), Host.Find("TutorArrow").transform.position);
        Play.Do("click Slot0");
        // The tutorial's first serve breaks the machine, and that broken click keeps its token.
        Assert.True(Play.Shown("Tutor2") && Play.Shown("RepairButton"));
        Assert.Equal("1", Play.Text("TokensLoaded"));
        Play.Rolls(99);
        Play.Do("click RepairButton", "wait 0.6");
        Assert.False(Play.Shown("RepairButton") || Play.Shown("Tutor2"));
        Play.Do("wait 1", "click Slot0");
        // After the repair, the serve pays 20: 100 → 120.
        Assert.Equal("120", Play.Text("Money"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EarlyBuyWrongItemAndShortTokensServeNothing()
    {
        // Mission 19 orders Fries first; its green zone spans 0.895 to 1.105.
        Play.Start("Mission", Done, ("selectedMission", 19));
        // High rolls for the slot clicks, so none of them breaks the machine.
        Play.Rolls(99, 99, 99);
        Tokens(3);
        // At 1.1 s the order is near 1.3 - 0.11 = 1.19, above the green zone's 1.105 top, so the
        // click takes a token and serves nothing.
        Play.Do("wait 1.1", "click Slot1");
        Assert.Equal("2", Play.Text("TokensLoaded"));
        // Slot0 is not the Fries the order asks for, so it too takes a token and serves nothing.
        Play.Do("wait 1", "click Slot0");
        Assert.Equal("1", Play.Text("TokensLoaded"));
        Assert.Equal("100", Play.Text("Money"));
        Assert.True(Play.Shown("Fries(Clone)"));
        Play.Do("click Slot5");
        // Slot5 needs more than the one loaded token, so its price flashes red for a moment and no
        // token is taken.
        Assert.Equal(Color.red, Host.Find("SlotPrice5").GetComponent<Text>().color);
        Assert.Equal("1", Play.Text("TokensLoaded"));
        Play.Do("wait 0.6");
        Assert.Equal(Color.black, Host.Find("SlotPrice5").GetComponent<Text>().color);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void BreakAndRepairChancesGiveThatManyRollsInHundred()
    {
        Play.Start("Mission", Done);
        Tokens(2);
        // A roll of 9 breaks the machine and 10 does not, so breaking needs a roll below 10; the
        // broken click keeps its token.
        Play.Rolls(9);
        Play.Do("wait 1", "click Slot0");
        Assert.True(Play.Shown("RepairButton"));
        Assert.Equal("2", Play.Text("TokensLoaded"));
        // A repair roll of 80 fails and 79 works, so a repair needs a roll below 80.
        Play.Rolls(80);
        Play.Do("click RepairButton", "wait 1.1");
        Assert.True(Play.Shown("RepairButton"));
        Play.Rolls(79);
        Play.Do("click RepairButton", "wait 0.6");
        Assert.False(Play.Shown("RepairButton"));
        Play.Rolls(10);
        Play.Do("click Slot0");
        Assert.False(Play.Shown("RepairButton"));
        Assert.Equal("1", Play.Text("TokensLoaded"));
        Assert.Empty(Engine.Exceptions);
    }
}
