using UnityEngine;

/// <summary>
/// Sharing the game's store page goes to the platform's share sheet, which this build has not:
/// the call is taken and nothing is recorded.
/// </summary>
public static class ShareController
{
    public static void ShareLink(string language)
    {
        string link = Application.platform == RuntimePlatform.IPhonePlayer
            ? Constants.APPLE_STORE_LINK
            : "https://play.google.com/store/apps/details?id=" + Application.identifier + "&hl=" + language;
        Debug.Log("+++ ShareLink " + link);
    }
}
