/*
 * Wraps Facebook SDK calls: a login asking for profile and email read permissions, and Graph API
 * queries for the user's email or for name, email and currency. Each reports back through a
 * FacebookCallback, and the Graph calls count as successful when their error text is empty.
 * AwardFacebookLoginReward is meant to run after login. It needs a current access token, stores
 * the user id and optional email in PlayerPrefs, then starts a backend sync and redraws the start
 * screen.
 */
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

public static class FacebookManager
{
    private const string PREF_FACEBOOK_EMAIL = "preffacebookemail";

    public static bool Initialised
    {
        get { return FB.IsInitialized; }
    }

    public static void FacebookLogin(FacebookCallback onComplete)
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "email" }, delegate (ILoginResult result)
        {
            // Success needs the SDK to report a login, no error and no cancellation. The callback
            // always runs with the raw result, whether or not the login succeeded.
            bool success = FB.IsLoggedIn && string.IsNullOrEmpty(result.Error) && !result.Cancelled;
            if (!success)
            {
                Debug.LogWarning("Facebook login failed: " + (result.Cancelled ? "cancelled" : result.Error));
            }
            onComplete(success, result);
        });
    }

    public static void GetEmailAddress(FacebookCallback onComplete)
    {
        FB.API("/me?fields=email", HttpMethod.GET, delegate (IGraphResult result)
        {
            onComplete(string.IsNullOrEmpty(result.Error), result);
        });
    }

    public static void GetGameroomInitialData(FacebookCallback onComplete)
    {
        FB.API("/me?fields=name,email,currency", HttpMethod.GET, delegate (IGraphResult result)
        {
            onComplete(string.IsNullOrEmpty(result.Error), result);
        });
    }

    public static void SaveFacebookEmailAddress(string email)
    {
        PlayerPrefs.SetString(PREF_FACEBOOK_EMAIL, email);
    }

    /// <summary>
    /// After a successful login: the Facebook id is kept (which hides the connect button), the
    /// email too when Facebook gave one, and the server is synced again so it can grant the
    /// connection's extra save slots.
    /// </summary>
    public static void AwardFacebookLoginReward(string email, int verified)
    {
        AccessToken token = AccessToken.CurrentAccessToken;
        if (token == null)
        {
            // Without a current token nothing is stored and no sync starts.
            return;
        }
        PlayerPrefs.SetString(Constants.PREF_FACEBOOK_ID, token.UserId);
        // The email is stored only when verified is exactly 1.
        if (verified == 1)
        {
            SaveFacebookEmailAddress(email);
        }
        // The pref key makes the analytics event fire once per install, not on every login.
        if (!PlayerPrefs.HasKey(Constants.PREFS_ANALYTICS_FACEBOOK_LOGIN))
        {
            AppsFlyerPluginWrapper.TrackEvent("FacebookLogin", "true");
            PlayerPrefs.SetInt(Constants.PREFS_ANALYTICS_FACEBOOK_LOGIN, 1);
        }
        Game.instance.StartBackendSync();
        UI.GetInstance().DrawStartScreen();
    }
}
