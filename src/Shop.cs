using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;

public static class Shop
{
    /// <summary>
    /// The button the last purchase or video started from; the credits fly from it.
    /// </summary>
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

    /// <summary>
    /// What each product gives: credits and club points. The limited-time offer (1_0) is bundle 1
    /// at its own price.
    /// </summary>
    private static readonly Dictionary<string, int[]> productContents = new Dictionary<string, int[]>
    {
        { Constants.PRODUCT_ID_BUNDLE_1_0, new[] { Constants.AMOUNT_BUNDLE_CREDIT_1, Constants.AMOUNT_BUNDLE_CP_1 } },
        { Constants.PRODUCT_ID_BUNDLE_1, new[] { Constants.AMOUNT_BUNDLE_CREDIT_1, Constants.AMOUNT_BUNDLE_CP_1 } },
        { Constants.PRODUCT_ID_BUNDLE_2, new[] { Constants.AMOUNT_BUNDLE_CREDIT_2, Constants.AMOUNT_BUNDLE_CP_2 } },
        { Constants.PRODUCT_ID_BUNDLE_3, new[] { Constants.AMOUNT_BUNDLE_CREDIT_3, Constants.AMOUNT_BUNDLE_CP_3 } },
        { Constants.PRODUCT_ID_CREDITS_1, new[] { Constants.AMOUNT_CREDIT_1, 0 } },
        { Constants.PRODUCT_ID_CREDITS_2, new[] { Constants.AMOUNT_CREDIT_2, 0 } },
        { Constants.PRODUCT_ID_CREDITS_3, new[] { Constants.AMOUNT_CREDIT_3, 0 } },
        { Constants.PRODUCT_ID_CREDITS_4, new[] { Constants.AMOUNT_CREDIT_4, 0 } },
        { Constants.PRODUCT_ID_CREDITS_5, new[] { Constants.AMOUNT_CREDIT_5, 0 } },
        { Constants.PRODUCT_ID_CREDITS_6, new[] { Constants.AMOUNT_CREDIT_6, 0 } }
    };

    public const int VIDEO_REWARD_CREDITS = 100;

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

    public static int GetProductCredits(string productName)
    {
        return productContents.ContainsKey(productName) ? productContents[productName][0] : 0;
    }

    public static int GetProductClubPoints(string productName)
    {
        return productContents.ContainsKey(productName) ? productContents[productName][1] : 0;
    }

    /// <summary>
    /// The store's price of a product; empty while the store has not answered or gives none.
    /// </summary>
    public static string GetProductPrice(string productName)
    {
        if (storeListener == null || storeListener.controller == null)
        {
            return string.Empty;
        }
        Product product = storeListener.controller.products.WithID(productName);
        return product != null ? product.metadata.localizedPriceString : string.Empty;
    }

    /// <summary>
    /// Starts paying for a product with money: through the China build's iOS payment bridge, else
    /// through the store. The product is given only when the payment comes back paid.
    /// </summary>
    public static void BuyProduct(string productName, GameObject source)
    {
        buttonSource = source;
        if (Game.instance.IsChinaBuild && Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Game.instance.WanCMSPaymentInit(productName);
            return;
        }

        Product product = storeListener != null && storeListener.controller != null ? storeListener.controller.products.WithID(productName) : null;
        if (product == null || !product.availableToPurchase)
        {
            Debug.LogWarning("Purchase not possible: " + productName + " is not available from the store");
            Helpers.ShowToast(Translation.GetText("purchase-failed"));
            return;
        }
        UI.GetInstance().ShowGenericLoading();
        storeListener.controller.InitiatePurchase(product);
    }

    /// <summary>
    /// Grants what a paid product gives: its credits and club points.
    /// </summary>
    public static void GivePurchasedProduct(string productName)
    {
        if (!productContents.ContainsKey(productName))
        {
            Debug.LogWarning("Unknown product: " + productName);
            return;
        }
        Debug.Log("+++ GivePurchasedProduct " + productName);

        Game.instance.AddSMCredits(GetProductCredits(productName), buttonSource);
        int clubPoints = GetProductClubPoints(productName);
        if (clubPoints > 0)
        {
            Game.instance.AddClubPoints(clubPoints);
            UI.GetInstance().UpdateTopBar();
            UI.GetInstance().UpdateClubPointsBlobs();
        }
        Helpers.ShowToast(Translation.GetText("purchase-complete"));
        AfterShopChange();
    }

    /// <summary>
    /// Buys cash or club points with credits. The server holds the credit balance: it takes the
    /// credits, and only then is the cash or the points given.
    /// </summary>
    public static void BuyWithCredits(string productName, int credits, int amount, GameObject source)
    {
        if (Game.instance.SMCredits < credits)
        {
            ShowNotEnoughCredits();
            return;
        }
        buttonSource = source;
        UI.GetInstance().ShowGenericLoading();

        Dictionary<string, string> form = new Dictionary<string, string>();
        form.Add("action", "sync");
        form.Add("productname", productName);
        form.Add("credits", credits.ToString());
        form.Add("amount", amount.ToString());
        form.Add("clubdataid", Club.GetClubDataID(Game.GetCurrentUserClubID()).ToString());
        new AjaxRequest().Post(form, BuyWithCreditsCallback);
    }

    public static void BuyWithCreditsCallback(WWW response)
    {
        UI.GetInstance().HideGenericLoading();

        SimpleJSON.JSONNode json = string.IsNullOrEmpty(response.text) ? null : SimpleJSON.JSON.Parse(response.text);
        if (json == null || !json["success"].AsBool)
        {
            Debug.LogWarning("Purchase with credits refused: " + response.text);
            Helpers.ShowToast(Translation.GetText("purchase-failed"));
            return;
        }

        string productName = json["posted"]["productname"].Value;
        int amount = json["posted"]["amount"].AsInt;
        Game.instance.SaveSMCreditValue(json["balance"].AsInt);
        if (productName == "cash")
        {
            ManagedClub club = Game.instance.ManagedClub[Game.instance.g_currUser];
            club.Balance += amount;
            club.BalanceSheet[club.CurrentBalanceSheet].OtherIncome += amount;
            if (buttonSource != null)
            {
                UI.GetInstance().DrawCashFlying(buttonSource);
            }
        }
        else if (productName == "clubpoints")
        {
            Game.instance.AddClubPoints(amount);
            UI.GetInstance().UpdateClubPointsBlobs();
        }
        UI.GetInstance().UpdateTopBar();
        Helpers.ShowToast(Translation.GetText("purchase-complete"));
        AfterShopChange();
    }

    /// <summary>
    /// Asks the ad network for the rewarded video; the store's video callback gives the credits
    /// once the network reports the video watched to the end.
    /// </summary>
    public static void WatchVideo(GameObject source)
    {
        buttonSource = source;
        AdVedioCallBack.storeFlag = true;
        Adunion4Unity.Instance.DoVideoAd();
    }

    public static void ShowNotEnoughCredits()
    {
        ModalController.Instance().ShowConfirmModal("not-enough-credits", "not-enough-credits", () =>
        {
            ModalController.Instance().CloseAllModals();
            UI.GetInstance().ChangeScreen(Constants.SCREEN_ID_SHOP, ShopScreen.ScreenTypes.Credits);
        }, "go-to-shop");
    }

    /// <summary>
    /// What was bought in a career is saved at once.
    /// </summary>
    private static void AfterShopChange()
    {
        if (Game.GetCurrentUserClubID() != 0)
        {
            Save.SaveData(Save.currentSlot, true);
        }
    }

    /// <summary>
    /// The average rating of the user club's best numPlayers players, which scales the cash the
    /// shop sells.
    /// </summary>
    public static float AverageTeamRatingForShopPrices(int numPlayers)
    {
        List<int> ratings = Club.GetPlayers(Game.GetCurrentUserClubID())
            .Select(p => Player.GetRatingQuick(p, Game.instance.CurrentDate))
            .OrderByDescending(r => r).Take(numPlayers).ToList();
        return ratings.Count == 0 ? 0f : (float)ratings.Average();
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
            UI.GetInstance().HideGenericLoading();
            PlayerPrefs.SetInt("NoAds", 1);
            GivePurchasedProduct(e.purchasedProduct.definition.id);
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            UI.GetInstance().HideGenericLoading();
            Debug.LogWarning("Purchase failed: " + (product != null ? product.definition.id : "?") + " " + reason);
            Helpers.ShowToast(Translation.GetText("purchase-failed"));
        }
    }
}
