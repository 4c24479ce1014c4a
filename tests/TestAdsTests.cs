/*
 * Covers the TestAds scene: the character list filled from the file after two loads end, the
 * reward and restart buttons, and scene switching with SceneSwaper. The music and click-sound
 * tests go through Managers.AudioManager, which logs what plays and logs an error for an unknown
 * clip name. Kit builds objects and components by hand, and Kit.Set changes a component's field by
 * name, so a test can swap a sound name before pressing a button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TestAdsTests
{
    // Built inactive, as a scene's object: Awake runs on activation, after musicName is set.
    private static void Music(string name)
    {
        GameObject go = Kit.Obj("Music");
        go.SetActive(false);
        Kit.Add<MusicToggle>(go, "musicName", name);
        go.SetActive(true);
    }

    [Fact]
    public void TestScreenListsTheCharactersFromTheFileOnceBothLoadsHaveEnded()
    {
        Play.Start("TestAds");
        Assert.True(Play.Shown("LoadingPanel"));
        Play.Do("wait 0.1");
        string text = Play.Text("CharText");
        Assert.Contains("Не загружены данные по Crosspromo и Youtube", text);
        // The header lines are matched exactly as written, including the color and bold tags.
        Assert.Contains("<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n", text);
        // Each character line is written as index, name, the number in brackets and then a red
        // value, and 75.5 shows that a value keeps its fraction.
        Assert.EndsWith("0 - Knight (25) <color=red>100</color>\n1 - Archer (19) <color=red>75.5</color>\n"
            + "2 - Wizard (64) <color=red>60</color>\n", text);
        Assert.False(Play.Shown("LoadingPanel"));
        Play.Do("click RewardButton");
        // The reward replaces the whole text.
        Assert.Equal("Reward\n", Play.Text("CharText"));
        Play.Do("click RestartButton");
        Assert.True(Play.Printed("scene: Menu"));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void NextSceneWrapsFromTheLastSceneToTheFirstAndOtherwiseGoesOn()
    {
        Play.Start("TestAds");
        // TestAds is the last scene, so the next one wraps to Menu, index 0.
        Play.Do("click NextSceneButton");
        Assert.True(Play.Printed("scene: Menu"));
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // From Menu, index 0, NextScene moves on to index 1, and the load shows up after one
        // Engine.Step.
        Kit.Add<SceneSwaper>(Kit.Obj("Swaper")).NextScene();
        Engine.Step();
        Assert.True(Play.Printed("scene: Mission"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MusicStartsOnceAndKeepsPlayingWhenAskedAgain()
    {
        Play.Start("TestAds");
        Play.Do("wait 0.1");
        Kit.Obj("AudioManager").AddComponent<Managers.AudioManager>(); // one placed in the scene is found and set up
        Music("MenuMusic");
        // Asking again for the music that is already playing does not restart it, so it is logged
        // only once.
        Music("MenuMusic");
        Assert.Single(Engine.Log, "music: MenuMusic");
        // An unknown clip name logs an error and plays nothing.
        Music("NoSuchMusic");
        Assert.True(Play.Printed("error: Не загружен аудио клип \"NoSuchMusic\""));
        Music("GameMusic");
        Assert.True(Play.Printed("music: GameMusic"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ButtonsPlayTheirClickSoundByNameAndAnUnknownNameIsReported()
    {
        Play.Start("TestAds");
        Play.Do("wait 0.1", "click RewardButton");
        Assert.True(Play.Printed("sound: Click"));
        // Changes the name of the sound the button plays on click to one no clip has.
        Kit.Set(Host.Find("RewardButton").GetComponent<ClickSound>(), "clickSoundName", "NoSuchSound");
        Play.Do("click RewardButton");
        Assert.True(Play.Printed("error: Не загружен аудио клип \"NoSuchSound\""));
        Assert.False(Play.Printed("sound: NoSuchSound"));
        Assert.Empty(Engine.Exceptions);
    }
}
