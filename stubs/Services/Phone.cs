// Stand-in for the phone, which a real build reaches through the app's Android plug-in: installed
// packages, toasts, a two-button dialog (its answer comes back as a message to gameConfigs) and
// local notifications, kept so that they can be read.
using System.Collections.Generic;
using UnityEngine;

public static class Phone
{
    public static readonly HashSet<string> InstalledPackages = new HashSet<string>();
    public static readonly Dictionary<int, (int seconds, string text)> ScheduledNotifications = new Dictionary<int, (int, string)>();

    public static bool IsInstalled(string package) { return InstalledPackages.Contains(package); }

    /// <summary>Host-side: the player installs that package.</summary>
    public static void Install(string package) { InstalledPackages.Add(package); }

    public static void Toast(string message) { Debug.Log("Toast: " + message); }

    public static void ShowDialog(string title, string message, string yes, string no)
    {
        Debug.Log("Dialog [" + title + "] " + message + " (" + yes + " / " + no + ")");
    }

    public static void ScheduleNotification(int id, int seconds, string text)
    {
        ScheduledNotifications[id] = (seconds, text);
        Debug.Log("Notification " + id + " in " + seconds + " s: " + text);
    }

    public static void CancelAllNotifications() { ScheduledNotifications.Clear(); }
}
