/*
 * Checks startup: the splash scene gives way to the main menu near two seconds, first-run defaults
 * appear, saved coins and level progress survive a relaunch, and reloading scene 0 keeps one
 * AudioManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void SplashLoadsTheMenuAfterTwoSecondsWithSavedProgress()
    {
        Play.Launch(wait: 1.9f);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        // 1.9 plus 0.2 gives 2.1 seconds, past the two-second switch.
        Engine.Run(0.2f);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.True(Play.Shown("SoundOn") && Play.Shown("MusicOn") && !Play.Shown("SoundOff"));
        Assert.Equal("0", Play.Find<EventManager>().TotalCoinsText.text);
        Assert.False(Play.Object("Level1Lock").activeSelf);
        Assert.True(Play.Object("Level2Lock").activeSelf);

        // Progress is written before the relaunch, so completing level 3 should unlock level 4 and
        // leave level 5 locked.
        Play.Do("InAppData.AddCoins 700", "InAppData.SetLevelCompleted 3");
        Play.Launch(false);
        Assert.Equal("700", Play.Find<EventManager>().TotalCoinsText.text);
        Assert.False(Play.Object("Level4Lock").activeSelf);
        Assert.True(Play.Object("Level5Lock").activeSelf);

        SceneManager.LoadScene(0);
        Engine.Run(0.1f);
        Assert.Single(Engine.Objects, o => o.GetComponent<AudioManager>() != null);
    }
}
