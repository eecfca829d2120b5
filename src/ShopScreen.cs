/*
 * Draws the shop tab picked by ScreenTypes. It hides all rows under Products, then shows a row for
 * each offer by name. Store products come from fixed product ids and are priced through Shop. Cash
 * and points packs come from parallel constant arrays and are paid for in credits. Each row's Buy
 * button hands the product data and its own GameObject to the matching Shop call.
 */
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

    /// <summary>
    /// Indexed by (int)ScreenTypes, so its order must match the enum's.
    /// </summary>
    private static readonly string[] tabKeys = { "bundles", "cash", "points", "credits", "spotlight" };

    private static readonly string[] bundleIDs = { Constants.PRODUCT_ID_BUNDLE_1, Constants.PRODUCT_ID_BUNDLE_2, Constants.PRODUCT_ID_BUNDLE_3 };

    private static readonly string[] creditIDs =
    {
        Constants.PRODUCT_ID_CREDITS_1, Constants.PRODUCT_ID_CREDITS_2, Constants.PRODUCT_ID_CREDITS_3,
        Constants.PRODUCT_ID_CREDITS_4, Constants.PRODUCT_ID_CREDITS_5, Constants.PRODUCT_ID_CREDITS_6
    };

    /// <summary>
    /// Index i here pairs with cashCredits[i] and the row Cash{i+1}, so both arrays must be the
    /// same length and order.
    /// </summary>
    private static readonly int[] cashAmounts =
    {
        Constants.DEFAULT_CASH_BUNDLE1_AMOUNT, Constants.DEFAULT_CASH_BUNDLE2_AMOUNT, Constants.DEFAULT_CASH_BUNDLE3_AMOUNT,
        Constants.DEFAULT_CASH_BUNDLE4_AMOUNT, Constants.DEFAULT_CASH_BUNDLE5_AMOUNT, Constants.DEFAULT_CASH_BUNDLE6_AMOUNT
    };

    private static readonly int[] cashCredits =
    {
        Constants.CREDIT_AMOUNT_CASH_BUNDLE_1, Constants.CREDIT_AMOUNT_CASH_BUNDLE_2, Constants.CREDIT_AMOUNT_CASH_BUNDLE_3,
        Constants.CREDIT_AMOUNT_CASH_BUNDLE_4, Constants.CREDIT_AMOUNT_CASH_BUNDLE_5, Constants.CREDIT_AMOUNT_CASH_BUNDLE_6
    };

    /// <summary>
    /// Index i pairs with pointsCredits[i] and the row Points{i+1}.
    /// </summary>
    private static readonly int[] pointsAmounts =
    {
        Constants.AMOUNT_CP_BUNDLE_1, Constants.AMOUNT_CP_BUNDLE_2, Constants.AMOUNT_CP_BUNDLE_3,
        Constants.AMOUNT_CP_BUNDLE_4, Constants.AMOUNT_CP_BUNDLE_5, Constants.AMOUNT_CP_BUNDLE_6
    };

    private static readonly int[] pointsCredits =
    {
        Constants.CREDIT_AMOUNT_CP_BUNDLE_1, Constants.CREDIT_AMOUNT_CP_BUNDLE_2, Constants.CREDIT_AMOUNT_CP_BUNDLE_3,
        Constants.CREDIT_AMOUNT_CP_BUNDLE_4, Constants.CREDIT_AMOUNT_CP_BUNDLE_5, Constants.CREDIT_AMOUNT_CP_BUNDLE_6
    };

    /// <summary>
    /// The tab's products, a row each (Products/{id}) with what it gives, its price and Buy:
    /// bundles and credits for money through the store, cash (scaled by the team's rating) and
    /// club points for credits; the spotlight holds the limited-time offer while it runs, the free
    /// video and the largest bundle.
    /// </summary>
    public void DrawShopScreen(ScreenTypes screenType)
    {
        UIRows.SetText(transform, "Title", Translation.GetText("shop") + ": " + Translation.GetText(tabKeys[(int)screenType]));

        Transform list = transform.Find("Products");
        UIRows.HideRows(list);
        switch (screenType)
        {
            case ScreenTypes.Bundles:
                foreach (string id in bundleIDs)
                {
                    DrawProductRow(list, id);
                }
                break;
            case ScreenTypes.Cash:
                for (int i = 0; i < cashAmounts.Length; i++)
                {
                    // The base amount is passed through Game.GetCashAmount and cut to an int; the
                    // same number is shown and given on purchase.
                    int cash = (int)Game.instance.GetCashAmount(cashAmounts[i]);
                    DrawCreditsRow(list, "Cash" + (i + 1), Helpers.GetValueText(cash, true), "cash", cashCredits[i], cash);
                }
                break;
            case ScreenTypes.Points:
                for (int i = 0; i < pointsAmounts.Length; i++)
                {
                    DrawCreditsRow(list, "Points" + (i + 1), pointsAmounts[i] + " " + Translation.GetText("club-points"), "clubpoints", pointsCredits[i], pointsAmounts[i]);
                }
                break;
            case ScreenTypes.Credits:
                DrawVideoRow(list);
                foreach (string id in creditIDs)
                {
                    DrawProductRow(list, id);
                }
                break;
            case ScreenTypes.Spotlight:
                if (Game.CanHaveSpecialOffer())
                {
                    Transform offer = DrawProductRow(list, Constants.PRODUCT_ID_BUNDLE_1_0);
                    // The Info text shows one day after Game.GetSpecialOfferDate, as day, month
                    // and time.
                    UIRows.SetText(offer, "Info", Translation.GetText("limited-time-offer") + " " + Game.GetSpecialOfferDate().AddDays(1).ToString("dd MMM HH:mm"));
                }
                DrawVideoRow(list);
                DrawProductRow(list, Constants.PRODUCT_ID_BUNDLE_3);
                break;
        }
    }

    /// <summary>
    /// What a product bought with money gives: credits, and club points for a bundle.
    /// </summary>
    public static string GetProductText(string productName)
    {
        // The credits are formatted with "#,###0", so 12500 shows with a group separator, for
        // example "12,500", and 0 shows as "0".
        string text = string.Format("{0:#,###0}", Shop.GetProductCredits(productName)) + " " + Translation.GetText("credits");
        if (Shop.GetProductClubPoints(productName) > 0)
        {
            text += " + " + Shop.GetProductClubPoints(productName) + " " + Translation.GetText("club-points");
        }
        return text;
    }

    private static Transform DrawProductRow(Transform list, string productName)
    {
        Transform row = UIRows.ShowRow(list, productName);
        UIRows.SetText(row, "Name", GetProductText(productName));
        string price = Shop.GetProductPrice(productName);
        // Shop.GetProductPrice returns an empty string when there is no store price, and the row
        // then shows the price-unavailable text.
        UIRows.SetText(row, "Price", price != string.Empty ? price : Translation.GetText("price-unavailable"));
        Transform buy = row.Find("BuyBtn");
        // The button's own GameObject goes to Shop.BuyProduct together with the product id.
        UIRows.SetButton(buy, Translation.GetText("buy"), () => Shop.BuyProduct(productName, buy.gameObject));
        return row;
    }

    /// <summary>
    /// Draws a pack bought with credits: productName says what is bought, credits is the cost and
    /// amount is how much is given.
    /// </summary>
    private static void DrawCreditsRow(Transform list, string rowName, string name, string productName, int credits, int amount)
    {
        Transform row = UIRows.ShowRow(list, rowName);
        UIRows.SetText(row, "Name", name);
        UIRows.SetText(row, "Price", string.Format("{0:#,###0}", credits) + " " + Translation.GetText("credits"));
        Transform buy = row.Find("BuyBtn");
        UIRows.SetButton(buy, Translation.GetText("buy"), () => Shop.BuyWithCredits(productName, credits, amount, buy.gameObject));
    }

    /// <summary>
    /// The free-credits row: its name shows Shop.VIDEO_REWARD_CREDITS, and its button calls
    /// Shop.WatchVideo.
    /// </summary>
    private static void DrawVideoRow(Transform list)
    {
        Transform row = UIRows.ShowRow(list, "Video");
        UIRows.SetText(row, "Name", Shop.VIDEO_REWARD_CREDITS + " " + Translation.GetText("credits"));
        UIRows.SetText(row, "Price", Translation.GetText("watch-video"));
        Transform watch = row.Find("BuyBtn");
        UIRows.SetButton(watch, Translation.GetText("free"), () => Shop.WatchVideo(watch.gameObject));
    }
}
