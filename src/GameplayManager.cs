/*
 * Runs the in-level interface and results flow for one gameplay scene. Gameplay code reports kills
 * and distance here; these update the on-screen counters, and each kill also saves kill totals and
 * unlocks achievements for the world, whose number is taken from the scene name. Pause, game over
 * and level completion each check and set the shared GameEvents screen state, fade out the
 * gameplay HUD, then grow an overlay in over 0.3 s. Pause and level completion then freeze time.
 * The retry, next level and menu buttons restore normal time before loading a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using IndigoBunting.SocialSharing;
using System;

public class GameplayManager : MonoBehaviour {

    [HideInInspector]
    public int OrbsCollected=0;
    [HideInInspector]
    public int PeasantsSaved=0;
    public GameObject PauseFader;
    public GameObject PauseScreen;

    public GameObject LevelCompleteFader;
    public GameObject LevelCompleteScreen;

    public GameObject GameoverFader;
    public GameObject GameoverScreen;

    public GameObject[] GameplayScreenElements;

    /// <summary>
    /// Scratch references shared by every fade and overlay method; each call overwrites them, so
    /// they carry nothing between calls.
    /// </summary>
    Color TheColor;
    Image TheImage;
    Text TheText;
    public AudioSource BackgroundMusic;

    /// <summary>
    /// Counts kills in this scene only; reloading the scene creates a new manager that starts again
    /// at 0.
    /// </summary>
    public int zombieskilledcount;
    public Text ZombiesKilledText;
    public Text DistanceText;

    int CurrentWorld;
    /// <summary>
    /// ShowStars indexes entries 0 to 2, so this array needs at least three stars.
    /// </summary>
    public Image[] Stars;

    /// <summary>
    /// Set in Awake to the manager that woke most recently; reads made before that return null.
    /// </summary>
    private static GameplayManager instance;
    public static GameplayManager Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so music stays off until the setting has
        // been saved as 1.
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            BackgroundMusic.Play();
        }
        // The active scene's name must be a whole number, or int.Parse throws; 1, 2 and 3 select
        // the world branches in ZombieKilledFeedback.
        CurrentWorld = int.Parse(SceneManager.GetActiveScene().name);
        instance = this;
    }
    public void OnClickPause()
    {
        // Pausing is ignored unless play is running.
        if (GameEvents.Instance.CurrentScreen == (int)GameEvents.CurScreen.Gameplay)
        {

            AudioManager.Instance.PlayButton();
            GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.Pause;
            GameplayFadeOut();
            // The fader starts fully transparent and the screen at zero scale before they are
            // shown, so both visibly grow in over the 0.3 s tweens.
            TheImage = PauseFader.transform.GetComponent<Image>();
            TheColor = TheImage.color;
            TheColor.a = 0;
            TheImage.color = TheColor;
            PauseScreen.transform.localScale = new Vector3(0, 0, 1);
            PauseFader.SetActive(true);
            PauseScreen.SetActive(true);
            TheColor.a = 0.9f;
            TheImage.DOColor(TheColor, 0.3f);
            PauseScreen.transform.DOScale(new Vector3(1, 1, 1), .3f);
            // Time is frozen only after 0.3 s of scaled time, once the opening tweens have
            // finished; freezing at once would stall them.
            StartCoroutine("SetUnityTime",0);
        }
    }
    /// <summary>
    /// Each kill adds 5 coins and one to the world and total kill tallies, then unlocks the
    /// achievement for the band the new count falls in.
    /// </summary>
    public void ZombieKilledFeedback()
    {
        zombieskilledcount += 1;
        InAppData.Instance.AddCoins(5);
        switch (CurrentWorld)
        {
            case 1:
                InAppData.Instance.SetWorld1ZombiesKilled(1);
                InAppData.Instance.SetTotalZombiesKilled(1);
                // Only the band holding the current count is unlocked on each call; for example,
                // the 25th kill requests the 20-kill achievement again, and the 10-kill one was
                // requested on kills 10 to 19.
                if (zombieskilledcount >= 10 && zombieskilledcount < 20)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD1_KILLS_10");
                }
                else if (zombieskilledcount >= 20 && zombieskilledcount < 30)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD1_KILLS_20");
                }
                else if (zombieskilledcount >= 30 && zombieskilledcount < 50)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD1_KILLS_30");
                }
                else if (zombieskilledcount >= 50 && zombieskilledcount < 100)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD1_KILLS_50");
                }
                else if (zombieskilledcount >= 100)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD1_KILLS_100");
                }
                break;
            case 2:
                InAppData.Instance.SetWorld2ZombiesKilled(1);
                InAppData.Instance.SetTotalZombiesKilled(1);
                if (zombieskilledcount >= 10 && zombieskilledcount < 20)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD2_KILLS_10");
                }
                else if (zombieskilledcount >= 20 && zombieskilledcount < 30)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD2_KILLS_20");
                }
                else if (zombieskilledcount >= 30 && zombieskilledcount < 50)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD2_KILLS_30");
                }
                else if (zombieskilledcount >= 50 && zombieskilledcount < 100)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD2_KILLS_50");
                }
                else if (zombieskilledcount >= 100)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD2_KILLS_100");
                }
                break;
            case 3:
                InAppData.Instance.SetWorld3ZombiesKilled(1);
                InAppData.Instance.SetTotalZombiesKilled(1);
                if (zombieskilledcount >= 10 && zombieskilledcount < 20)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD3_KILLS_10");
                }
                else if (zombieskilledcount >= 20 && zombieskilledcount < 30)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD3_KILLS_20");
                }
                else if (zombieskilledcount >= 30 && zombieskilledcount < 50)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD3_KILLS_30");
                }
                else if (zombieskilledcount >= 50 && zombieskilledcount < 100)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD3_KILLS_50");
                }
                else if (zombieskilledcount >= 100)
                {
                    Google_PlayGameServices_AdMob.Instance.UnlockAchievement("ACHIEVEMENT_ID_WORLD3_KILLS_100");
                }
                break;
            // Any other world number still gets the coins and the on-screen count, but no saved
            // tallies or achievements.
            default:
                break;
        }

        ZombiesKilledText.text = "Zombies Killed " + zombieskilledcount;
    }
    public void DistanceFeedback(int distance)
    {
        // For example, 120 shows as "Distance 120m".
        DistanceText.text = "Distance " + distance + "m";
    }
    public void OnClickResume()
    {
        if (GameEvents.Instance.CurrentScreen == (int)GameEvents.CurScreen.Pause)
        {
            AudioManager.Instance.PlayButton();
            GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.Gameplay;
            // Time is restored before the fade, because the tweens and the WaitForSeconds in
            // DisableComponent run on scaled time and would stall at time scale 0. A pause's
            // SetUnityTime still waiting is stopped, so it can't freeze time after the resume.
            StopCoroutine("SetUnityTime");
            Time.timeScale = 1;
            GameplayFadeIn();
            TheImage = PauseFader.transform.GetComponent<Image>();
            TheColor = TheImage.color;
            TheColor.a = 0f;
            PauseScreen.transform.DOScale(new Vector3(0, 0, 1), .3f);
            TheImage.DOColor(TheColor, 0.3f);
            StartCoroutine("DisableComponent", PauseFader);
            StartCoroutine("DisableComponent", PauseScreen);
        }
    }
    /// <summary>
    /// Fades every HUD element to alpha 0 over 0.3 s without deactivating it, so GameplayFadeIn can
    /// bring it back.
    /// </summary>
    void GameplayFadeOut()
    {
        foreach (GameObject g in GameplayScreenElements)
        {
            // An element without an Image throws when its color is read, and the catch then treats
            // it as Text; each element must carry one of the two components.
            try
            {
                TheImage = g.transform.GetComponent<Image>();
                TheColor = TheImage.color;
                TheColor.a = 0f;
                TheImage.DOColor(TheColor, 0.3f);
            }
            catch (Exception)
            {
                TheText = g.transform.GetComponent<Text>();
                TheColor = TheText.color;
                TheColor.a = 0f;
                TheText.DOColor(TheColor, 0.3f);
            }

        }
    }
    void GameplayFadeIn()
    {
        foreach (GameObject g in GameplayScreenElements)
        {
            try
            {
                TheImage = g.transform.GetComponent<Image>();
                TheColor = TheImage.color;
                TheColor.a = 1f;
                TheImage.DOColor(TheColor, 0.3f);
            }
            catch (Exception)
            {
                TheText = g.transform.GetComponent<Text>();
                TheColor = TheText.color;
                TheColor.a = 1f;
                TheText.DOColor(TheColor, 0.3f);
            }

        }
    }
    public void Gameover()
    {
        // The game over screen appears 2 s of scaled time after death is reported.
        Invoke("TheGameover", 2);
    }
    void TheGameover()
    {
        // If a pause or level completion changed the screen state during the 2 s delay, the game
        // over screen is skipped.
        if (GameEvents.Instance.CurrentScreen == (int)GameEvents.CurScreen.Gameplay)
        {
            GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.LevelFailure;
            GameplayFadeOut();
            // The final distance and kill texts are copied onto the game over screen. Time scale
            // is left running here.
            GameoverDistance.text = DistanceText.text;
            GameoverZombiesKilled.text = ZombiesKilledText.text;
            TheImage = GameoverFader.transform.GetComponent<Image>();
            TheColor = TheImage.color;
            TheColor.a = 0;
            TheImage.color = TheColor;
            GameoverScreen.transform.localScale = new Vector3(0, 0, 1);
            GameoverFader.SetActive(true);
            GameoverScreen.SetActive(true);
            TheColor.a = 0.9f;
            TheImage.DOColor(TheColor, 0.3f);
            GameoverScreen.transform.DOScale(new Vector3(1, 1, 1), .3f);
        }
    }
    public void Share()
    {
        SocialSharing.Instance.ShareScreenshot("I killed "+zombieskilledcount+", try to beat me https://www.google.com.pk/");
    }
    public Text GameoverDistance;
    public Text GameoverZombiesKilled;

    public void LevelCompleted()
    {
        if (GameEvents.Instance.CurrentScreen == (int)GameEvents.CurScreen.Gameplay)
        {
            GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.LevelCompletion;
            // The saved highest completed level is only ever raised: with 5 saved and level 3 just
            // finished, it stays at 5.
            if (InAppData.Instance.GetLevelCompleted() < InAppData.Instance.getCurrentLevel())
            {
                InAppData.Instance.SetLevelCompleted(InAppData.Instance.getCurrentLevel());
            }
            GameplayFadeOut();
            TheImage = LevelCompleteFader.transform.GetComponent<Image>();
            TheColor = TheImage.color;
            TheColor.a = 0;
            TheImage.color = TheColor;
            LevelCompleteScreen.transform.localScale = new Vector3(0, 0, 1);
            LevelCompleteFader.SetActive(true);
            LevelCompleteScreen.SetActive(true);
            TheColor.a = 0.9f;
            TheImage.DOColor(TheColor, 0.3f);
            LevelCompleteScreen.transform.DOScale(new Vector3(1, 1, 1), .3f);
            // After the overlay opens, ShowStars reveals the stars and then freezes time.
            StartCoroutine("ShowStars");

        }
    }

    /// <summary>
    /// Sets the global time scale once the wait ends; pause and ShowStars pass 0 to freeze play
    /// after their tweens.
    /// </summary>
    IEnumerator SetUnityTime(float i)
    {
        yield return new WaitForSeconds(.3f);
        Time.timeScale = i;
        StopCoroutine("SetUnityTime");
    }
    IEnumerator DisableComponent(GameObject go)
    {
        // The 0.3 s wait matches the closing tweens, so the object is hidden only once it has
        // faded or shrunk.
        yield return new WaitForSeconds(.3f);
        go.SetActive(false);
        StopCoroutine("DisableComponent");
    }

    public void OnClickRetry()
    {
        // The time scale is global and survives scene loads, so a value of 0 left by pause or
        // level completion must be reset first.
        Time.timeScale = 1;
        AudioManager.Instance.PlayButton();
        GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.Gameplay;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void OnClickNextLevel()
    {
        Time.timeScale = 1;
        AudioManager.Instance.PlayButton();
        // The next level is saved as current before its build index is looked up, so the loading
        // screen receives the new level's scene.
        InAppData.Instance.setCurrentLevel(InAppData.Instance.getCurrentLevel() + 1);
        GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.Gameplay;
        LoadingScreenManager.LoadScene(GameEvents.Instance.GetBuildIndex(InAppData.Instance.getCurrentLevel()));
    }
    public void OnClickMenu()
    {
        Time.timeScale = 1;
        AudioManager.Instance.PlayButton();
        GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.Menu;
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// Stars appear at 0.3 s intervals: the first for any non-negative count, the second above 50
    /// kills and the third above 101. For example, 60 kills shows two stars.
    /// </summary>
    IEnumerator ShowStars()
    {
        yield return new WaitForSeconds(.3f);
        if (zombieskilledcount >= 0)
        {
            Stars[0].transform.DOScale(1, .3f);
            AudioManager.Instance.PlayStar();
        }
        yield return new WaitForSeconds(.3f);
        if (zombieskilledcount > 50)
        {
            Stars[1].transform.DOScale(1, .3f);
            AudioManager.Instance.PlayStar();
        }
        yield return new WaitForSeconds(.3f);
        if (zombieskilledcount > 101)
        {
            Stars[2].transform.DOScale(1, .3f);
            AudioManager.Instance.PlayStar();
        }
        // Resets the star counter to 0 before time is frozen 0.3 s later.
        ThreeStarManager.Instance.init();
        StartCoroutine("SetUnityTime", 0);
        StopCoroutine("ShowStars");
    }
}
