/*
 * Checks that an offline boot runs the first scene with Game.instance on the GameContainer object,
 * and that AdPayCallback passes only paid results to its registered callback, once each.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void OfflineStartRunsTheFirstScene()
        {
            GameBoot.Start(online: false);
            string screen = GameBoot.Run("wait", "show");

            Assert.NotNull(Game.instance);
            Assert.Same(Game.instance, GameObject.Find("GameContainer").GetComponent<Game>());
            Assert.Contains("GameContainer", screen);
            Assert.Contains("OverlayCanvas", screen);
        }

        [Fact]
        public void AdPayCallbackRewardsOnlyAPaidResult()
        {
            GameBoot.Start(online: false);
            List<string> paid = new List<string>();
            // The callback records each product id reported as paid, so grants can be counted.
            AdPayCallback.Instance.SetCallback(paid.Add);

            // A leading 0 is an unpaid result: no NoAds and no callback.
            GameBoot.Run("call AdPayCallback AdPayCallback handleResult 0,7,x");
            Assert.False(PlayerPrefs.HasKey("NoAds"));
            Assert.Empty(paid);

            GameBoot.Run("call AdPayCallback AdPayCallback handleResult 1,7,smc_credits_1");
            Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
            Assert.Equal(new[] { "smc_credits_1" }, paid);

            // A repeated paid report for the same product adds nothing, so a duplicate result does
            // not pay twice.
            GameBoot.Run("call AdPayCallback AdPayCallback handleResult 1,7,smc_credits_1");
            Assert.Single(paid);
        }
    }
}
