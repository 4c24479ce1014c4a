/*
 * Drives the claw machine through Play and Host command strings ("tap", "click", "axis", "wait")
 * and checks positions, panels, saved prefs and the ball count. TurnGivenBack is the shared check
 * that a turn has ended and the scene is back where it started: game panel shown, camera and
 * grabber home, no loose capsule and four balls. Most tests skip the tutorial through
 * GameTests.Start, while the first one starts plain and steps through Tutor0 to Tutor4. Values
 * queued with Play.Rolls decide catches and holds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Game scene's claw machine: the claw starts at (-2.1, 2.5, 3.1) over a ball, the drop zone is at (-2.6, 2.5, 2.7).</summary>
public class ClawTests
{
    /// <summary>
    /// Indexed by Capsule.GetQuality, so a quality of 2 reads "Rare"; the first test compares the
    /// opened capsule's label through this table.
    /// </summary>
    private static readonly string[] Qualities = { "Common", "Uncommon", "Rare", "Legendary" };

    /// <summary>
    /// Caught capsules become children of BallParent, so its childCount is what the claw is
    /// holding.
    /// </summary>
    private static Transform Held { get { return Host.Find("BallParent").transform; } }

    /// <summary>
    /// Balls are counted by clone name; four is the count the scene keeps after every turn, a catch
    /// included.
    /// </summary>
    private static int Balls() { return Engine.SceneObjects().Count(go => go.name == "Ball(Clone)"); }

    private static void TurnGivenBack()
    {
        Assert.True(Play.Shown("GamePanel"));
        Assert.False(Play.Shown("HookPanel"));
        // The camera leaves this spot for the hook view (-2.35, 2.2, -0.5) during a turn, so this
        // shows the view was restored.
        Assert.Equal(new Vector3(0, 1.5f, -4), Camera.main.transform.position);
        // The grabber's start point from the class summary, so the claw went home.
        Assert.Equal(new Vector3(-2.1f, 2.5f, 3.1f), Host.Find("Grabber").transform.position);
        Assert.Null(Host.Find("Capsule(Clone)"));
        Assert.Equal(4, Balls());
    }

    [Fact]
    public void ClawCarriesACaughtCapsuleToTheDropZoneAndOpensIt()
    {
        Play.Start("Game");
        // Starts without TutorialCompleted so the tutorial runs; 0.1 s lets Tutor0 show, and 1.1 s
        // after the token tap the camera has reached the hook view.
        Play.Do("wait 0.1", "click Tutor0", "tap HookCommonToken", "wait 1.1");
        Assert.True(Play.Shown("HookPanel") && Play.Shown("Tutor1"));
        Assert.Equal(new Vector3(-2.35f, 2.2f, -0.5f), Camera.main.transform.position);
        Play.Do("click Tutor1", "wait 1");
        Assert.Equal("14", Play.Text("TimeText"));
        // The claw is dropped without moving, straight onto the ball it starts over, so the catch
        // in 2.5 s needs no roll.
        Play.Do("tap HookButton", "wait 2.5");
        Assert.Equal(1, Held.childCount);
        int quality = Held.GetChild(0).GetComponent<Capsule>().GetQuality();
        Assert.True(Play.Shown("Tutor3"));
        // The two holds cover the gaps from the start (-2.1, 3.1) to the drop zone (-2.6, 2.7):
        // 0.5 in x and 0.4 in z.
        Play.Do("click Tutor3", "axis Horizontal -1", "wait 0.5", "axis Horizontal 0", "axis Vertical -1", "wait 0.4", "axis Vertical 0");
        Assert.True(Play.Shown("Tutor4"));
        // Pressing the hook over the drop zone releases the capsule, and tapping it opens it.
        Play.Do("click Tutor4", "tap HookButton", "wait 0.5", "tap Capsule(Clone)");
        Assert.Equal(Qualities[quality], Play.Text("MonsterQuality"));
        Assert.Equal(1, ItemList.instance.items.Sum(item => item.count));
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialCompleted"));
        // The default of 1 makes an unset key count as a first ball, so 0 shows the pref was
        // cleared after this opened catch.
        Assert.Equal(0, PlayerPrefs.GetInt("isFirstBall", 1));
        Assert.Equal(4, Balls());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ClawStopsAtItsLimitsOnEachAxis()
    {
        GameTests.Start();
        Play.Do("tap HookCommonToken", "wait 1.1");
        Transform hookBase = Host.Find("HookBase").transform;
        // Each tuple is an axis, a direction and the limit a 1.5 s hold must reach; the order
        // walks x up, x down, then z up and z down.
        foreach (var (axis, value, limit) in new[] { ("Horizontal", 1, -1.85f), ("Horizontal", -1, -2.85f), ("Vertical", 1, 3.37f), ("Vertical", -1, 2.5f) })
        {
            Play.Do("axis " + axis + " " + value, "wait 1.5", "axis " + axis + " 0");
            float at = axis == "Horizontal" ? hookBase.position.x : hookBase.position.z;
            // A signed overshoot in the direction of travel: moving +1 toward -1.85, x = -1.84
            // gives 0.01 and passes, while x = -1.86 gives -0.01 and fails, so the claw may run at
            // most 0.021 past a limit and stop no more than 0.001 short.
            Assert.InRange(value * (at - limit), -0.001f, 0.021f);
        }
        Play.Do("wait 0.02");
        // The extra 0.02 s lets the grabber catch up, hanging 0.5 below the hook base.
        Assert.Equal(hookBase.position + new Vector3(0, -0.5f, 0), Host.Find("Grabber").transform.position);
    }

    [Fact]
    public void MissFloorOrTimeOutGivesTheTurnBack()
    {
        GameTests.Start();
        // A 0.28 s move puts the claw off the ball's centre and the drop logs a miss; a 1 s move
        // below reaches the machine's floor; the third turn never drops and runs out of time in
        // 16.2 s.
        Play.Do("tap HookCommonToken", "wait 1.1", "axis Horizontal -1", "wait 0.28", "axis Horizontal 0", "tap HookButton", "wait 3");
        Assert.True(Play.Printed("log: Далеко от центра шара"));
        TurnGivenBack();
        Play.Do("tap HookCommonToken", "wait 1.1", "axis Horizontal -1", "wait 1", "axis Horizontal 0", "tap HookButton", "wait 4");
        Assert.True(Play.Printed("log: Коснулся днища"));
        TurnGivenBack();
        Play.Do("tap HookCommonToken", "wait 16.2");
        TurnGivenBack();
        // Each of the three turns spent one common token: 5 at the start (one pull leaves 4 in
        // GameTests) minus 3 leaves 2.
        Assert.Equal("2", Play.Text("CommonCount"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DroppedCapsuleGivesTheTurnBack()
    {
        // isFirstBall is 0, so this catch is not a first ball and the queued rolls decide catch
        // and hold.
        GameTests.Start(("isFirstBall", 0));
        Play.Do("tap HookCommonToken", "wait 1.1");
        Play.Rolls(0, 99); // caught, then a hold roll above every hold chance of the common token
        // Held at 1.6 s and gone by 2.0 s: the failed hold lets the capsule go on the way.
        Play.Do("tap HookButton", "wait 1.6");
        Assert.Equal(1, Held.childCount);
        Play.Do("wait 0.4");
        Assert.Equal(0, Held.childCount);
        Play.Do("wait 0.5");
        TurnGivenBack();
        // Fresh prefs make this a first ball: it holds, and pressing the hook again away from the
        // drop zone lets the capsule fall.
        GameTests.Start();
        Play.Do("tap HookCommonToken", "wait 1.1", "tap HookButton", "wait 2.5");
        Assert.Equal(1, Held.childCount);
        Play.Do("tap HookButton", "wait 0.5");
        Assert.Equal(0, Held.childCount);
        TurnGivenBack();
        // A dropped catch leaves isFirstBall unset or 1, unlike the opened capsule in the first
        // test.
        Assert.Equal(1, PlayerPrefs.GetInt("isFirstBall", 1));
        Assert.Empty(Engine.Exceptions);
    }
}
