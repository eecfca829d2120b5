/*
 * Drives the shop, rewarded-video, native-pay, rating and Facebook flows of the running game
 * through GameBoot text commands, then checks Game.instance, PlayerPrefs, ES2 and screen dumps.
 * Each test first boots the game: OpenShop gives a new career with the tutorial skipped and the
 * shop open, and OpenRateModal gives an offline start with the rate-app modal shown. GameBoot.Run
 * takes commands such as click, call, wait, type and show, and returns the text of every show,
 * which the asserts search for object names and quoted field values. Credit purchases reach
 * whichever server GAME_SERVER_URL names, and real-money purchases are paid only while
 * UnityPurchasing's test switch is on.
 */
using System;
using System.Collections.Generic;
using ServerStandIn;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Hierarchy path prefixes that tests extend with a child name, e.g. Products +
        /// "smc_bundle_3/BuyBtn" addresses that product's buy button.
        /// </summary>
        const string Products = "GameCanvas/ShopScreen/Products/";
        const string Tabs = "OverlayCanvas/SideBar/ShopTabs/";
        /// <summary>
        /// "(Clone)" is the name Unity gives an object instantiated from a prefab, which is how the
        /// modal exists at runtime.
        /// </summary>
        const string Rate = "OverlayCanvas/ModalController/RateAppModal(Clone)/";
        /// <summary>
        /// Calls handleResult on the AdVedioCallBack component; tests append "status,code,kind",
        /// where a leading 1 pays in the tests below and a leading 0 does not.
        /// </summary>
        const string VideoResult = "call AdVedioCallBack AdVedioCallBack handleResult ";

        /// <summary>
        /// Plays the shared new-career commands, skips the tutorial and opens the shop from the
        /// side menu; the final wait lets the screen build before the first show.
        /// </summary>
        static void OpenShop()
        {
            GameBoot.Start();
            GameBoot.Run(NewCareerTests.NewCareer);
            GameBoot.Run("click OverlayCanvas/Tutorial/Panel/SkipBtn", "click OverlayCanvas/SideBar/Menu/Panel/Shop", "wait");
        }

        // The messages the game logs from here on (the store URL goes to the log).
        static List<string> Log()
        {
            List<string> log = new List<string>();
            // Only messages logged after this subscription are captured, so callers subscribe
            // before the action whose output they check.
            Application.logMessageReceived += (message, trace, type) => log.Add(message);
            return log;
        }

        /// <summary>
        /// Opens the modal by calling ModalController directly instead of reaching it through play;
        /// wait 1 gives it time to appear.
        /// </summary>
        static void OpenRateModal()
        {
            GameBoot.Start(online: false);
            GameBoot.Run("wait", "call OverlayCanvas/ModalController ModalController ShowRateAppModal", "wait 1");
        }

        [Fact]
        public void EachShopTabShowsItsProductsAndPrices()
        {
            OpenShop();
            // Each Run clicks one tab and dumps the whole shop screen, so each string holds only
            // that tab's products.
            string bundles = GameBoot.Run("show GameCanvas/ShopScreen");
            string cash = GameBoot.Run("click " + Tabs + "Cash", "show GameCanvas/ShopScreen");
            string points = GameBoot.Run("click " + Tabs + "Points", "show GameCanvas/ShopScreen");
            string credits = GameBoot.Run("click " + Tabs + "Credits", "show GameCanvas/ShopScreen");
            // Stamps the offer date as now, which CanHaveSpecialOffer accepts for under a day, so
            // Spotlight is opened while an offer is running.
            PlayerPrefs.SetString("prefofferdate", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
            string spotlight = GameBoot.Run("click " + Tabs + "Spotlight", "show GameCanvas/ShopScreen");

            // Bundles are expected to show the translated unavailable text rather than a store
            // price.
            string unavailable = "Price \"" + Translation.GetText("price-unavailable") + "\"";
            Assert.Contains("smc_bundle_3", bundles);
            Assert.Contains(unavailable, bundles);
            // Cash and Points products cost in-game credits, so their prices read "<amount>
            // credits": 500 for Cash6 and 100 for Points6.
            Assert.Contains("Cash6", cash);
            Assert.Contains("Price \"500 " + Translation.GetText("credits") + "\"", cash);
            Assert.Contains("Points6", points);
            Assert.Contains("Price \"100 " + Translation.GetText("credits") + "\"", points);
            Assert.Contains("Video", credits);
            Assert.Contains("smc_credits_6", credits);
            Assert.Contains(Constants.PRODUCT_ID_BUNDLE_1_0, spotlight);
            Assert.Contains("smc_bundle_3", spotlight);
            // Points1 belongs to the Points tab, so its absence shows the Cash dump was not mixed
            // with another tab.
            Assert.DoesNotContain("Points1", cash);
        }

        [Fact]
        public void UnpaidPurchaseIsRefused()
        {
            OpenShop();
            int credits = Game.instance.SMCredits, points = Game.instance.ClubPoints;

            // The test switch is off, so the purchase ends unpaid; wait 2 covers the store round
            // trip before the toast is read.
            GameBoot.Run("click " + Products + "smc_bundle_3/BuyBtn", "wait 2");

            Assert.Contains(Translation.GetText("purchase-failed"), GameBoot.Run("show GameCanvas/Toast"));
            Assert.Equal(credits, Game.instance.SMCredits);
            Assert.Equal(points, Game.instance.ClubPoints);
            // NoAds is set by a paid purchase, so its absence confirms nothing was granted.
            Assert.False(PlayerPrefs.HasKey("NoAds"));
        }

        [Fact]
        public void FinishedVideoAfterAskingGivesHundredCredits()
        {
            OpenShop();
            GameBoot.Run("click " + Tabs + "Credits");
            // A known start of 40 makes each grant visible as an exact step of 100.
            Game.instance.SaveSMCreditValue(40);

            // A finished result with no Video press before it pays nothing: the reward needs a
            // request the player made.
            GameBoot.Run(VideoResult + "1,10,video");
            Assert.Equal(40, Game.instance.SMCredits);

            // The press opens a request, but the unfinished (0) result pays nothing and leaves 40.
            GameBoot.Run("click " + Products + "Video/BuyBtn", VideoResult + "0,10,video");
            Assert.Equal(40, Game.instance.SMCredits);

            // The next finished result still pays for that press: 40 + 100 = 140, also shown in
            // the top bar.
            GameBoot.Run(VideoResult + "1,10,video");
            Assert.Equal(140, Game.instance.SMCredits);
            Assert.Contains("CoinAmount \"140\"", GameBoot.Run("show OverlayCanvas/TopBar/CurrencyBar/SMCredits"));

            // The press was used by the payment above, so another finished result leaves 140: one
            // press pays at most once.
            GameBoot.Run(VideoResult + "1,10,video");
            Assert.Equal(140, Game.instance.SMCredits);
        }

        [Fact]
        public void VideoFromTheAdIconPaysOnceItFinished()
        {
            OpenShop();
            Game.instance.SaveSMCreditValue(40);

            // Clicking the ad icon opens a request like the shop's Video button; the unfinished
            // result leaves 40.
            GameBoot.Run("call AdVedioCallBack AdVedioCallBack handleIconClick 1", VideoResult + "0,10,video");
            Assert.Equal(40, Game.instance.SMCredits);

            // A new icon click followed by a finished result pays 100: 40 + 100 = 140.
            GameBoot.Run("call AdVedioCallBack AdVedioCallBack handleIconClick 1", VideoResult + "1,10,video");
            Assert.Equal(140, Game.instance.SMCredits);
        }

        [Fact]
        public void NativePayReportWithNoPurchaseStartedGrantsNothing()
        {
            OpenShop();
            int credits = Game.instance.SMCredits, points = Game.instance.ClubPoints;

            // Both reports arrive with no purchase started in the shop, so even the paid one
            // (leading 1) must leave credits, points and NoAds unchanged.
            GameBoot.Run("call AdPayCallback AdPayCallback handleResult 0,3,smc_credits_1",
                "call AdPayCallback AdPayCallback handleResult 1,3,smc_credits_1");

            Assert.Equal(credits, Game.instance.SMCredits);
            Assert.Equal(points, Game.instance.ClubPoints);
            Assert.False(PlayerPrefs.HasKey("NoAds"));
        }

        [Fact]
        public void FourStarsSubmittedOpensTheStoreAndIsNotAskedAgain()
        {
            OpenRateModal();
            // Logging starts once the modal is up, so only output from the clicks below is
            // captured.
            List<string> log = Log();

            // No star is Gold yet; submitting then shows the question toast again and opens no
            // URL.
            Assert.DoesNotContain("Gold", GameBoot.Run("show " + Rate + "Stars"));
            GameBoot.Run("click " + Rate + "BottomPanel/RateAppButton");
            Assert.Contains(Translation.GetText("rate-app-question"), GameBoot.Run("show GameCanvas/Toast"));
            Assert.DoesNotContain(log, m => m.StartsWith("OpenURL"));

            // Clicking the fourth star fills the stars up to it; splitting on "Gold" gives one
            // more piece than it occurs, so 5 − 1 = 4.
            string stars = GameBoot.Run("click " + Rate + "Stars/Star4/White", "show " + Rate + "Stars");
            Assert.Equal(4, stars.Split("Gold").Length - 1);
            GameBoot.Run("click " + Rate + "BottomPanel/RateAppButton");

            // Four stars submitted is enough to open the store page for this app's identifier.
            Assert.Contains("OpenURL: market://details?id=" + Application.identifier, log);
            // Asking again after a submitted rating shows no modal, so the answer is remembered.
            GameBoot.Run("call OverlayCanvas/ModalController ModalController ShowRateAppModal", "wait 1");
            Assert.DoesNotContain("RateAppModal", GameBoot.Run("show OverlayCanvas/ModalController"));
        }

        [Fact]
        public void FacebookConnectFailsCleanlyAndGrantsNothing()
        {
            GameBoot.Start();
            GameBoot.Run("wait");
            // Slots and Facebook id are read before the connect attempt so the asserts can prove
            // it wrote neither.
            string slots = PlayerPrefs.GetString("prefserversaveslots"), facebookId = PlayerPrefs.GetString(Constants.PREF_FACEBOOK_ID);

            // FacebookGameStart is called right after the button click, and both panels are dumped
            // into one string.
            string screen = GameBoot.Run("click GameCanvas/StartScreen/FacebookConnect/FBButton", "wait",
                "call GameContainer Game FacebookGameStart", "show GameCanvas/StartScreen/FacebookConnect", "show OverlayCanvas/LoadSpinner");

            // No error text, a button that is still a Button and an inactive spinner mean the
            // start screen stays usable for another try.
            Assert.DoesNotContain("error:", screen);
            Assert.Contains("FBButton [Button]", screen);
            Assert.Contains("LoadSpinner [inactive]", screen);
            Assert.Equal(facebookId, PlayerPrefs.GetString(Constants.PREF_FACEBOOK_ID));
            Assert.Equal(slots, PlayerPrefs.GetString("prefserversaveslots"));
            // A fresh start holds 0 credits, and the failed connect must not add any.
            Assert.Equal(0, Game.instance.SMCredits);
        }

        [Fact]
        public void PaidResultGrantsTheProductsCreditsPointsAndNoAds()
        {
            OpenShop();
            int credits = Game.instance.SMCredits, points = Game.instance.ClubPoints;
            // Paid purchases are on only for this click; the finally turns them off even if the
            // click throws, so later tests see unpaid purchases.
            UnityPurchasing.SetPaidForTests(true);
            try
            {
                GameBoot.Run("click " + Products + "smc_bundle_2/BuyBtn", "wait 2");
            }
            finally
            {
                UnityPurchasing.SetPaidForTests(false);
            }

            // smc_bundle_2 adds its credit and club-point amounts and sets NoAds to 1.
            Assert.Equal(credits + Constants.AMOUNT_BUNDLE_CREDIT_2, Game.instance.SMCredits);
            Assert.Equal(points + Constants.AMOUNT_BUNDLE_CP_2, Game.instance.ClubPoints);
            Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
            // An unknown product id grants nothing and does not throw.
            Shop.GivePurchasedProduct("no_such_product");
            Assert.Equal(credits + Constants.AMOUNT_BUNDLE_CREDIT_2, Game.instance.SMCredits);
        }

        [Fact]
        public void CreditsBalanceMovesIsKeptAndRefusesWhatItCannotPay()
        {
            OpenShop();
            Game.instance.SaveSMCreditValue(50);
            // 50 + 250 − 100 = 200, and the same value is persisted through ES2 under the key
            // below and shown in the top bar.
            Game.instance.AddSMCredits(250, null);
            Game.instance.RemoveSMCredits(100);
            Assert.Equal(200, Game.instance.SMCredits);
            Assert.Equal(200, ES2.Load<int>("unity_assetspolygon_count"));
            Assert.Contains("CoinAmount \"200\"", GameBoot.Run("show OverlayCanvas/TopBar/CurrencyBar/SMCredits"));

            // Short of the 500 credits Cash1 costs: refused before anything is asked of the server.
            double balance = Game.instance.ManagedClub[0].Balance;
            // A ConfirmModal with credits and club balance both unchanged is the refusal; it is
            // cancelled below before retrying.
            string modal = GameBoot.Run("click " + Tabs + "Cash", "click " + Products + "Cash1/BuyBtn", "wait", "show OverlayCanvas/ModalController");
            Assert.Contains("ConfirmModal(Clone)", modal);
            Assert.Equal(200, Game.instance.SMCredits);
            Assert.Equal(balance, Game.instance.ManagedClub[0].Balance);

            // With enough credits and a server that takes them, the cash arrives and the server's balance is kept.
            Game.instance.SaveSMCreditValue(600);
            // A second local server receives the purchase through GAME_SERVER_URL; the finally
            // stops it and points the variable back at GameBoot's shared server for later tests.
            GameServer paying = GameServer.Start();
            try
            {
                paying.AcceptCreditPurchasesForTests(1000);
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", paying.BaseUrl);
                // Cancelling the earlier confirm modal first frees the buy button for the retry.
                GameBoot.Run("click OverlayCanvas/ModalController/ConfirmModal(Clone)/CancelBtn", "click " + Products + "Cash1/BuyBtn", "wait");
            }
            finally
            {
                paying.Stop();
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameBoot.Server.BaseUrl);
            }
            // The expected 500 is not the local 600 − 500 = 100, so the credits after purchase are
            // the figure the server returned.
            Assert.Equal(500, Game.instance.SMCredits);
            // The club gains GetCashAmount of the bundle's default amount, truncated to int before
            // it is added.
            Assert.Equal(balance + (int)Game.instance.GetCashAmount(Constants.DEFAULT_CASH_BUNDLE1_AMOUNT), Game.instance.ManagedClub[0].Balance);
        }

        [Fact]
        public void SpecialOfferRunsForOneDayFromTheServersDate()
        {
            // Offline start with no offer date stored yet.
            GameBoot.Start(online: false);
            GameBoot.Run("wait");
            // Formats a UTC time h hours back in the same pattern used for prefofferdate.
            Func<double, string> hoursAgo = h => DateTime.UtcNow.AddHours(-h).ToString("yyyy-MM-dd HH:mm:ss");

            Assert.False(Game.CanHaveSpecialOffer());
            Assert.Equal(DateTime.MinValue, Game.GetSpecialOfferDate());
            // Each stored value, whether unparsable or expired, must give no offer and MinValue;
            // the value doubles as the assert message so a failure names it.
            foreach (string none in new[] { "", "0", "0000-00-00 00:00:00", hoursAgo(25) })
            {
                PlayerPrefs.SetString("prefofferdate", none);
                Assert.False(Game.CanHaveSpecialOffer(), none);
                Assert.Equal(DateTime.MinValue, Game.GetSpecialOfferDate());
            }

            // 23 hours ago is inside the one-day window, so the offer runs and its date is set.
            PlayerPrefs.SetString("prefofferdate", hoursAgo(23));
            Assert.True(Game.CanHaveSpecialOffer());
            Assert.NotEqual(DateTime.MinValue, Game.GetSpecialOfferDate());
            // showtutorial set to 1 cancels the offer even with a valid date.
            PlayerPrefs.SetInt("showtutorial", 1);
            Assert.False(Game.CanHaveSpecialOffer());
        }

        [Theory]
        [InlineData("NoThanks", false)]
        [InlineData("RemindMe", true)]
        public void RatingIsAskedAgainOnlyAfterRemindMeLater(string button, bool askedAgain)
        {
            OpenRateModal();

            // Clicks one bottom button, then asks for the modal again; only RemindMe leaves the
            // question open.
            GameBoot.Run("click " + Rate + "BottomPanel/" + button, "call OverlayCanvas/ModalController ModalController ShowRateAppModal", "wait 1");

            Assert.Equal(askedAgain, GameBoot.Run("show OverlayCanvas/ModalController").Contains("RateAppModal"));
        }
    }
}
