using System;
using UnityEngine;
using UnityEngine.Purchasing;

public static class Shop
{
    public static GameObject buttonSource;

    private static readonly string[] productIDs =
    {
        Constants.PRODUCT_ID_BUNDLE_1_0,
        Constants.PRODUCT_ID_BUNDLE_1,
        Constants.PRODUCT_ID_BUNDLE_2,
        Constants.PRODUCT_ID_BUNDLE_3,
        Constants.PRODUCT_ID_CREDITS_1,
        Constants.PRODUCT_ID_CREDITS_2,
        Constants.PRODUCT_ID_CREDITS_3,
        Constants.PRODUCT_ID_CREDITS_4,
        Constants.PRODUCT_ID_CREDITS_5,
        Constants.PRODUCT_ID_CREDITS_6
    };

    private static StoreListener storeListener;

    /// <summary>
    /// Registers every product with the store once; the store answers through the listener on a
    /// later frame.
    /// </summary>
    public static void Initialise()
    {
        if (storeListener != null)
        {
            return;
        }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string productID in productIDs)
        {
            builder.AddProduct(productID, ProductType.Consumable);
        }

        storeListener = new StoreListener();
        UnityPurchasing.Initialize(storeListener, builder);
    }

    public static void GivePurchasedProduct(string productName)
    {
        throw new NotImplementedException();
    }

    public static float AverageTeamRatingForShopPrices(int numPlayers)
    {
        throw new NotImplementedException();
    }

    private class StoreListener : IStoreListener
    {
        public IStoreController controller;
        public IExtensionProvider extensions;

        public void OnInitialized(IStoreController storeController, IExtensionProvider extensionProvider)
        {
            controller = storeController;
            extensions = extensionProvider;
            Debug.Log("+++ Shop initialised with " + storeController.products.all.Length + " products");
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogWarning("Shop initialisation failed: " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            GivePurchasedProduct(e.purchasedProduct.definition.id);
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.LogWarning("Purchase failed: " + (product != null ? product.definition.id : "?") + " " + reason);
        }
    }
}
