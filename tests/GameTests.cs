using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using AnimType = EaseAnimation.AnimType;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scenes the example builds, frame by frame, as Unity would run them.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance per test, but engine, prefs and game state are static, so every
    /// test starts by resetting them here.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        Scenes.Install();
        Scenes.touch = false;
        (Engine.language, Engine.deviceModel, Engine.openedURL) = (SystemLanguage.English, "Android", null);
        // Enough energy for the button loads; the energy test sets it to 0 to see them refused.
        UnityHelper.Instance.physical = 5;
        UnityHelper.calls.Clear();
        ExitControl.exitSwitch = true;
        Manager.score = 0;
        // Rated already, so the rate bubble does not pause the menu.
        PlayerPrefs.SetInt("rate", 1);
    }

    static T Find<T>(string name) => Scenes.Find<T>(name);
    static int Calls(string name) => UnityHelper.calls.GetValueOrDefault(name);
    static List<EdgeCollider2D> Walls() => Engine.objects.Select(o => o.GetComponent<EdgeCollider2D>()).Where(w => w != null).ToList();

    static void Menu()
    {
        Engine.Load(0);
        Engine.Run(1);
    }

    // Opens the level page from the menu with the mode's start button.
    static void LevelPage(string mode)
    {
        Menu();
        Find<LevelLoader>(mode).LoadLevel();
        Engine.Run(.5f);
    }

    // Loads a level as its button does and runs until the ball is launched and on screen.
    static void Play(bool easy = true, int level = 0)
    {
        LevelDifficulty.easy = easy;
        Manager.currLevel = Manager.currLvlEasy = Manager.currLvlHard = level;
        // Scene 0 is the menu, so level n is scene n + 1: level 1 loads scene 2.
        Engine.Load(level + 1);
        // 0.7 s covers the launch; the hard-level test reads the launch speed of 12 after the same
        // wait.
        Engine.Run(.7f);
    }

    static void Win()
    {
        Ball.current.transform.position = Find<Transform>("Hole").position;
        // One frame lets the ball meet the hole before the 3 s win sequence, which ends with the
        // next scene loaded.
        Scenes.Frame();
        Engine.Run(3);
    }

    [Fact]
    public void StartFromTheMenuLoadsTheModesProgressAndOpensTheLevelPage()
    {
        PlayerPrefs.SetInt("hard", 2);
        LevelPage("Hard");
        Assert.False(LevelDifficulty.easy);
        Assert.Equal(2, Manager.currLevel);
        Assert.True(Find<LevelsPage>("CanvasLevels").gameObject.activeSelf);
    }

    [Fact]
    public void WithoutEnergyOrWhileATweenPlaysTheButtonsDoNotGoOn()
    {
        Menu();
        UnityHelper.Instance.physical = 0;
        Find<LevelLoader>("Easy").LoadLevel();
        Find<CanvasLevelsSetAction>("Levels").SetAction(true);
        Assert.False(Find<LevelsPage>("CanvasLevels").gameObject.activeSelf);
        Play();
        Manager manager = Manager.current;
        Find<LevelLoader>("Reload").LoadLevel(true);
        Engine.Run(1);
        // One refusal is counted for each of the three attempts above: the mode button, the levels
        // action and the reload.
        Assert.Equal(3, Calls("ShowWinOpen"));
        // A refused reload keeps the same scene, so the manager instance does not change.
        Assert.Same(manager, Manager.current);
        UnityHelper.Instance.physical = 5;
        Engine.Load(1);
        Engine.Run(.1f);
        manager = Manager.current;
        Find<LevelLoader>("Reload").LoadLevel();
        Engine.Run(1);
        Assert.Same(manager, Manager.current);
    }

    [Fact]
    public void LevelPageLocksLevelsAboveTheHighestClosesAndLoadsTheChosenLevel()
    {
        PlayerPrefs.SetInt("easy", 1);
        LevelPage("Easy");
        // Highest easy level 1 leaves Level1 open, dims Level2 to 0.3 alpha and hides Level3.
        Assert.Equal("01", Find<LockedLevel>("Level1").GetComponentInChildren<TextMeshProUGUI>().text);
        Assert.True(Find<Button>("Level1").interactable);
        Assert.False(Find<Button>("Level2").interactable);
        Assert.Equal(.3f, Find<Transform>("Level2").FindChild("Text").GetComponent<CanvasRenderer>().alpha);
        Assert.False(Find<Transform>("Level3").gameObject.activeSelf);
        var page = Find<LevelsPage>("CanvasLevels");
        page.Close();
        Engine.Run(.5f);
        Assert.False(page.gameObject.activeSelf);
        Find<LevelLoader>("Easy").LoadLevel();
        Engine.Run(.5f);
        Find<LockedLevel>("Level1").LoadLevel();
        Engine.Run(1);
        // Level1 is level index 1, so scene 2 is loaded and the pause is lifted.
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1, Manager.currLvlEasy);
        Assert.Equal(1, Time.timeScale);
        PlayerPrefs.SetInt("noads", 1);
        LevelPage("Easy");
        // With "noads" set, Level2 opens even though the highest level is still 1.
        Assert.True(Find<Button>("Level2").interactable);
    }

    [Fact]
    public void HardLevelLaunchesTheBallAndUsesUpWallsUntilItFlashes()
    {
        LevelDifficulty.easy = false;
        Engine.Load(1);
        Scenes.DrawWall(new Vector2(-1, 1), new Vector2(1, 1));
        Ball.current.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        // A wall drawn before the launch is removed, and a hit then plays no sound.
        Assert.Empty(Walls());
        Assert.False(Ball.current.GetComponent<AudioSource>().isPlaying);
        Engine.Run(.7f);
        Assert.Equal(12, Ball.current.GetComponent<Rigidbody2D>().velocity.magnitude, 3);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        Time.timeScale = 0;
        Scenes.DrawWall(new Vector2(-1, 1), new Vector2(1, 1));
        Time.timeScale = 1;
        // No wall is drawn while the game is paused.
        Assert.Empty(Walls());
        for (int i = 0; i < 4; i++)
            Scenes.DrawWall(new Vector2(-1, -i), new Vector2(1, -i));
        // Hard mode keeps three walls: the fourth, at y = -3, is refused, so the last kept lies at
        // y = -2.
        Assert.Equal(3, Walls().Count);
        Assert.Equal(-2, Walls()[2].points[1].y, 3);
        Assert.True(Find<Transform>("Spark").gameObject.activeSelf);
        Assert.Equal(1, Find<Image>("Flash").alpha);
        Ball.current.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        Assert.True(Ball.current.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TouchWallGetsCapsAndAPunchAndEasyModeKeepsItsWalls()
    {
        Scenes.touch = true;
        Play();
        Scenes.DrawWall(new Vector2(-1, 0), new Vector2(1, 0));
        Transform line = Walls().Single().transform;
        Transform[] caps = Engine.objects.Where(o => o.name == "round").Select(o => o.transform).ToArray();
        Assert.All(caps, cap => Assert.Same(line, cap.parent));
        Engine.Run(.1f);
        // The cap is still moving 0.1 s after the wall is drawn and settles at x = 1 after another
        // second.
        Assert.NotEqual(1, caps[1].position.x, 3);
        Engine.Run(1);
        Assert.Equal(1, caps[1].position.x, 3);
        Assert.Equal(2, Manager.currentLine);
    }

    [Fact]
    public void BallInTheHoleWinsSavesAndLoadsTheNextLevel()
    {
        Play();
        Transform hole = Find<Transform>("Hole");
        Ball.current.transform.position = hole.position;
        Scenes.Frame();
        Assert.True(hole.GetComponent<AudioSource>().isPlaying);
        Assert.True(hole.FindChild("spark").gameObject.activeSelf);
        Engine.Run(1);
        Assert.Equal(hole.position.y, Ball.current.transform.position.y, 3);
        Assert.Equal(1, Manager.printedScore);
        Engine.Run(2);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("easy"));
        Assert.Equal(0, Manager.score);
    }

    [Fact]
    public void HardWinsGiveTheBonusOnlyForAtMostOneWallKeepTheHighestAndEndOnGameOver()
    {
        PlayerPrefs.SetInt("hard", 2);
        Play(false);
        Scenes.DrawWall(new Vector2(-1, -1), new Vector2(1, -1));
        Scenes.DrawWall(new Vector2(-1, -2), new Vector2(1, -2));
        Win();
        // Two walls give no bonus, and a win on level 0 leaves the stored hard progress of 2
        // unchanged.
        Assert.Equal(0, Manager.score);
        Assert.Equal(2, PlayerPrefs.GetInt("hard"));
        Play(false, Scenes.Levels - 1);
        Scenes.DrawWall(new Vector2(-1, -1), new Vector2(1, -1));
        Win();
        // A win on the last level ends on the GameOver scene, and the stored progress becomes the
        // level count.
        Assert.Equal("GameOver", Application.loadedLevelName);
        Assert.Equal(1, Manager.score);
        Assert.Equal(Scenes.Levels, PlayerPrefs.GetInt("hard"));
    }

    [Fact]
    public void PopUpAdsFollowTheirCountersUnlessAdsAreRemoved()
    {
        PlayerPrefs.SetInt("AdCount1", 2);
        Play();
        Win();
        Assert.Equal(0, PlayerPrefs.GetInt("AdCount1"));
        int shown = Calls("Unity_PopAD");
        // The exact number of ads is left between 1 and 2; the later checks only compare against
        // it.
        Assert.InRange(shown, 1, 2);
        PlayerPrefs.SetString("removeads", "open");
        PlayerPrefs.SetInt("AdCount1", 2);
        Play();
        Win();
        // While "removeads" is "open", the counter never shows an ad.
        for (int i = 0; i < 5; i++)
            Manager.ShowAdEveryParties(5);
        Assert.Equal(shown, Calls("Unity_PopAD"));
        PlayerPrefs.SetString("removeads", "");
        // Once "removeads" is cleared, five calls with a period of 5 show exactly one ad.
        for (int i = 0; i < 5; i++)
            Manager.ShowAdEveryParties(5);
        Assert.Equal(shown + 1, Calls("Unity_PopAD"));
    }

    [Fact]
    public void PowerupsRunTheirTimersThenRestoreHoleBallAndScoreLabels()
    {
        Play();
        // 75 seconds read as "1:15".
        Manager.current.powerupDuration = 75;
        Chrono.current.UpdateChrono(0);
        Assert.Equal("1:15", Chrono.current.timers[0].text);
        var hole = Find<Hole>("Hole");
        hole.TemporarySizeEdit(2, 0);
        Engine.Run(1.5f);
        // The radius is doubled from 0.65 to 1.3 while the powerup runs, and the score label is
        // hidden behind the timer.
        Assert.Equal(1.3f, hole.GetComponent<CircleCollider2D>().radius, 3);
        Assert.Equal(2, hole.transform.localScale.x, 3);
        Assert.Equal(0, Find<Transform>("Score").localScale.x, 3);
        Assert.Equal(1, Chrono.current.transform.localScale.x, 3);
        var body = Ball.current.GetComponent<Rigidbody2D>();
        Manager.current.powerupDuration = 2;
        Chrono.current.UpdateChrono(1);
        Assert.Equal("0:02", Chrono.current.timers[1].text);
        Ball.current.TemporarySpeedEdit(.5f, 2);
        // Speed factor 0.5 halves the base speed of 10 to 5 for 2 seconds.
        Assert.Equal(5, body.velocity.magnitude, 3);
        Engine.Run(3);
        Assert.Equal(10, body.velocity.magnitude, 3);
        Ball.current.Propulse();
        // Propulse raises the speed to 17 for about a second, after which it falls back to 10.
        Assert.Equal(17, body.velocity.magnitude, 3);
        Engine.Run(1);
        Assert.Equal(10, body.velocity.magnitude, 3);
        // 75 seconds run the first timer out, which restores the hole and the score label.
        Engine.Run(75);
        Assert.Equal("0:00", Chrono.current.timers[0].text);
        Assert.Equal(.65f, hole.GetComponent<CircleCollider2D>().radius, 3);
        Assert.Equal(1, hole.transform.localScale.x, 3);
        Assert.Equal(1, Find<Transform>("Score").localScale.x, 3);
    }

    [Fact]
    public void NavigationClosesTheMenuFirstThenLoadsNextReloadHomeAndReset()
    {
        Play(level: 1);
        Find<LevelLoader>("next").LoadLevel(true);
        Engine.Run(1);
        Assert.Equal(3, Application.loadedLevel);
        Find<LevelLoader>("Reload").LoadLevel(true);
        Engine.Run(1);
        Assert.Equal(2, Application.loadedLevel);
        Find<LevelLoader>("home").LoadLevel(true);
        Engine.Run(.1f);
        // Home first shrinks the menu, which is under half its size 0.1 s in, before scene 0
        // loads.
        Assert.InRange(Find<Transform>("Menu").localScale.x, 0, .5f);
        Engine.Run(1);
        Assert.Equal(0, Application.loadedLevel);
        PlayerPrefs.SetInt("easy", 2);
        Find<LevelLoader>("Reset").LoadLevel();
        Engine.Run(1);
        Assert.Equal(0, PlayerPrefs.GetInt("easy"));
        Assert.Equal(0, LevelsPage.HighestEasyLvl);
        Assert.Equal(0, Manager.currLvlEasy);
        Play();
        // Beyond the last level, next loads scene Levels + 1, the GameOver scene.
        Manager.currLevel = Scenes.Levels;
        Find<LevelLoader>("next").LoadLevel(true);
        Engine.Run(1);
        Assert.Equal(Scenes.Levels + 1, Application.loadedLevel);
        Engine.scenes = Enumerable.Range(0, 150).Select(i => "Scene" + i).ToArray();
        Play();
        Manager.currLevel = 145;
        Find<LevelLoader>("Reload").LoadLevel(true);
        Engine.Run(1);
        Assert.Equal(141, Application.loadedLevel);
    }

    [Fact]
    public void GameOverShowsTheLevelUnlocksAllAndHidesBoughtAdItems()
    {
        PlayerPrefs.SetString("removeads", "open");
        Manager.currLevel = Scenes.Levels;
        Engine.Load(Scenes.Levels + 1);
        Engine.Run(1.2f);
        Assert.True(Find<Transform>("Unlocked").gameObject.activeSelf);
        Assert.Equal("03", Find<TextMeshProUGUI>("Number").text);
        Assert.True(Find<AudioSource>("GameOver").isPlaying);
        Assert.False(Find<Transform>("remove").gameObject.activeSelf);
        Assert.False(Find<Transform>("RemoveAds").gameObject.activeSelf);
        Assert.True(Find<Button>("Home").interactable);
    }

    [Fact]
    public void AudioSwitchFlipsVolumeLabelAndSettingAndClosesTheMenu()
    {
        Menu();
        var audio = Find<AudioController>("Audio");
        Assert.Equal("AUDIO ON", audio.GetComponentInChildren<Text>().text);
        audio.SwitchAudio();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("AUDIO OFF", audio.GetComponentInChildren<Text>().text);
        Play();
        // The audio switch carries over to the level scene.
        Assert.Equal("AUDIO OFF", Find<AudioController>("Audio").GetComponentInChildren<Text>().text);
        Find<AudioController>("Audio").SwitchAudio();
        Engine.Run(.5f);
        // Switching back turns sound on again and stores 1; the menu has closed after 0.5 s.
        Assert.Equal(1, PlayerPrefs.GetInt("audio"));
        Assert.Equal(0, Find<Transform>("Menu").localScale.x, 3);
    }

    [Theory]
    [InlineData(SystemLanguage.French, "SON ACTIVÉ", "Latin")]
    [InlineData(SystemLanguage.Italian, "AUDIO ON", "Latin")]
    [InlineData(SystemLanguage.Japanese, "サウンド オン", "CJK")]
    public void LanguageAndFontFollowTheSystemLanguage(SystemLanguage language, string label, string font)
    {
        Engine.language = language;
        Menu();
        Assert.Equal(label, Find<AudioController>("Audio").GetComponentInChildren<Text>().text);
        Assert.Equal(font, ExtInit.Instance.font.name);
    }

    [Fact]
    public void ExternalActionsReachTheirServicesAndRemovingAdsStaysUnpaid()
    {
        PlayerPrefs.SetInt("rate", 0);
        Menu();
        foreach (string action in new[] { "Rate", "Share", "RemoveAds", "Leaderboards", "GameCenter" })
            Find<ExtCalls>(action).Execute();
        // Rate stores 1 and opens a link, and removing ads is not marked as paid.
        Assert.Equal(1, PlayerPrefs.GetInt("rate"));
        Assert.NotNull(Engine.openedURL);
        Assert.Equal("", PlayerPrefs.GetString("removeads"));
        Assert.Equal(1, Calls("Unity_ShowGooglePlayLeaderboards"));
        Assert.Equal(1, Calls("Unity_ShowGooglePlayAchievementWin"));
        PlayerPrefs.SetInt("noads", 1);
        // One short run lets the RemoveAds button see "noads" and turn off.
        Engine.Run(.1f);
        Assert.False(Find<Button>("RemoveAds").interactable);
        Play();
        Find<ExtCalls>("Record").Execute();
        Find<ExtCalls>("Record").StartRecording();
        Engine.Run(.5f);
        Assert.True(Manager.current.video);
    }

    [Fact]
    public void EscapeOpensThePausingExitPanelAndTheNextEscapeClosesIt()
    {
        Menu();
        Engine.Press(KeyCode.Escape);
        Engine.Run(.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Find<ExitBubble>("Bubble").transform.parent.localScale.x, 3);
        Engine.Press(KeyCode.Escape);
        Engine.Run(.5f);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain(Engine.objects, o => o.name == "ExitWindows");
        // Closing the exit panel removes it, lifts the pause and sets the switch back.
        Assert.True(ExitControl.exitSwitch);
    }

    [Fact]
    public void RateBubbleShowsUntilRatedAndPausesUntilClosed()
    {
        PlayerPrefs.SetInt("rate", 0);
        Menu();
        // With rate 0 the rate bubble pauses the menu at once; the constructor sets rate 1 to keep
        // this out of other tests.
        Assert.Equal(0, Time.timeScale);
        Find<Bubble>("Close").Close();
        Engine.Run(.5f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find<Transform>("RateBubble").gameObject.activeSelf);
        PlayerPrefs.SetInt("rate", 1);
        Menu();
        Assert.False(Find<Transform>("RateBubble").gameObject.activeSelf);
    }

    [Fact]
    public void EaseAnimationsReachTheirTargetsAndOnlyTimescaleFreeOnesRunWhilePaused()
    {
        var g = new GameObject("Animated", typeof(RectTransform), typeof(CanvasGroup));
        EaseAnimation Animation(AnimType type, Vector3 to)
        {
            var animation = g.AddComponent<EaseAnimation>();
            (animation.animType, animation.to, animation.duration) = (type, to, .2f);
            return animation;
        }
        var animations = new[] { Animation(AnimType.Position, new Vector3(1, 2)), Animation(AnimType.Rotation, new Vector3(0, 0, 90)), Animation(AnimType.Anchor, new Vector3(3, 4)) };
        var fade = Animation(AnimType.fade, new Vector3(.5f, 0));
        // Paused time: Execute() runs the first three to their targets, while the fade started
        // with false waits for time to resume.
        Time.timeScale = 0;
        foreach (EaseAnimation animation in animations)
            animation.Execute();
        fade.Execute(false);
        Engine.Run(.5f);
        Assert.Equal((1f, 2f, 90f), (g.transform.position.x, g.transform.position.y, g.transform.rotation.eulerAngles.z));
        Assert.Equal(3, ((RectTransform)g.transform).anchoredPosition.x);
        Assert.Equal(1, g.GetComponent<CanvasGroup>().alpha);
        Time.timeScale = 1;
        Engine.Run(.5f);
        // The fade target's x is the alpha, so the group ends at 0.5.
        Assert.Equal(.5f, g.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void SceneHelpersFollowModeDeviceAndSlider()
    {
        Engine.deviceModel = "iPad7,5";
        LevelDifficulty.easy = false;
        Engine.Load(1);
        Engine.Run(.1f);
        Assert.Equal(Scenes.Levels, Helper.AvailableLvls);
        Assert.True(Find<Transform>("Walls").gameObject.activeSelf);
        Assert.False(Find<Transform>("Hint").gameObject.activeSelf);
        // In hard mode the speed slider starts at 20.
        Assert.Equal(20, Find<Slider>("Speed").value);
        BallEditor left = Engine.objects.Select(o => o.GetComponent<BallEditor>()).Single(b => b != null && b.zone == BallEditor.Zone.left);
        Assert.Equal(-5.64f, left.transform.position.x, 3);
    }

    [Fact]
    public void SaveKeepsTheProgressThatLoadGivesBackForTheMode()
    {
        (LevelsPage.HighestEasyLvl, LevelsPage.HighestHardLvl, Manager.score) = (2, 1, 7);
        Manager.Save();
        Manager.score = 0;
        LevelDifficulty.easy = false;
        Manager.Load();
        // Load gives the hard progress of 1 as the current level because the mode is hard.
        Assert.Equal((2, 1, 7, 1), (Manager.currLvlEasy, Manager.currLvlHard, Manager.score, Manager.currLevel));
    }
}
