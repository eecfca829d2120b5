using System;
using System.Collections.Generic;
using Facebook.Unity;

public static class FacebookManager
{
    public static bool Initialised
    {
        get { return FB.IsInitialized; }
    }

    public static void FacebookLogin(FacebookCallback onComplete)
    {
        FB.LogInWithReadPermissions(new List<string> { "public_profile", "email" }, delegate (ILoginResult result)
        {
            onComplete(FB.IsLoggedIn && string.IsNullOrEmpty(result.Error) && !result.Cancelled, result);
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
        throw new NotImplementedException();
    }

    public static void AwardFacebookLoginReward(string email, int verified)
    {
        throw new NotImplementedException();
    }
}
