/*
 * Drives single levels from start to end and checks what the player sees and what gets saved. Each
 * test starts with Play.Level, which clears the saved prefs, stores progress one below the wanted
 * level, relaunches, and loads that level from the menu. The test then sends command strings
 * through Play.Do and reads GameplayManager.Instance, texts, PlayerPrefs, Time.timeScale, active
 * objects and printed lines. Play.Level empties the printed output once the level is loaded, so
 * output checks see only what the test itself caused. The wait commands give timed effects and
 * end-of-frame scene loads room to happen.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// A property rather than a stored field, so each read picks up whatever
    /// GameplayManager.Instance is after a retry or a scene load.
    /// </summary>
    static GameplayManager Game { get { return GameplayManager.Instance; } }

    /// <summary>
    /// Each kill is one ZombieKilledFeedback command, so Kill(10) stands for ten zombies in a row,
    /// and Kill(0) sends nothing.
    /// </summary>
    static void Kill(int times)
    {
        for (int i = 0; i < times; i++)
            Play.Do("GameplayManager.ZombieKilledFeedback");
    }

    [Fact]
    public void LevelMusicPlaysOnlyWithMusicOn()
    {
        Play.Level(1);
        Assert.True(Game.BackgroundMusic.isPlaying);
        // Launch clears the prefs again, so the toggle switches music off from the on state that
        // level 1 just played with. The short wait lets the end-of-frame scene load take effect
        // before the checks.
        Play.Launch();
        Play.Do("EventManager.ToggleMusic", "EventManager.OnClickLoadLevel 1", "wait 0.1");
        Assert.Equal("1", SceneManager.GetActiveScene().name);
        Assert.False(Game.BackgroundMusic.isPlaying);
    }

    [Fact]
    public void KillCountsPaysAndUnlocksItsBand()
    {
        Play.Level(1);
        // Ten kills on the fresh save that Play.Level made pay 50 coins, bring both the world 1
        // counter and the total counter to 10, and report the first band's achievement.
        Kill(10);
        Assert.Equal("Zombies Killed 10", Game.ZombiesKilledText.text);
        Assert.Equal(50, InAppData.Instance.GetCoins());
        Assert.Equal(10, PlayerPrefs.GetInt("World1ZombiesKilled"));
        Assert.Equal(10, PlayerPrefs.GetInt("TotalZombiesKilled"));
        Assert.Contains("Achievement unlocked: ACHIEVEMENT_ID_WORLD1_KILLS_10", Play.Output);
    }

    [Fact]
    public void EachBandUnlocksOnceAndWorldsBeyondThreeOnlyCountAndPay()
    {
        Play.Level(3);
        Kill(100);
        // Keeps the unlock lines in the order they were printed, so the check below tests both
        // which bands unlocked and their order.
        string[] unlocked = Play.Output.Split('\n').Where(l => l.StartsWith("Achievement unlocked")).ToArray();
        // One hundred kills pass the thresholds 10, 20, 30, 50 and 100 once each, and each band
        // appears exactly once.
        Assert.Equal(new[] { 10, 20, 30, 50, 100 }.Select(n => "Achievement unlocked: ACHIEVEMENT_ID_WORLD3_KILLS_" + n), unlocked);
        Assert.Equal(100, PlayerPrefs.GetInt("World3ZombiesKilled"));

        Play.Level(4);
        Kill(10);
        Assert.Equal("Zombies Killed 10", Game.ZombiesKilledText.text);
        Assert.Equal(50, InAppData.Instance.GetCoins());
        // Play.Level cleared the prefs, so this 0 shows that world 4 kills add nothing to the
        // saved total, even though they are counted on screen and paid for.
        Assert.Equal(0, PlayerPrefs.GetInt("TotalZombiesKilled"));
        Assert.DoesNotContain("Achievement unlocked", Play.Output);
    }

    [Fact]
    public void DistanceIsShownInMetres()
    {
        Play.Level(1);
        // The distance is the command's argument, and the label shows it with an m suffix.
        Play.Do("GameplayManager.DistanceFeedback 120");
        Assert.Equal("Distance 120m", Game.DistanceText.text);
    }

    [Fact]
    public void PauseStopsTimeAfterItsFadeAndResumeRunsIt()
    {
        Play.Level(1);
        Play.Do("GameplayManager.OnClickPause", "wait 0.2");
        Assert.True(Play.Shown("PauseScreen"));
        // At 0.2 s after the pause click, the screen is up but time still runs. By 0.4 s time has
        // stopped, so the stop follows the pause fade rather than the click itself.
        Assert.Equal(1, Time.timeScale);
        Play.Do("wait 0.2");
        Assert.Equal(0, Time.timeScale);
        Play.Do("GameplayManager.OnClickResume", "wait 0.4");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Shown("PauseScreen") || Play.Shown("PauseFader"));

        // Resuming 0.1 s in, before the delayed stop would land, must still leave time running
        // afterwards.
        Play.Do("GameplayManager.OnClickPause", "wait 0.1", "GameplayManager.OnClickResume", "wait 0.4");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GameoverShowsTwoSecondsLaterWithTheLabels()
    {
        Play.Level(1);
        Kill(3);
        Play.Do("GameplayManager.DistanceFeedback 120", "GameplayManager.Gameover", "wait 1.9");
        Assert.False(Play.Shown("GameoverScreen"));
        // The distance is changed after Gameover was called, yet the label reads 130, so the
        // labels are filled when the screen appears 2 s later, not at the call.
        Play.Do("GameplayManager.DistanceFeedback 130", "wait 0.2");
        Assert.True(Play.Shown("GameoverScreen"));
        Assert.Equal("Distance 130m", Game.GameoverDistance.text);
        Assert.Equal("Zombies Killed 3", Game.GameoverZombiesKilled.text);
    }

    [Fact]
    public void PauseBeforeTheGameoverCancelsItAndPauseNeedsPlay()
    {
        Play.Level(1);
        // Pausing at 1.8 s, before the 2 s delay ends, cancels the pending gameover. The screen
        // never appears, even after resuming and waiting a further second.
        Play.Do("GameplayManager.Gameover", "wait 1.8", "GameplayManager.OnClickPause", "wait 1", "GameplayManager.OnClickResume", "wait 1");
        Assert.False(Play.Shown("GameoverScreen"));

        // Once the gameover screen is up, a pause click is ignored: no pause screen appears and
        // time keeps running.
        Play.Do("GameplayManager.Gameover", "wait 2.1", "GameplayManager.OnClickPause", "wait 0.5");
        Assert.True(Play.Shown("GameoverScreen"));
        Assert.False(Play.Shown("PauseScreen"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LevelCompleteSavesShowsStarsAndStopsTime()
    {
        Play.Level(1);
        Kill(60);
        Play.Do("ThreeStarManager.AddStar", "GameplayManager.LevelCompleted", "wait 1.3");
        Assert.Equal(1, InAppData.Instance.GetLevelCompleted());
        Assert.True(Play.Shown("LevelCompleteScreen"));
        // The shown stars follow the kill count. Sixty kills give two, as in the theory below. The
        // AddStar call neither adds a third star nor leaves the manager's tally above 1.
        Assert.Equal(new float[] { 1, 1, 0 }, Game.Stars.Select(s => s.transform.localScale.x));
        Assert.Equal(1, ThreeStarManager.Instance.getStars());
        Assert.Equal(0, Time.timeScale);
    }

    [Theory]
    [InlineData(50, 1)]
    [InlineData(101, 2)]
    [InlineData(102, 3)]
    public void StarsNeedMoreThanFiftyAndMoreThanOneHundredAndOneKills(int kills, int stars)
    {
        Play.Level(1);
        Kill(kills);
        Play.Do("GameplayManager.LevelCompleted", "wait 1.3");
        // A star counts as shown when its x scale is 1. Fifty kills is not more than 50, so it
        // gives one star. 101 passes 50 but not 101, so it gives two. 102 gives three.
        Assert.Equal(stars, Game.Stars.Count(s => s.transform.localScale.x == 1));
    }

    [Fact]
    public void ProgressNeverGoesBack()
    {
        Play.Level(6);
        // Level 6 saves progress 5. Completing the easier level 2 afterwards leaves the progress
        // at 5 rather than lowering it to 2.
        Play.Do("GameplayManager.OnClickMenu", "wait 0.1", "EventManager.OnClickLoadLevel 2", "wait 0.1", "GameplayManager.LevelCompleted");
        Assert.Equal(5, InAppData.Instance.GetLevelCompleted());
    }

    [Fact]
    public void RetryNextLevelAndMenuLoadTheirScenes()
    {
        Play.Level(1);
        Kill(2);
        // Retry is pressed while paused, after time has stopped. The checks show that the reload
        // restarts time as well as resetting the kill count.
        Play.Do("GameplayManager.OnClickPause", "wait 0.5", "GameplayManager.OnClickRetry", "wait 0.1");
        Assert.Equal("1", SceneManager.GetActiveScene().name);
        Assert.Equal(0, Game.zombieskilledcount);
        Assert.Equal(1, Time.timeScale);
        // About 1.5 s after completion, the next-level button loads scene 2 and sets the current
        // level to 2. The menu button then returns to Main with the menu screen current.
        Play.Do("GameplayManager.LevelCompleted", "wait 1.5", "GameplayManager.OnClickNextLevel", "wait 0.1");
        Assert.Equal("2", SceneManager.GetActiveScene().name);
        Assert.Equal(2, InAppData.Instance.getCurrentLevel());
        Assert.Equal(1, Time.timeScale);
        Play.Do("GameplayManager.OnClickMenu", "wait 0.1");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal((int)GameEvents.CurScreen.Menu, Play.Screen);
    }

    [Fact]
    public void ShareHandsTheKillsWithAScreenshot()
    {
        Play.Level(1);
        Kill(3);
        Play.Do("GameplayManager.Share");
        // Share puts the kill count into its message and saves the screenshot under the temp
        // folder.
        Assert.Contains("Share \"I killed 3, try to beat me", Play.Output);
        Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), "share-screenshot.png")));
    }

    [Fact]
    public void StarTallyAlwaysReadsOneToThree()
    {
        Play.Level(1);
        ThreeStarManager stars = ThreeStarManager.Instance;
        stars.init();
        // The tally always reads between 1 and 3. After init it is 1. Two adds bring it only to 2,
        // two more to 3, and init takes it back to 1.
        Assert.Equal(1, stars.getStars());
        Play.Do("ThreeStarManager.AddStar", "ThreeStarManager.AddStar");
        Assert.Equal(2, stars.getStars());
        Play.Do("ThreeStarManager.AddStar", "ThreeStarManager.AddStar");
        Assert.Equal(3, stars.getStars());
        Play.Do("ThreeStarManager.init");
        Assert.Equal(1, stars.getStars());
    }
}
