// Stand-in for the OneSignal push SDK (global OneSignal): calls are accepted and nothing is sent; no
// notification and no ids ever arrive.
using System.Collections.Generic;

public static class OneSignal
{
    public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
    public delegate void IdsAvailable(string playerID, string pushToken);

    public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate)
    {
    }

    public static void SendTag(string tagName, string tagValue)
    {
    }

    public static void GetIdsAvailable(IdsAvailable inIdsAvailableDelegate)
    {
    }
}
