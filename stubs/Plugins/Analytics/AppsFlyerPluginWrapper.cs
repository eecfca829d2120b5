// Stand-in for the AppsFlyer analytics plug-in wrapper: records nothing.
using System.Collections.Generic;

public static class AppsFlyerPluginWrapper
{
    public static void SetupAppsFlyer(string appId)
    {
    }

    public static void SetCustomerUserID(string customerUserId)
    {
    }

    public static void TrackEvent(string eventName, string eventValue)
    {
    }

    public static void TrackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
    }
}
