/*
 * Receives result strings on a Unity object that survives scene loads, turns a successful
 * comma-separated result into a one-shot callback plus a saved NoAds flag, and each frame checks a
 * pause flag to show a screen ad after five seconds. Its static fields are shared state that other
 * code sets and reads.
 */
using UnityEngine;
using System;

public class AdPayCallback : MonoBehaviour
{
    private Action<string> callback = null;

    private static AdPayCallback mInstance;
    public static int _id=0;
    public static AdPayCallback Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new AdPayCallback();
            }
            return mInstance;
        }
    }

    private void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        // The scene object replaces whatever the Instance getter stored.
        mInstance = this;
        //在切换场景的时候该物体没有被销毁
        DontDestroyOnLoad(gameObject);
    }
    public static string _pay="";
    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);
		if (!string.IsNullOrEmpty(result))
        {
            string[] d = result.Split(',');
            // For "1,7,abc" the callback receives "abc"; any other first field is ignored.
            if (d[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payid : " + d[1]);
                Debug.Log("+++AdPayCallback payStr : " + d[2]);
                if (callback != null)
                {
                    PlayerPrefs.SetInt("NoAds", 1);
                    callback(d[2]);
                    // Clearing the callback means each SetCallback fires at most once.
                    callback = null;
                }
            }
		}
    }

    public void SetCallback(Action<string> action)
    {
        callback = action;
    }

    public static bool pause = false;
    public static float pauseTime = 0f;
    public static float realTime = 0f;
    void Update()
    {
        realTime = Time.realtimeSinceStartup;
        if (pause) {
            // Uses unscaled real time, so with pauseTime 10 the ad shows once realTime reaches 15,
            // even if timeScale is zero.
            if (realTime - pauseTime >= 5f) {
                Adunion4Unity.Instance.DoScreenAd("11");
                pause = false;
            }
        }
    }

    public static bool doubleReward=false;
    public static string[] products = { "smc_bundle_1", "smc_bundle_2", "smc_bundle_3", "smc_credits_1", "smc_credits_2", "smc_credits_3", "smc_credits_4", "smc_credits_5", "smc_credits_6", "smc_credits_1_0" };
    public static bool menuFlag = false;
}
