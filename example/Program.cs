/*
 * Turns each line of standard input into one action on the running game, until the input ends or
 * Engine.quit is set. Main registers the scenes and launches from scene 0 before reading any line,
 * so every command acts on a live scene. Command tries the fixed commands first. Any other line
 * must name a script and one of its public methods, which is found by reflection on the objects of
 * the loaded scenes. Touch hands pointer events to the first active handler. Show prints the
 * active scene's tree of active objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: launches the game from scene 0 and passes on the player's clicks, keys and
/// touches, one command a line from standard input, until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Launch();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Command(line);
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word after the first becomes a float, or NaN when it doesn't parse in the
        // invariant culture. So "wait 1.5" gives n = {1.5}, while "wait x" gives {NaN} and fails
        // the numbers test in the cases below.
        float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        bool numbers = !n.Any(float.IsNaN);
        KeyCode key;
        // A fixed command with the wrong words, such as "wait" alone, matches no case and falls
        // through to the Type.Method parsing below. Having no dot, it then gets the usage message.
        switch (words.Length == 0 ? "" : words[0])
        {
            case "":
                return;
            case "wait" when words.Length == 2 && numbers:
                Engine.Run(n[0]);
                return;
            // Enum.TryParse is case-sensitive here and also accepts numeric text as the enum's
            // value. Excluding None makes "key None" and "key 0" fall through to the usage
            // message.
            case "key" when words.Length == 2 && Enum.TryParse(words[1], out key) && key != KeyCode.None:
                Engine.PressKey(key);
                return;
            case "drag" when words.Length == 3 && numbers:
                // Positions are compared with the joystick's position. With it at (150, 150) and
                // 200 wide, "drag 250 150" gives InputDirection (1, 0, 0).
                Touch<IDragHandler>(h => h.OnDrag(new PointerEventData { position = new Vector2(n[0], n[1]) }));
                return;
            case "release" when words.Length == 1:
                Touch<IPointerUpHandler>(h => h.OnPointerUp(new PointerEventData()));
                return;
            case "offline" when words.Length == 1:
                Application.internetReachability = NetworkReachability.NotReachable;
                return;
            case "online" when words.Length == 1:
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                return;
            case "show" when words.Length == 1:
                Show();
                return;
        }
        int value = 0;
        string[] name = words[0].Split('.');
        // The name must hold exactly one dot, with at most one word after it that parses as an
        // int. "GameplayManager.Foo 3" sets value to 3, while "GameplayManager.Foo x" is refused.
        if (name.Length != 2 || words.Length > 2 || (words.Length == 2 && !int.TryParse(words[1], out value)))
        {
            Console.WriteLine("Can't do \"" + line + "\": the commands are wait SECONDS, Type.Method [int], key P, drag X Y, release, offline, online, show");
            return;
        }
        // The type is matched by its simple class name over every object in creation order,
        // including inactive objects and disabled behaviours.
        MonoBehaviour target = Engine.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(b => b.GetType().Name == name[0]);
        // The match is only on name and parameter count, and public inherited methods count too. A
        // parameter that can't take the int shows up as the exception caught below.
        MethodInfo method = target == null ? null : target.GetType().GetMethods().FirstOrDefault(m => m.Name == name[1] && m.GetParameters().Length == words.Length - 1);
        if (method == null)
        {
            Console.WriteLine(target == null ? "No " + name[0] + " in the loaded scenes" : name[0] + " has no public method " + name[1] + " taking " + (words.Length - 1) + " argument(s)");
            return;
        }
        try
        {
            method.Invoke(target, words.Length == 2 ? new object[] { value } : null);
        }
        catch (Exception e)
        {
            // Invoke wraps the script's own exception in a TargetInvocationException, so the inner
            // message is the one printed.
            Console.WriteLine(words[0] + " failed: " + (e.InnerException ?? e).Message);
        }
    }

    static void Touch<T>(Action<T> touch)
    {
        // Objects are searched in creation order and only active ones are considered. GetComponent
        // gives null where the object has no T, so the first non-null result is used.
        T handler = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(h => h != null);
        if (handler == null)
            Console.WriteLine("No joystick to touch in this scene");
        else
            touch(handler);
    }

    static void Show()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine("Scene " + scene.name + " (" + scene.buildIndex + "), time scale " + Time.timeScale);
        foreach (GameObject go in Engine.Objects.Where(o => o.transform.parent == null))
            Show(go.transform, "  ");
    }

    static void Show(Transform t, string indent)
    {
        // Returning here also skips the whole subtree, so children of an inactive object are never
        // printed.
        if (!t.gameObject.activeSelf)
            return;
        var seen = new List<string> { t.gameObject.name };
        Text text = t.GetComponent<Text>();
        Graphic graphic = t.GetComponent<Graphic>();
        Light light = t.GetComponent<Light>();
        if (text != null) seen.Add("\"" + text.text + "\"");
        // Alpha is listed only when not fully opaque, with at most two decimals: 0.5 prints as
        // "alpha 0.5".
        if (graphic != null && graphic.color.a != 1) seen.Add("alpha " + graphic.color.a.ToString("0.##"));
        // Defaults are found by comparing formatted text, so a value is listed only when it prints
        // differently from the default.
        if (t.localScale.ToString() != "(1, 1, 1)") seen.Add("scale " + t.localScale);
        if (t.localPosition.ToString() != "(0, 0, 0)") seen.Add("position " + t.localPosition);
        if (t.localRotation.eulerAngles.ToString() != "(0, 0, 0)") seen.Add("rotation " + t.localRotation.eulerAngles);
        if (light != null) seen.Add("intensity " + light.intensity.ToString("0.##"));
        Console.WriteLine(indent + string.Join(", ", seen));
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), indent + "  ");
    }
}
