using System;
using UnityEngine;

public class ShopScreen : MonoBehaviour
{
    public enum ScreenTypes
    {
        Bundles,
        Cash,
        Points,
        Credits,
        Spotlight
    }

    public void DrawShopScreen(ScreenTypes screenType)
    {
        throw new NotImplementedException();
    }
}
