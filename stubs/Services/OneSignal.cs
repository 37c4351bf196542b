// Stand-in for the OneSignal push service: keeps the notification handler and the tags it is sent,
// and delivers a notification that the host or a test hands it.
using System.Collections.Generic;
using System.Linq;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

    static NotificationReceived handler;
    public static readonly Dictionary<string, string> Tags = new Dictionary<string, string>();
    public static bool Vibrate = true, InAppAlerts = true;

    public static void Init(string appId, string googleProjectNumber, NotificationReceived notificationDelegate) { handler = notificationDelegate; }
    public static void SendTag(string key, string value) { Tags[key] = value; }
    public static void EnableVibrate(bool enable) { Vibrate = enable; }
    public static void EnableInAppAlertNotification(bool enable) { InAppAlerts = enable; }

    /// <summary>Host-side: a push arrives; data is "key=value" pairs joined by '&amp;', none when empty.</summary>
    public static void Deliver(string message, bool isActive, string data = null)
    {
        var additionalData = string.IsNullOrEmpty(data) ? null
            : data.Split('&').Select(p => p.Split('=')).ToDictionary(p => p[0], p => (object)p[1]);
        handler?.Invoke(message, additionalData, isActive);
    }
}
