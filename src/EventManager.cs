/*
 * Runs the main menu scene. On Awake it stores itself as the static instance, hides the lock icons
 * of levels that can be played, shows the coin total and loads the sound and music flags from
 * PlayerPrefs into AudioManager. The button handlers read and set
 * GameEvents.Instance.CurrentScreen. Each popup (settings, quit, rate-us) opens only from the Menu
 * state and closes only from its own state. Opening fades the menu images out, fades in a
 * half-transparent fader and grows the popup from zero scale; closing reverses those tweens and
 * then deactivates the objects through DisableComponent after the same 0.3 second duration. Level
 * buttons either load a scene through GameEvents.GetBuildIndex or spend coins to unlock level 2 or
 * 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;					

public class EventManager : MonoBehaviour {
    #region Menu
    public GameObject MainScreen;
    public GameObject LevelSelectionScreen;
    public GameObject[] MenuElements, LevelSelectionElements;
    public GameObject SettingsFader, SettingsScreen, QuitFader, QuitScreen, RateUsFader, RateUsScreen;
    public GameObject[] LockedSprites;
    public Text TotalCoinsText;
    /// <summary>
    /// Scratch image and colour shared by every fade helper; each handler assigns them again before
    /// use, so the value left over from an earlier call carries no meaning.
    /// </summary>
    Color TheColor;
    Image TheImage;
    #endregion

    #region Camera
    bool IsInsideUpgradeSystem, IsInsideGoldBarShop;
    #endregion


    
    #region Sound and Music
    /// <summary>
    /// Two-element arrays indexed by a 0/1 flag: the element at the flag's index is the visible
    /// icon and the other one is hidden.
    /// </summary>
    public GameObject[] SoundToggle, MusicToggle;

    #endregion SoundandMusic

    #region Level Selection
    /// <summary>
    /// Index into WorldLevels of the panel now on screen, kept within 0..2 by the guards in
    /// NextWorld and PreviousWorld, so WorldLevels needs at least three panels.
    /// </summary>
    int CurrentWorld;
    public RectTransform[] WorldLevels;

    /// <summary>
    /// Cached from InAppData by VisualFeedbackLevelLocked; OnClickLoadLevel treats every level up
    /// to LevelCompleted + 1 as playable.
    /// </summary>
    int LevelCompleted;
    #endregion Level Selection

    enum CurWorld
    {
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
    }
        
    void VisualFeedbackLevelLocked()
    {
        // Only ever hides lock sprites, never re-shows them, so calling this again after an unlock
        // is enough to refresh the view; the completed level is read afresh each time.
        LevelCompleted = InAppData.Instance.GetLevelCompleted();
        // Worked example: with LevelCompleted = 1, sprites 0 and 1 are hidden, the loop breaks at
        // index 2, and every later sprite keeps its current state.
        for (int i = 0; i < LockedSprites.Length; ++i)
        {
            if (i <= LevelCompleted)
            {
                LockedSprites[i].SetActive(false);
            }
            else
            {
                break;
            }
        }
        TotalCoinsText.text = InAppData.Instance.GetCoins().ToString();
    }

    static EventManager instance;
    /// <summary>
    /// Set to whichever EventManager ran Awake last; other scripts reach the menu through this
    /// property.
    /// </summary>
    public static EventManager Instance { get { return instance; } }
    void Awake()
    {
        instance = this;

        // Needs InAppData.Instance and AudioManager.Instance to exist already when this Awake
        // runs, because both are used without a check.
        VisualFeedbackLevelLocked();
        CurrentWorld = 0;
      


        if (PlayerPrefs.HasKey("Music") && PlayerPrefs.HasKey("Music"))
        {
            AudioManager.Instance.IsMusic = PlayerPrefs.GetInt("Music");
            AudioManager.Instance.IsSound = PlayerPrefs.GetInt("Sound");
        }
        else
        {
            // With no saved prefs, sound and music default to on (1) and are written straight
            // back, so the next launch reads them from PlayerPrefs.
            AudioManager.Instance.IsMusic = 1;
            AudioManager.Instance.IsSound = 1;
            PlayerPrefs.SetInt("Music", AudioManager.Instance.IsMusic);
            PlayerPrefs.SetInt("Sound", AudioManager.Instance.IsSound);
        }


        // Both flags must be 0 or 1 because they index the two-element toggle arrays; the icon at
        // the flag's index is shown and the other is hidden.
        SoundToggle[AudioManager.Instance.IsSound].SetActive(true);
        SoundToggle[AudioManager.Instance.IsSound == 0 ? 1 : 0].SetActive(false);
        MusicToggle[AudioManager.Instance.IsMusic].SetActive(true);
        MusicToggle[AudioManager.Instance.IsMusic == 0 ? 1 : 0].SetActive(false);

        IsInsideUpgradeSystem = true;
        IsInsideGoldBarShop = false;
    }

    #region Sound and Music
    public void ToggleSound()
    {
        // Flips the flag between 0 and 1, refreshes the icons and saves the new value; for
        // example, IsSound 1 becomes 0, which shows SoundToggle[0] and hides SoundToggle[1].
        AudioManager.Instance.IsSound = AudioManager.Instance.IsSound == 0 ? 1 : 0;
        SoundToggle[AudioManager.Instance.IsSound].SetActive(true);
        SoundToggle[AudioManager.Instance.IsSound == 0 ? 1 : 0].SetActive(false);
        PlayerPrefs.SetInt("Sound", AudioManager.Instance.IsSound);
    }

    public void ToggleMusic()
    {
        // Same flip, show and save sequence as ToggleSound, applied to the music flag.
        AudioManager.Instance.IsMusic = AudioManager.Instance.IsMusic == 0 ? 1 : 0;
        MusicToggle[AudioManager.Instance.IsMusic].SetActive(true);
        MusicToggle[AudioManager.Instance.IsMusic == 0 ? 1 : 0].SetActive(false);
        PlayerPrefs.SetInt("Music", AudioManager.Instance.IsMusic);
    }
    #endregion

    #region Level Selection
    public void NextWorld()
    {
        // Runs only from panels 0 and 1, so CurrentWorld + 1 stays within the three panels; taps
        // on the last panel do nothing.
        if (CurrentWorld < 2)
        {
            AudioManager.Instance.PlayButton();
            // The current panel slides off to the left while the next panel is placed off-screen
            // right at x = 950 and slides in to 0; both tweens take 0.3 s.
            WorldLevels[CurrentWorld].DOLocalMoveX(-950, 0.3f);

            WorldLevels[CurrentWorld + 1].localPosition = new Vector3(950, 0, 0);
            WorldLevels[CurrentWorld + 1].gameObject.SetActive(true);
            WorldLevels[CurrentWorld + 1].DOLocalMoveX(0, 0.3f);

            // Deactivates the outgoing panel once the slide ends; the panel is looked up here,
            // before CurrentWorld changes below.
            StartCoroutine("DisableComponent", WorldLevels[CurrentWorld].gameObject);

            // Moves the index up by one, for example from 1 to 2.
            switch (CurrentWorld)
            {
                case 0:
                    CurrentWorld = 1;
                    break;
                case 1:
                    CurrentWorld = 2;
                    break;
                case 2:
                    CurrentWorld = 3;
                    break;
                case 3:
                    CurrentWorld = 4;
                    break;
                case 4:
                    CurrentWorld = 5;
                    break;
            }

        }
    }

    public void PreviousWorld()
    {
        // Mirror of NextWorld: the current panel leaves to the right and the previous panel enters
        // from x = -950.
        if (CurrentWorld > 0)
        {
            AudioManager.Instance.PlayButton();
            WorldLevels[CurrentWorld].DOLocalMoveX(950, 0.3f);

            WorldLevels[CurrentWorld - 1].localPosition = new Vector3(-950, 0, 0);
            WorldLevels[CurrentWorld - 1].gameObject.SetActive(true);
            WorldLevels[CurrentWorld - 1].DOLocalMoveX(0, 0.3f);

            StartCoroutine("DisableComponent", WorldLevels[CurrentWorld].gameObject);

            // Moves the index down by one, for example from 2 to 1.
            switch (CurrentWorld)
            {
                case 1:
                    CurrentWorld = 0;
                    break;
                case 2:
                    CurrentWorld = 1;
                    break;
                case 3:
                    CurrentWorld = 2;
                    break;
                case 4:
                    CurrentWorld = 3;
                    break;
                case 5:
                    CurrentWorld = 4;
                    break;
            }
        }
    }
    #endregion

    #region Menu
    public void OnClickAchievements()
    {
        Google_PlayGameServices_AdMob.Instance.ShowAchievements();
    }

    public void OnClickLeaderboard()
    {
        Google_PlayGameServices_AdMob.Instance.ShowLeaderboards();

    }

    public void OnClickRateUs()
    {
        // The rate-us popup opens only when the network is reachable; otherwise a "Connect to
        // Internet" toast appears and the screen state is left unchanged.
        if(Application.internetReachability != NetworkReachability.NotReachable) { 
        	// Screen-state guard: the tap is ignored unless the menu is showing, which also blocks
        	// a second popup while one is open.
        	if (GameEvents.Instance.CurrentScreen == (int)GameEvents.CurScreen.Menu)
        	{
            	AudioManager.Instance.PlayButton();
            	GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.RateUs;
            	MenuFadeOut();

            	// The fader is set to alpha 0 and the popup to zero scale before they are
            	// activated, which gives the tweens below a known starting point.
            	TheImage = RateUsFader.transform.GetComponent<Image>();
            	TheColor = TheImage.color;
            	TheColor.a = 0f;
            	TheImage.color = TheColor;
            	RateUsScreen.transform.localScale = new Vector3(0, 0, 1);

            	RateUsFader.SetActive(true);
            	RateUsScreen.SetActive(true);
            	// Calls init on the fader's RateUs component each time the popup opens.
            	RateUsFader.GetComponent<RateUs>().init();
				
            	// Fades the fader to half opacity and grows the popup to full size, both over 0.3
            	// s.
            	TheColor.a = 0.5f;
            	TheImage.DOColor(TheColor, 0.3f);
            	RateUsScreen.transform.DOScale(new Vector3(1, 1, 1), 0.3f);
				
        	}
		}else
			UnityAndroidExtras.instance.makeToast("Connect to Internet", 2);
    }

    /// <summary>
    /// Reverses OnClickRateUs: the menu fades back in, the popup shrinks, the fader clears, and
    /// both objects are deactivated once the 0.3 s tweens end.
    /// </summary>
    public void OnClickRateUsNo()
    {
        if (GameEvents.Instance.CurrentScreen == (int)GameEvents.CurScreen.RateUs)
        {
            AudioManager.Instance.PlayButton();
            GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.Menu;
            MenuFadeIn();

            TheImage = RateUsFader.transform.GetComponent<Image>();
            TheColor = TheImage.color;
            // Only alpha is changed, and the colour tweens from its current value instead of being
            // reset first as it is on opening.
            TheColor.a = 0f;

            RateUsScreen.transform.DOScale(new Vector3(0, 0, 1), 0.3f);
            TheImage.DOColor(TheColor, 0.3f);
            StartCoroutine("DisableComponent", RateUsFader);
            StartCoroutine("DisableComponent", RateUsScreen);
        }
    }

    /// <summary>
    /// Closes the popup in exactly the same way as OnClickRateUsNo.
    /// </summary>
    public void OnClickRateUsYes()
    {
        if (GameEvents.Instance.CurrentScreen == (int)GameEvents.CurScreen.RateUs)
        {
            AudioManager.Instance.PlayButton();
            GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.Menu;
            MenuFadeIn();

            TheImage = RateUsFader.transform.GetComponent<Image>();
            TheColor = TheImage.color;
            TheColor.a = 0f;

            RateUsScreen.transform.DOScale(new Vector3(0, 0, 1), 0.3f);
            TheImage.DOColor(TheColor, 0.3f);
            StartCoroutine("DisableComponent", RateUsFader);
            StartCoroutine("DisableComponent", RateUsScreen);
        }
    }

    /// <summary>
    /// Same opening sequence as the rate-us popup, using the quit fader and screen and without the
    /// network check.
    /// </summary>
    public void OnClickQuit()
    {
        if (GameEvents.Instance.CurrentScreen == (int)GameEvents.CurScreen.Menu)
        {
            AudioManager.Instance.PlayButton();
            GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.Quit;
            MenuFadeOut();

            TheImage = QuitFader.transform.GetComponent<Image>();
            TheColor = TheImage.color;
            TheColor.a = 0f;
            TheImage.color = TheColor;
            QuitScreen.transform.localScale = new Vector3(0, 0, 1);

            QuitFader.SetActive(true);
            QuitScreen.SetActive(true);

            TheColor.a = 0.5f;
            TheImage.DOColor(TheColor, 0.3f);
            QuitScreen.transform.DOScale(new Vector3(1, 1, 1), 0.3f);
        }
    }

    /// <summary>
    /// Same opening sequence, using the settings fader and screen; the sound and music toggles act
    /// on their own, whatever screen is current.
    /// </summary>
    public void OnClickSettings()
    {
        if (GameEvents.Instance.CurrentScreen == (int)GameEvents.CurScreen.Menu)
        {
            AudioManager.Instance.PlayButton();
            GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.Settings;
            MenuFadeOut();

            TheImage = SettingsFader.transform.GetComponent<Image>();
            TheColor = TheImage.color;
            TheColor.a = 0f;
            TheImage.color = TheColor;
            SettingsScreen.transform.localScale = new Vector3(0, 0, 1);

            SettingsFader.SetActive(true);
            SettingsScreen.SetActive(true);

            TheColor.a = 0.5f;
            TheImage.DOColor(TheColor, 0.3f);
            SettingsScreen.transform.DOScale(new Vector3(1, 1, 1), 0.3f);
        }
    }

    public void OnClickQuitYes()
    {
		// Unlike the other menu handlers, this one has no CurrentScreen check.
		AudioManager.Instance.PlayButton();
		// Schedules a local notification titled with the product name before the app quits.
		LocalNotification.SendNotification(1, 5L, Application.productName, "Let's kill some Zombies", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon", LocalNotification.NotificationExecuteMode.Inexact);
		Application.Quit();
    }

    /// <summary>
    /// Closes the quit popup with the same shrink, fade and delayed deactivation as the rate-us
    /// close.
    /// </summary>
    public void OnClickQuitNo()
    {
        if (GameEvents.Instance.CurrentScreen == (int)GameEvents.CurScreen.Quit)
        {
            AudioManager.Instance.PlayButton();
            GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.Menu;
            MenuFadeIn();

            TheImage = QuitFader.transform.GetComponent<Image>();
            TheColor = TheImage.color;
            TheColor.a = 0f;

            QuitScreen.transform.DOScale(new Vector3(0, 0, 1), 0.3f);
            TheImage.DOColor(TheColor, 0.3f);
            StartCoroutine("DisableComponent", QuitFader);
            StartCoroutine("DisableComponent", QuitScreen);
        }
    }

    /// <summary>
    /// Closes the settings popup and returns the screen state to Menu.
    /// </summary>
    public void OnClickSettingsCross()
    {
        if (GameEvents.Instance.CurrentScreen == (int)GameEvents.CurScreen.Settings)
        {
            AudioManager.Instance.PlayButton();
            GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.Menu;
            MenuFadeIn();

            TheImage = SettingsFader.transform.GetComponent<Image>();
            TheColor = TheImage.color;
            TheColor.a = 0f;

            SettingsScreen.transform.DOScale(new Vector3(0, 0, 1), 0.3f);
            TheImage.DOColor(TheColor, 0.3f);
            StartCoroutine("DisableComponent", SettingsFader);
            StartCoroutine("DisableComponent", SettingsScreen);
        }
    }

    /// <summary>
    /// The menu images are not faded here; the level selection screen and its elements fade in from
    /// alpha 0 to 1 over 0.3 s on top of the menu.
    /// </summary>
    public void OnClickMenuPlay()
    {
        if (GameEvents.Instance.CurrentScreen == (int)GameEvents.CurScreen.Menu)
        {
            AudioManager.Instance.PlayButton();
            GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.LevelSelection;

            //foreach for all LevelSelectionElements
            foreach (var item in LevelSelectionElements)
            {
                // Each element is forced to alpha 0 before tweening to 1, so the fade always
                // starts from invisible.
                TheImage = item.transform.GetComponent<Image>();
                TheColor = TheImage.color;
                TheColor.a = 0f;
                TheImage.color = TheColor;

                TheColor.a = 1f;
                TheImage.DOColor(TheColor, 0.3f);
            }

            TheImage = LevelSelectionScreen.transform.GetComponent<Image>();
            TheColor = TheImage.color;
            TheColor.a = 0f;
            TheImage.color = TheColor;
            // Activated after its alpha is cleared, so the screen appears from fully transparent.
            LevelSelectionScreen.SetActive(true);
            TheColor.a = 1f;
            TheImage.DOColor(TheColor, 0.3f);
        }
    }

    /// <summary>
    /// Fades the level selection images to transparent and deactivates only LevelSelectionScreen
    /// after 0.3 s; the menu images are not faded back in here.
    /// </summary>
    public void OnClickLevelSelectionMenu()
    {
        if (GameEvents.Instance.CurrentScreen == (int)GameEvents.CurScreen.LevelSelection)
        {
            AudioManager.Instance.PlayButton();
            GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.Menu;

            //foreach for all LevelSelectionElements
            foreach (var item in LevelSelectionElements)
            {
                TheImage = item.transform.GetComponent<Image>();
                TheColor = TheImage.color;
                TheColor.a = 0f;
                TheImage.DOColor(TheColor, 0.3f);
            }

            TheImage = LevelSelectionScreen.transform.GetComponent<Image>();
            TheColor = TheImage.color;
            TheColor.a = 0f;
            TheImage.DOColor(TheColor, 0.3f);
            StartCoroutine("DisableComponent", LevelSelectionScreen);

        }
    }

    /// <summary>
    /// Waits the shared 0.3 s tween length before deactivating, so the fade or slide can finish
    /// first; callers start it by its string name and pass the object as the argument.
    /// </summary>
    IEnumerator DisableComponent(GameObject go)
    {
        yield return new WaitForSeconds(0.3f);
        go.SetActive(false);
        StopCoroutine("DisableComponent");
    }
    
    /// <summary>
    /// Only alpha is tweened and the menu objects stay active, so MenuFadeIn brings them back
    /// without enabling them again.
    /// </summary>
    void MenuFadeOut()
    {
        foreach (var item in MenuElements)
        {
            TheImage = item.transform.GetComponent<Image>();
            TheColor = TheImage.color;
            TheColor.a = 0f;
            TheImage.DOColor(TheColor, 0.3f);
        }
    }

    void MenuFadeIn()
    {
        foreach (var item in MenuElements)
        {
            TheImage = item.transform.GetComponent<Image>();
            TheColor = TheImage.color;
            TheColor.a = 1f;
            TheImage.DOColor(TheColor, 0.3f);
        }
    }
    #endregion

    #region Level Selection Part
    /// <summary>
    /// Levels up to one past the last completed level load straight away: with LevelCompleted 2,
    /// levels 1 to 3 load and level 4 goes to the purchase switch.
    /// </summary>
    public void OnClickLoadLevel(int LevelNumber)
    {
        if (LevelNumber <= LevelCompleted + 1)
        {
            AudioManager.Instance.PlayButton();
            GameEvents.Instance.CurrentScreen = (int)GameEvents.CurScreen.Gameplay;
            InAppData.Instance.setCurrentLevel(LevelNumber);
            // GetBuildIndex turns the level number into a scene build index.
            LoadingScreenManager.LoadScene(GameEvents.Instance.GetBuildIndex(LevelNumber));
        }
        else
        {
            // A locked level 2 costs 1000 coins and a locked level 3 costs 2000; other locked
            // levels do nothing. For example, with 1500 coins, tapping level 2 leaves 500, stores
            // 2 as completed and refreshes the locks and coin text, without loading the level.
            switch (LevelNumber)
            {
                case 2:
                    if (InAppData.Instance.GetCoins() >= 1000)
                    {
                        InAppData.Instance.AddCoins(-1000);
                        InAppData.Instance.SetLevelCompleted(2);
                        VisualFeedbackLevelLocked();
                    }
                    break;
                case 3:
                    if (InAppData.Instance.GetCoins() >= 2000)
                    {
                        InAppData.Instance.AddCoins(-2000);
                        InAppData.Instance.SetLevelCompleted(3);
                        VisualFeedbackLevelLocked();
                    }
                    break;
                default:
                    break;
            }
        }
    }
    #endregion
}
