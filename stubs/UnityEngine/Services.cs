// Stand-in for Unity's services and engine components (UnityEngine): Time, PlayerPrefs (kept in a
// file), Application, Screen, Input, Social (the Play Games service's place in Unity), AudioSource,
// Light, CharacterController and the inspector attributes. Sound, screens and services only print.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        /// <summary>Scaled time since launch: it stands still while timeScale is 0.</summary>
        public static float time { get; internal set; }

        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        /// <summary>Where the settings are kept; by default under the user's local data folder.</summary>
        public static string file;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                file = file ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d", Application.productName, "PlayerPrefs.txt");
                return values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
            }
        }

        public static int GetInt(string key) { int v; return Values.TryGetValue(key, out v) ? v : 0; }

        public static void SetInt(string key, int value) { Values[key] = value; Save(); }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteAll() { Values.Clear(); Save(); }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate;
        public static string productName = "Game", identifier = "";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) { Engine.Print("Open URL " + url); }

        public static void Quit() { Engine.Print("Quit"); Engine.quit = true; }

        /// <summary>Writes a blank PNG of the screen's size times superSize.</summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            string path = filename.Replace('\\', '/');
            int w = Screen.width * superSize, h = Screen.height * superSize;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (var stream = File.Create(path))
                new ImageWriter().WritePng(new byte[w * h], w, h, ColorComponents.Grey, stream);
            Engine.Print("Screenshot " + w + "x" + h + " saved to " + path);
        }
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
    }

    public enum KeyCode { None, P }

    public static class Input
    {
        /// <summary>True in the one frame in which the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && Engine.keyDown == key; }
    }

    public static class Social
    {
        internal static readonly List<string> unlocked = new List<string>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (progress >= 100 && !unlocked.Contains(achievementID))
            {
                unlocked.Add(achievementID);
                Engine.Print("Achievement unlocked: " + achievementID);
            }
            callback(true);
        }

        public static void ShowAchievementsUI() { Engine.Print("Achievements: " + string.Join(", ", unlocked)); }

        public static void ShowLeaderboardUI() { Engine.Print("Leaderboards shown"); }
    }

    public class AudioSource : Component
    {
        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }

        internal override void OnAwake() { if (playOnAwake) Play(); }

        public void Play() { isPlaying = true; Engine.Print("Sound " + gameObject.name + " plays"); }

        public void Stop() { isPlaying = false; Engine.Print("Sound " + gameObject.name + " stops"); }
    }

    public class Light : Component
    {
        public float intensity = 1;
    }

    public class CharacterController : Component
    {
        /// <summary>Moves the object by motion; there is no physics here to stop it.</summary>
        public void Move(Vector3 motion) { transform.position = transform.position + motion; }
    }

    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
