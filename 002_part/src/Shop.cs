using System;
using UnityEngine;

public static class Shop
{
    public static GameObject buttonSource;

    public static void Initialise()
    {
        throw new NotImplementedException();
    }

    public static void GivePurchasedProduct(string productName)
    {
        throw new NotImplementedException();
    }

    public static float AverageTeamRatingForShopPrices(int numPlayers)
    {
        throw new NotImplementedException();
    }
}
