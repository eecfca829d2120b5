/*
 * Receives ad results from native code as string messages. handleResult runs the callback set by
 * SetCallback when the first comma-separated field is "1". handleIconClick raises a static flag.
 * DoDelay schedules a screen ad, which Update shows five real-time seconds later. Awake makes the
 * scene object the shared instance and keeps it across scene loads.
 */
using UnityEngine;
using System;

public class AdVedioCallBack : MonoBehaviour
{
    private Action callback = null;

    private static AdVedioCallBack mInstance;
    public static AdVedioCallBack Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new AdVedioCallBack();
            }
            return mInstance;
        }
    }

    public static bool endFlag = false;
    public static bool storeFlag = false;

    private void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            string[] d = result.Split(',');
            if (d[0].Equals("1"))
            {
                if (callback != null)
                {
                    callback();
                    // The callback is cleared after it runs, so each SetCallback fires at most
                    // once.
                    callback = null;
                }
            }
        }
    }

    // The native side calls this when the player taps the ad SDK's video icon; UI.Update then
    // waits for that video's result with VideoCallBack2, which also hides the icon.
    public void handleIconClick(string result)
    {
        endFlag = true;
    }

    public void SetCallback(Action action)
    {
        callback = action;
    }

    private string delayedAdId = null;
    private float delayStartTime = 0f;

    public void DoDelay(string adId)
    {
        delayedAdId = adId;
        delayStartTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        // Real time ignores Time.timeScale, so the wait runs on even while the game is paused. A
        // second DoDelay before the ad fires replaces the id and restarts the wait.
        if (delayedAdId != null && Time.realtimeSinceStartup - delayStartTime >= 5f)
        {
            Adunion4Unity.Instance.DoScreenAd(delayedAdId);
            delayedAdId = null;
        }
    }
}
