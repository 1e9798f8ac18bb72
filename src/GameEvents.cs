/*
 * Persistent singleton that survives scene loads. It holds the current-screen state that the menu
 * handlers use as a guard, and maps level numbers to build indices. On Awake it caps the frame
 * rate at 60, keeps its object across scene loads, starts in the Menu state and loads the Main
 * scene two seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using DG.Tweening;

public class GameEvents : MonoBehaviour {

    AudioSource BackgroundMusic;

    #region BasicVariables

    static GameEvents instance;
    [HideInInspector]
    public enum CurScreen
    {
        Menu,
        LevelSelection,
        Gameplay,
        Pause,
        LevelFailure,
        LevelCompletion,
        Settings,
        RateUs,
        Quit,
    };
    
    public static GameEvents Instance { get { return instance; } }

    [HideInInspector]
    public int CurrentScreen;
    #endregion BasicVariables

    #region Awake
    void Awake (){
		Application.targetFrameRate = 60;
		DontDestroyOnLoad(transform.gameObject);
        instance = this;
		CurrentScreen = (int)CurScreen.Menu;
		// Calls LoadMainScene by name after a 2 second delay.
		Invoke("LoadMainScene", 2f);
    }

	void LoadMainScene()
    {
        SceneManager.LoadScene("Main");
    }
    #endregion AwakeCode
/////////////////////////////// HELPER FUNCTIONS CODE //////////////////////////////
    #region Helper Functions
/* This function represents the order in which levels are Selected*/
    public int GetBuildIndex(int LevelNumber)
    {
        // Levels 1 to 10 map to build indices 3 to 12 (level n gives n + 2), so level 1 gives 3;
        // any other number returns -1.
        switch (LevelNumber)
        {
			case 1: return 3;
			case 2: return 4;
			case 3: return 5;
            case 4: return 6;
            case 5: return 7;
            case 6: return 8;
            case 7: return 9;
            case 8: return 10;
            case 9: return 11;
            case 10: return 12;
            default: return -1;
        }
    }
    #endregion Helper Function Code
}
