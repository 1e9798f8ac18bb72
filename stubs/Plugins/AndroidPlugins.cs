// Stand-ins for the Android plug-ins: UnityAndroidExtras' toast and LocalNotification's scheduled
// notification only print what the phone would show. GoogleMobileAds.Api and
// UnityEngine.Advertisements are imported by the game but not used, so they are empty here.
using UnityEngine;

public class UnityAndroidExtras
{
    public static readonly UnityAndroidExtras instance = new UnityAndroidExtras();

    public void makeToast(string text, int length) { Engine.Print("Toast: " + text); }
}

public static class LocalNotification
{
    public enum NotificationExecuteMode { Inexact }

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor,
        bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
    {
        Engine.Print("Notification " + id + " in " + delay + " s: " + title + ": " + message);
    }
}

namespace GoogleMobileAds.Api { }

namespace UnityEngine.Advertisements { }
