/*
 * Exercises the main menu through EventManager click commands. Each test starts from Play.Launch,
 * which clears the saved prefs unless told not to, runs 2.1 s to reach the menu, and empties the
 * printed output. The test then checks saved settings, coins, which named objects are active,
 * their scales, positions and colours, the screen GameEvents reports as current, and the printed
 * lines. A wait of 0.4 s follows each dialog's opening or closing before those checks, and a wait
 * of 0.1 s comes before checking a scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TogglesAreSavedEffectsNeedSoundAndMusicOffStopsAtStart()
    {
        Play.Launch();
        // Sound is switched off before settings open, so the settings click makes no button sound
        // and only the SoundOff icon shows.
        Play.Do("EventManager.ToggleSound", "EventManager.OnClickSettings");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(Play.Shown("SoundOff") && !Play.Shown("SoundOn"));
        Assert.DoesNotContain("Sound Button plays", Play.Output);

        Play.Do("EventManager.ToggleMusic");
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        // Relaunching without clearing the prefs shows that both settings survive a restart: music
        // stays silent from the start and both off icons show.
        Play.Launch(false);
        Assert.False(AudioManager.Instance.BackgroundMusic.isPlaying);
        Assert.True(Play.Shown("MusicOff") && Play.Shown("SoundOff"));
    }

    [Fact]
    public void SettingsOpensOverAFadedMenuAndCloses()
    {
        Play.Launch();
        Play.Do("EventManager.OnClickSettings", "wait 0.4");
        // After 0.4 s the dialog is at full scale, its fader at half alpha, and the play button
        // behind it fully transparent.
        Assert.Equal(1, Play.Object("SettingsScreen").transform.localScale.x);
        Assert.Equal(0.5f, Play.Object("SettingsFader").GetComponent<UnityEngine.UI.Image>().color.a);
        Assert.Equal(0, Play.Object("PlayButton").GetComponent<UnityEngine.UI.Image>().color.a);
        Play.Do("EventManager.OnClickSettingsCross", "wait 0.4");
        Assert.False(Play.Shown("SettingsScreen") || Play.Shown("SettingsFader"));
        Assert.Equal((int)GameEvents.CurScreen.Menu, Play.Screen);
    }

    [Fact]
    public void LevelSelectionPagesThroughWorldsAndGoesBack()
    {
        Play.Launch();
        Play.Do("EventManager.OnClickMenuPlay", "EventManager.NextWorld", "wait 0.4");
        Assert.True(Play.Shown("World2") && !Play.Shown("World1"));
        // World2 has been paged in to local x 0, with World1 hidden.
        Assert.Equal(0, Play.Object("World2").transform.localPosition.x);
        Play.Do("EventManager.PreviousWorld", "wait 0.4", "EventManager.OnClickLevelSelectionMenu", "wait 0.4");
        // activeSelf reads World1's own flag, which holds even while the closed selection screen
        // hides it, unlike Play.Shown, which needs the whole hierarchy active.
        Assert.True(Play.Object("World1").activeSelf);
        Assert.False(Play.Shown("LevelSelectionScreen"));
    }

    [Fact]
    public void PagingStopsAtTheFirstAndThirdWorld()
    {
        Play.Launch();
        Play.Do("EventManager.OnClickMenuPlay", "EventManager.PreviousWorld", "wait 0.4");
        Assert.True(Play.Shown("World1"));
        // Previous on the first world and a third Next on the last are both ignored, so three Next
        // clicks from World1 end on World3 at x 0.
        Play.Do("EventManager.NextWorld", "wait 0.4", "EventManager.NextWorld", "wait 0.4", "EventManager.NextWorld", "wait 0.4");
        Assert.True(Play.Shown("World3") && !Play.Shown("World2"));
        Assert.Equal(0, Play.Object("World3").transform.localPosition.x);
    }

    [Fact]
    public void UnlockedLevelPlaysThroughTheLoadingScene()
    {
        Play.Launch();
        Play.Do("EventManager.OnClickLoadLevel 1");
        // Runs exactly one frame, so the check catches the Loading scene before the level's own
        // scene, build index 3, replaces it.
        Engine.Run(Engine.FrameTime);
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Play.Do("wait 0.1");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal((int)GameEvents.CurScreen.Gameplay, Play.Screen);
        Assert.Equal(1, InAppData.Instance.getCurrentLevel());
    }

    [Fact]
    public void BoughtLevelIsUnlockedAndThenPlays()
    {
        Play.Launch();
        // Level 2 costs 1000 here. Starting from 1500 leaves 500, which the coin text shows at
        // once, and the level's lock is hidden.
        Play.Do("InAppData.AddCoins 1500", "EventManager.OnClickLoadLevel 2");
        Assert.Equal(500, InAppData.Instance.GetCoins());
        Assert.Equal("500", Play.Find<EventManager>().TotalCoinsText.text);
        Assert.False(Play.Object("Level2Lock").activeSelf);
        // A second click on the bought level loads it without charging again.
        Play.Do("EventManager.OnClickLoadLevel 2", "wait 0.1");
        Assert.Equal("2", SceneManager.GetActiveScene().name);
        Assert.Equal(500, InAppData.Instance.GetCoins());

        Play.Launch();
        // Level 3 takes all 2000 coins, and this purchase sets the saved progress to 3.
        Play.Do("InAppData.AddCoins 2000", "EventManager.OnClickLoadLevel 3");
        Assert.Equal(0, InAppData.Instance.GetCoins());
        Assert.Equal(3, InAppData.Instance.GetLevelCompleted());
        Assert.False(Play.Object("Level3Lock").activeSelf);
    }

    [Fact]
    public void LockedLevelWithTooFewCoinsOrNoPriceDoesNothing()
    {
        Play.Launch();
        // 1999 is one short of level 3's 2000, and the level 4 click buys nothing either. Taking
        // away 1000 leaves 999, which is short of level 2's 1000 too. So coins, progress, scene
        // and lock all stay as they were.
        Play.Do("InAppData.AddCoins 1999", "EventManager.OnClickLoadLevel 3", "EventManager.OnClickLoadLevel 4", "wait 0.1");
        Play.Do("InAppData.AddCoins -1000", "EventManager.OnClickLoadLevel 2", "wait 0.1");
        Assert.Equal(999, InAppData.Instance.GetCoins());
        Assert.Equal(0, InAppData.Instance.GetLevelCompleted());
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.True(Play.Object("Level2Lock").activeSelf);
    }

    [Fact]
    public void RateUsOpensTheStorePageAndBothAnswersClose()
    {
        Play.Launch();
        // The stub reports a network connection by default, so the click opens the store address
        // along with the dialog.
        Play.Do("EventManager.OnClickRateUs", "wait 0.4");
        Assert.True(Play.Shown("RateUsScreen"));
        Assert.Contains("Open URL market://details?id=com.example.zombiegame", Play.Output);
        Play.Do("EventManager.OnClickRateUsYes", "wait 0.4");
        Assert.False(Play.Shown("RateUsScreen") || Play.Shown("RateUsFader"));
        // No closes the dialog as well, even when sent in the same step that opened it.
        Play.Do("EventManager.OnClickRateUs", "EventManager.OnClickRateUsNo", "wait 0.4");
        Assert.False(Play.Shown("RateUsScreen"));
    }

    [Fact]
    public void RateUsOfflineOnlyToasts()
    {
        Play.Launch();
        // After the offline command, the click only prints a toast: no store address, no dialog,
        // and the menu stays current.
        Play.Do("offline", "EventManager.OnClickRateUs", "wait 0.4");
        Assert.Contains("Toast: Connect to Internet", Play.Output);
        Assert.DoesNotContain("Open URL", Play.Output);
        Assert.False(Play.Shown("RateUsScreen"));
        Assert.Equal((int)GameEvents.CurScreen.Menu, Play.Screen);
    }

    [Fact]
    public void QuitNoClosesAndYesRemindsAndQuits()
    {
        Play.Launch();
        Play.Do("EventManager.OnClickQuit", "wait 0.4");
        Assert.True(Play.Shown("QuitScreen"));
        Play.Do("EventManager.OnClickQuitNo", "wait 0.4");
        Assert.False(Play.Shown("QuitScreen"));
        Assert.False(Engine.quit);
        // Yes is sent straight after opening, with no wait. It prints the scheduled notification
        // and sets Engine.quit through Application.Quit.
        Play.Do("EventManager.OnClickQuit", "EventManager.OnClickQuitYes");
        Assert.Contains("Notification 1 in 5 s: ZombieGame: Let's kill some Zombies", Play.Output);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AchievementsShowWhatWasUnlockedAndLeaderboardsShow()
    {
        Play.Level(1);
        for (int i = 0; i < 10; i++)
            Play.Do("GameplayManager.ZombieKilledFeedback");
        Play.Do("GameplayManager.OnClickMenu", "wait 0.1", "EventManager.OnClickAchievements", "EventManager.OnClickLeaderboard");
        // Contains is used because Social keeps every id unlocked during the run in one list and
        // prints them all together.
        Assert.Contains("Achievements: ACHIEVEMENT_ID_WORLD1_KILLS_10", Play.Output);
        Assert.Contains("Leaderboards shown", Play.Output);
    }

    [Fact]
    public void DialogsOpenOnlyFromTheMenuAndCloseOnlyFromTheirOwnScreen()
    {
        Play.Launch();
        // Settings opens first. The Quit, RateUs and Play clicks that follow open nothing while it
        // is up, and the other dialogs' close clicks leave it open.
        Play.Do("EventManager.OnClickSettings", "EventManager.OnClickQuit", "EventManager.OnClickRateUs", "EventManager.OnClickMenuPlay");
        Play.Do("EventManager.OnClickQuitNo", "EventManager.OnClickRateUsNo", "EventManager.OnClickLevelSelectionMenu", "wait 0.4");
        Assert.False(Play.Shown("QuitScreen") || Play.Shown("RateUsScreen") || Play.Shown("LevelSelectionScreen"));
        Assert.True(Play.Shown("SettingsScreen"));
        Assert.Equal((int)GameEvents.CurScreen.Settings, Play.Screen);
    }
}
