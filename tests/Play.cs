using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game with the example's scenes and commands, on settings of its own, and keeps what it
/// prints.
/// </summary>
static class Play
{
    static readonly StringWriter output = new StringWriter();

    static Play()
    {
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "zombiegame-tests", "PlayerPrefs.txt");
        Scenes.Register();
        Console.SetOut(output);
    }

    /// <summary>Launches (afresh unless told otherwise) and waits for the menu.</summary>
    public static void Launch(bool afresh = true, float wait = 2.1f)
    {
        if (afresh)
            PlayerPrefs.DeleteAll();
        Engine.Launch();
        Engine.Run(wait);
        output.GetStringBuilder().Clear();
    }

    /// <summary>Unlocks the level by saved progress, then plays it from the menu.</summary>
    public static void Level(int level)
    {
        Launch();
        Do("InAppData.SetLevelCompleted " + (level - 1));
        Launch(false);
        Do("EventManager.OnClickLoadLevel " + level, "wait 0.1");
        output.GetStringBuilder().Clear();
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
    }

    public static string Output { get { return output.ToString(); } }

    public static T Find<T>() { return Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null); }

    public static GameObject Object(string name) { return Engine.Objects.First(o => o.name == name); }

    public static bool Shown(string name) { return Engine.Objects.Any(o => o.name == name && o.activeInHierarchy); }

    public static int Screen { get { return GameEvents.Instance.CurrentScreen; } }
}
