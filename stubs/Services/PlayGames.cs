// Stand-in for the Play Games plugin, a sign-in service that is not rebuilt here: signing in always
// succeeds, the leaderboard and achievement screens print, unlocked achievements and saved games are
// kept in memory, and the player's pick in the saved-games list is a host-side call.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GPGSnapshotMetadata
{
    public string name;
    public override string ToString() { return "GPGSnapshotMetadata name=" + name; }
}

public class GPGSnapshot
{
    public GPGSnapshotMetadata metadata;
    public byte[] snapshotData;
    public override string ToString() { return "GPGSnapshot " + metadata + " bytes=" + snapshotData.Length; }
}

public static class GPGManager
{
    public static event Action<GPGSnapshotMetadata> snapshotListUserSelectedSnapshotEvent;
    public static event Action snapshotListUserRequestedNewSnapshotEvent;
    public static event Action<GPGSnapshot> loadSnapshotSucceededEvent;

    /// <summary>Host-side: the player picks this save in the saved-games list.</summary>
    public static void PickSnapshot(string name) { snapshotListUserSelectedSnapshotEvent?.Invoke(new GPGSnapshotMetadata { name = name }); }

    /// <summary>Host-side: the player asks for a new save in the saved-games list.</summary>
    public static void PickNewSnapshot() { snapshotListUserRequestedNewSnapshotEvent?.Invoke(); }

    internal static void LoadSucceeded(GPGSnapshot snapshot) { loadSnapshotSucceededEvent?.Invoke(snapshot); }
}

public static class PlayGameServices
{
    static bool signedIn;
    static readonly Dictionary<string, byte[]> snapshots = new Dictionary<string, byte[]>();
    public static readonly HashSet<string> UnlockedAchievements = new HashSet<string>();

    public static void authenticate() { signedIn = true; Debug.Log("Play Games: signed in"); }
    public static bool isSignedIn() { return signedIn; }
    public static void signOut() { signedIn = false; Debug.Log("Play Games: signed out"); }
    public static void showLeaderboards() { Debug.Log("Play Games: leaderboards screen"); }
    public static void showAchievements() { Debug.Log("Play Games: achievements screen"); }

    public static void unlockAchievement(string achievementId)
    {
        if (UnlockedAchievements.Add(achievementId)) Debug.Log("Play Games: achievement unlocked " + achievementId);
    }

    public static void showSnapshotList(int maxSavedGamesToShow, string title, bool allowAddButton, bool allowDelete)
    {
        Debug.Log("Play Games: " + title + ": " + string.Join(", ", snapshots.Keys));
    }

    public static void loadSnapshot(string snapshotName)
    {
        if (snapshots.TryGetValue(snapshotName, out var data))
            GPGManager.LoadSucceeded(new GPGSnapshot { metadata = new GPGSnapshotMetadata { name = snapshotName }, snapshotData = data });
        else
            Debug.Log("Play Games: no saved game " + snapshotName);
    }

    /// <summary>Host-side: a saved game in the player's cloud.</summary>
    public static void StoreSnapshot(string snapshotName, string data) { snapshots[snapshotName] = Encoding.UTF8.GetBytes(data); }
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj) { Debug.Log(obj); }
    }
}
