using System;
using UnityEngine;

public class AdsController : MonoBehaviour
{
    private static AdsController mInstance;

    public static AdsController Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new AdsController();
            }
            return mInstance;
        }
    }

    private void Awake()
    {
        mInstance = this;
    }

    public void LoadInterstitial()
    {
        throw new NotImplementedException();
    }

    public void ShowInterstitial()
    {
        throw new NotImplementedException();
    }
}
