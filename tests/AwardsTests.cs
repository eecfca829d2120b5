/*
 * Drives a freshly started career through GameBoot, either continuing the calendar or clicking UI
 * paths, and checks four things: the monthly award messages, the board reset after a sacking, the
 * rate-app prompt and the rewarded-video credit. Every test begins with NewCareer, which restarts
 * the game and replays the NewCareerTests script, so the shared Game.instance state starts from
 * the same point. The G and User helpers read that singleton and its first managed club again on
 * each access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Tests
{
    public class AwardsTests
    {
        static Game G => Game.instance;
        static ManagedClub User => Game.instance.ManagedClub[0];
        const string Rate = "OverlayCanvas/ModalController/RateAppModal(Clone)";

        static void NewCareer() { GameBoot.Start(); GameBoot.Run(NewCareerTests.NewCareer); }
        static bool RateShown => GameBoot.Run("show " + Rate).Contains("NoThanks");
        /// <summary>
        /// A fixture counts as played here when the home side's possession is above zero; only the
        /// user's club's fixtures are kept.
        /// </summary>
        static IEnumerable<Fixture> Played => G.g_season.Schedule.schedule.Sets.SelectMany(s => s.Fixtures).Where(f => Fixture.IsFixtureForClub(f, User.ClubID) && f.possession[0] > 0);

        static void ContinueUntil(Func<bool> done)
        {
            // Stops only when the condition holds and the matchday flow position is back at zero,
            // so no match is left half played. The 400-step cap ends the loop quietly, and the
            // asserts that follow catch a condition that was never reached.
            for (int i = 0; i < 400 && (!done() || G.g_matchday_flowpos != 0); i++) GameBoot.Continue();
        }

        // September of the first season and of the second (its month awards are given again)
        [Fact]
        public void AMonthsFirstDayBringsPlayerAndManagerOfTheMonthInEachSeason()
        {
            NewCareer();
            foreach (int year in new[] { 2017, 2018 })
            {
                // The first hour of October is reached, so September's awards have been given;
                // index 9 in the award tables is that month.
                ContinueUntil(() => G.CurrentDate >= new DateTime(year, 10, 1, 1, 0, 0));
                // one manager a league, each named with his club under the league's heading
                Manager[] managers = G.g_ManagersOfTheMonth[9].List.ToArray();
                string text = User.messages.Single(m => m.Type == 902 && m.Date.Year == year).FullText;
                // Distinct clubs equal the number of leagues, so each league has one manager and
                // no club is counted twice.
                Assert.Equal(G.g_season.Leagues.Count, managers.Select(m => m.clubID).Distinct().Count());
                // Expected layout: the league name, a blank line, then "manager of club".
                Assert.All(managers, m => Assert.Contains(LeagueData.GetName(Club.GetLeagueDataId((short)m.clubID)) + Environment.NewLine + Environment.NewLine + m.managerName + " of " + Club.GetName(m.clubID), text));
                BestPlayer[] players = G.g_playersOfTheMonth[9].List.Values.ToArray();
                text = User.messages.Single(m => m.Type == Message.AWARD_PLAYEROFTHEMONTH && m.Date.Year == year).FullText;
                Assert.Equal(G.g_season.Leagues.Count, players.Length);
                Assert.All(players, p => Assert.Contains(p.leagueName + Environment.NewLine + Player.GetName(p.playerID, false) + " of " + Club.GetName(p.clubID), text));
            }
        }

        // the month before the first league matchday
        [Fact]
        public void AMonthWithNoLeagueGameBringsNoManagerOfTheMonth()
        {
            NewCareer();
            // Runs the private award step by reflection at the very start of the career, before
            // any league matchday has been played.
            typeof(Game).GetMethod("managerOfTheMonth", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(G, null);
            Assert.DoesNotContain(User.messages, m => m.Type == 902);
        }

        [Fact]
        public void ANewJobAfterTheSackStartsTheBoardAfresh()
        {
            NewCareer();
            // the old club's board at the sacking
            G.g_boardConfidencePercentage = 1;
            G.ManagedProfile.resultsConfidence = 0;
            User.sacked = true;
            // The first job offer is accepted, then the manager screen is opened through the top
            // bar.
            GameBoot.Run("call OverlayCanvas/ModalController ModalController showSackedJobOffersModal", "wait",
                "click OverlayCanvas/ModalController/JobOffersModal(Clone)/List/Offer0", "wait", "click OverlayCanvas/TopBar/ClubPoints/managerName");
            Assert.Contains("Board confidence: 60%", GameBoot.Run("show GameCanvas/ManagerScreen/BoardConfidence"));
            // A new ManagerProfile's default is the value expected after the move.
            Assert.Equal(new ManagerProfile().resultsConfidence, G.ManagedProfile.resultsConfidence);
        }

        [Fact]
        public void AWinBringsTheRatePromptOnAContinueUntilNoThanks()
        {
            NewCareer();
            // Continues until the rate modal is present; by then at least one win must have
            // happened.
            ContinueUntil(() => RateShown);
            Assert.True(RateShown && GameBoot.UserWins() > 0);
            GameBoot.Run("click " + Rate + "/BottomPanel/NoThanks", "wait");
            int wins = GameBoot.UserWins();
            // After NoThanks, one more win and one further Continue must not bring the prompt
            // back.
            ContinueUntil(() => GameBoot.UserWins() > wins);
            GameBoot.Continue();
            Assert.False(RateShown);
        }

        [Fact]
        public void ARewardedVideoAfterAMatchPaysOnce()
        {
            NewCareer();
            ContinueUntil(() => Played.Any());
            GameBoot.Run("click OverlayCanvas/SideBar/Menu/Panel/Shop", "wait", "click OverlayCanvas/SideBar/ShopTabs/Credits", "click GameCanvas/ShopScreen/Products/Video/BuyBtn", "wait");
            int credits = G.SMCredits;
            // the platform's reports reach the callback object by its name
            GameBoot.Run("call AdVedioCallBack AdVedioCallBack handleResult 1,10,video", "call AdVedioCallBack AdVedioCallBack handleResult 1,10,video");
            Assert.Equal(credits + 100, G.SMCredits);
        }
    }
}
