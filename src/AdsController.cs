using UnityEngine;

public class AdsController : MonoBehaviour
{
    private const string SCREEN_AD_ID = "11";

    private static AdsController mInstance;

    private bool interstitialLoaded;

    public static AdsController Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new GameObject("AdsController").AddComponent<AdsController>();
            }
            return mInstance;
        }
    }

    private void Awake()
    {
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Ads run only while the server allows the interstitial and the player has never paid.
    /// </summary>
    private static bool AdsAllowed()
    {
        return Game.enableInHouseInterstitial && PlayerPrefs.GetInt("NoAds") != 1;
    }

    public void LoadInterstitial()
    {
        interstitialLoaded = AdsAllowed();
    }

    public void ShowInterstitial()
    {
        if (interstitialLoaded && AdsAllowed())
        {
            Debug.Log("+++ AdsController interstitial");
            Adunion4Unity.Instance.DoScreenAd(SCREEN_AD_ID);
        }
        interstitialLoaded = false;
    }

    /// <summary>
    /// Back from a pause, AdPayCallback's timer shows the screen ad a few seconds later.
    /// </summary>
    private void OnApplicationPause(bool paused)
    {
        if (!paused && AdsAllowed())
        {
            AdPayCallback.pause = true;
            AdPayCallback.pauseTime = Time.realtimeSinceStartup;
        }
    }
}
