// Stand-in for the Facebook SDK, a sign-in service that is not rebuilt here: log-in always succeeds,
// and sharing or inviting only prints what would be sent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        public static void Init() { IsInitialized = true; }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<bool> callback)
        {
            IsLoggedIn = true;
            Debug.Log("Facebook: logged in (" + string.Join(", ", permissions) + ")");
            callback(IsLoggedIn);
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
            Debug.Log("Facebook: logged out");
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription)
        {
            Debug.Log("Facebook: shared " + contentURL + " \"" + contentTitle + "\": " + contentDescription);
        }

        public static void AppRequest(string message, string title)
        {
            Debug.Log("Facebook: invite \"" + title + "\": " + message);
        }
    }
}
