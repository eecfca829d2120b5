using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class ProgressionTests
    {
        const string TopBar = "OverlayCanvas/TopBar";

        static Game G => Game.instance;
        static string Show(string path) => GameBoot.Run("show " + path);

        static void NewCareer()
        {
            GameBoot.Start();
            GameBoot.Run(NewCareerTests.NewCareer);
            GameBoot.Run("type OverlayCanvas/ModalController/UsernameModal(Clone)/InputField Tester", "click OverlayCanvas/ModalController/UsernameModal(Clone)/OkBtn",
                "click OverlayCanvas/Tutorial/Panel/SkipBtn");
        }

        // The user's club's played fixtures that it won.
        static int Wins()
        {
            int club = Game.GetCurrentUserClubID();
            return G.g_season.Schedule.schedule.Sets.SelectMany(s => s.Fixtures).Count(f => f.possession[0] != 0 && Fixture.IsFixtureForClub(f, club)
                && f.score[f.clubid[0] == club ? 0 : 1] > f.score[f.clubid[0] == club ? 1 : 0]);
        }

        static void ContinueToWins(int wins)
        {
            for (int i = 0; i < 80 && Wins() < wins; i++) GameBoot.Continue();
            Assert.Equal(wins, Wins());
        }

        [Fact]
        public void WinsAddManagerPointsAndALevelUpShowsOnTheNextContinue()
        {
            NewCareer();
            G.Seed = 7;
            ContinueToWins(1);
            Assert.Contains("pointstext \"50 / 100\"", Show(TopBar + "/ClubPoints"));
            ContinueToWins(2); // the match report's Continue is the next Continue
            string modal = Show("OverlayCanvas/ModalController/LevelUpModal(Clone)"), bar = Show(TopBar);
            Assert.Contains("Level \"Level 2\"", modal);
            Assert.Contains("Reward \"+4 Club points\"", modal);
            Assert.Contains("pointstext \"0 / 200\"", bar);
            Assert.Contains("TeamMoney \"14\"", bar);
        }
    }
}
