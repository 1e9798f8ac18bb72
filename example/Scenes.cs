/*
 * Builds every scene of the build in code and fills in the inspector fields the game's scripts
 * read. Register adds the scenes in build order: Splash is index 0, Main 1, Loading 2, and levels
 * "1" to "10" are indexes 3 to 12. Each builder makes objects through Make, Picture, Label and
 * Sound, then attaches scripts and assigns their fields. The engine runs a builder with waking
 * held off and wakes the new objects once it returns. Because of that, fields set after
 * AddComponent are already in place when Awake runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.Examples;

/// <summary>
/// The build's scenes as the Unity project holds them: each builder makes a scene's objects with the
/// components and inspector fields the scripts use. Art is not drawn.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Application.productName = "ZombieGame";
        Application.identifier = "com.example.zombiegame";
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("Main", Menu);
        // This must stay at index 2, the scene LoadingScreenManager.LoadScene opens before moving
        // on to the scene asked for.
        Engine.AddScene("Loading", () => Make("LoadingScreenManager").AddComponent<LoadingScreenManager>());
        // All ten levels share the one Level builder. Their build index is the level number plus
        // 2, so level 1 is index 3.
        for (int level = 1; level <= 10; level++)
            Engine.AddScene(level.ToString(), Level);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true, bool ui = false)
    {
        // UI objects get a RectTransform instead of a plain Transform. Later casts depend on it,
        // such as the world containers and the joystick, whose sizeDelta VirtualJoystick reads.
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.parent = parent;
        // An object made inactive is not woken here; its scripts get Awake only when
        // SetActive(true) is first called on it.
        go.SetActive(active);
        return go;
    }

    static GameObject Picture(string name, Transform parent, bool active = true)
    {
        GameObject go = Make(name, parent, active, true);
        go.AddComponent<Image>();
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Make(name, parent, true, true).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static AudioSource Sound(string name, Transform parent, bool playOnAwake = false)
    {
        AudioSource source = Make(name, parent).AddComponent<AudioSource>();
        source.playOnAwake = playOnAwake;
        return source;
    }

    static void Splash()
    {
        // Only Splash creates these objects. InAppData and Google_PlayGameServices_AdMob mark
        // their roots as kept in Awake, so they outlive the loads of later scenes.
        Make("GameEvents").AddComponent<GameEvents>();
        AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
        // The sounds are children of the AudioManager object, so they share its root and live as
        // long as it does.
        audio.Button = Sound("Button", audio.transform);
        audio.WaterSplash = Sound("WaterSplash", audio.transform);
        audio.ObjectiveFailure = Sound("ObjectiveFailure", audio.transform);
        audio.ObjectiveCompletion = Sound("ObjectiveCompletion", audio.transform);
        audio.Star = Sound("Star", audio.transform);
        audio.BackgroundMusic = Sound("BackgroundMusic", audio.transform, true);
        Make("InAppData").AddComponent<InAppData>();
        Make("Google_PlayGameServices_AdMob").AddComponent<Google_PlayGameServices_AdMob>();
    }

    static void Menu()
    {
        Transform canvas = Make("Canvas", null, true, true).transform;
        EventManager menu = Make("EventManager").AddComponent<EventManager>();
        menu.MainScreen = Make("MainScreen", canvas, true, true);
        Transform main = menu.MainScreen.transform;
        menu.MenuElements = new[] { "PlayButton", "SettingsButton", "RateUsButton", "QuitButton", "AchievementsButton", "LeaderboardButton" }
            .Select(n => Picture(n, main)).ToArray();
        menu.TotalCoinsText = Label("TotalCoinsText", main, "");
        // In each toggle pair, index 0 is the off picture and index 1 the on picture.
        menu.SoundToggle = new[] { Picture("SoundOff", main), Picture("SoundOn", main) };
        menu.MusicToggle = new[] { Picture("MusicOff", main), Picture("MusicOn", main) };

        menu.LevelSelectionScreen = Picture("LevelSelectionScreen", canvas, false);
        Transform selection = menu.LevelSelectionScreen.transform;
        menu.LevelSelectionElements = new[] { "BackButton", "NextWorldButton", "PreviousWorldButton" }.Select(n => Picture(n, selection)).ToArray();
        // Three world containers are made under the selection screen, and only World1 starts
        // active.
        menu.WorldLevels = Enumerable.Range(1, 3).Select(w => (RectTransform)Make("World" + w, selection, w == 1, true).transform).ToArray();
        // Integer division groups levels by four: n = 1–4 gives 0 (World1), n = 5–8 gives 1
        // (World2), and n = 9 or 10 gives 2 (World3).
        menu.LockedSprites = Enumerable.Range(1, 10).Select(n => Picture("Level" + n + "Lock", menu.WorldLevels[(n - 1) / 4])).ToArray();

        menu.SettingsFader = Picture("SettingsFader", canvas, false);
        menu.SettingsScreen = Make("SettingsScreen", canvas, false, true);
        menu.QuitFader = Picture("QuitFader", canvas, false);
        menu.QuitScreen = Make("QuitScreen", canvas, false, true);
        menu.RateUsFader = Picture("RateUsFader", canvas, false);
        menu.RateUsFader.AddComponent<RateUs>();
        menu.RateUsScreen = Make("RateUsScreen", canvas, false, true);
    }

    static void Level()
    {
        Transform canvas = Make("Canvas", null, true, true).transform;
        GameplayManager play = Make("GameplayManager").AddComponent<GameplayManager>();
        play.BackgroundMusic = Sound("BackgroundMusic", play.transform);
        play.ZombiesKilledText = Label("ZombiesKilledText", canvas, "Zombies Killed 0");
        play.DistanceText = Label("DistanceText", canvas, "Distance 0m");
        // The pause button is made here. The two labels are the same objects already assigned to
        // ZombiesKilledText and DistanceText.
        play.GameplayScreenElements = new[] { Picture("PauseButton", canvas), play.ZombiesKilledText.gameObject, play.DistanceText.gameObject };
        play.PauseFader = Picture("PauseFader", canvas, false);
        play.PauseScreen = Make("PauseScreen", canvas, false, true);
        play.GameoverFader = Picture("GameoverFader", canvas, false);
        play.GameoverScreen = Make("GameoverScreen", canvas, false, true);
        play.GameoverDistance = Label("GameoverDistance", play.GameoverScreen.transform, "");
        play.GameoverZombiesKilled = Label("GameoverZombiesKilled", play.GameoverScreen.transform, "");
        play.LevelCompleteFader = Picture("LevelCompleteFader", canvas, false);
        play.LevelCompleteScreen = Make("LevelCompleteScreen", canvas, false, true);
        // Each star uses the Image that Picture added, so the array holds components on the
        // LevelCompleteScreen's children.
        play.Stars = Enumerable.Range(1, 3).Select(n => Picture("Star" + n, play.LevelCompleteScreen.transform).GetComponent<Image>()).ToArray();
        // Stars start at zero scale, so nothing of them shows until their scale is raised.
        foreach (Image star in play.Stars)
            star.transform.localScale = Vector3.zero;
        Make("ThreeStarManager").AddComponent<ThreeStarManager>();
        Make("FPS").AddComponent<FPSscript>().fpsText = Label("FPSText", canvas, "");
        Make("ScreenShot").AddComponent<ScreenShot>();

        GameObject player = Make("Player");
        player.transform.position = new Vector3(0, 2, 0);
        // The player starts 2 units up and gets a forward camera speed of 6.
        player.AddComponent<CameraControl>().cameraMoveSpeed_z = 6;
        CameraFollowTarget rig = Make("CameraRig").AddComponent<CameraFollowTarget>();
        rig.FollowTargetOBJ = player;
        rig.TheCamera = Make("Camera", rig.transform);
        // The camera is a child of the rig, so this offset of 3 up and 8 back is relative to the
        // rig and moves with it.
        rig.TheCamera.transform.localPosition = new Vector3(0, 3, -8);
        GameObject stick = Make("VirtualJoystick", canvas, true, true);
        // VirtualJoystick measures drags from this point over half of the size set next. Dragging
        // to (150, 350) gives z = 200 / 100 = 2, which is then cut back to the unit vector (0, 0,
        // 1).
        stick.transform.position = new Vector3(150, 150, 0);
        ((RectTransform)stick.transform).sizeDelta = new Vector2(200, 200);
        rig.virtualjoystick = stick.AddComponent<VirtualJoystick>();

        GameObject zombie = Make("Zombie");
        // The zombie starts 30 units ahead of the origin, slightly to the side.
        zombie.transform.position = new Vector3(3, 0, 30);
        zombie.AddComponent<CharacterController>();
        zombie.AddComponent<ZombieCrawler>();
        // The body is a child of the zombie, so it follows the zombie's moves.
        Make("ZombieBody", zombie.transform).AddComponent<ZombieDestroyer>();

        GameObject fire = Make("FireLight");
        fire.AddComponent<Light>();
        fire.AddComponent<FireLightControl>();
        SunControl sun = Make("Sun").AddComponent<SunControl>();
        sun.sunRotationSpeed_x = 2;
        sun.sunRotationSpeed_y = 4;
        CloudsControl clouds = Make("Clouds").AddComponent<CloudsControl>();
        clouds.transform.position = new Vector3(0, 40, 0);
        // The clouds sit 40 units up, turned 90 degrees about the vertical axis.
        clouds.transform.rotation = Quaternion.Euler(0, 90, 0);
        clouds.cloudsMoveSpeed_x = 2;
        Make("Rotator").AddComponent<ActRotatorExample>();
    }
}
