/*
 * Checks career progression: manager points and level-ups from wins, buying facility tree upgrades
 * with club points, a stadium build, and the manager level page. NewCareer builds a career from
 * the shared script, enters a username and skips the tutorial, so every test starts from the
 * career screens. ContinueToWins repeats GameBoot.Continue until the user's win count reaches a
 * target. Results are read from Game.instance, Facilities and the dumps of "show" steps. Worked
 * numbers used throughout: a new career has 10 club points, since two 1-point upgrades leave 8.
 */
using System;
using System.Linq;
using Xunit;

namespace Tests
{
    public class ProgressionTests
    {
        const string TopBar = "OverlayCanvas/TopBar";

        /// <summary>
        /// A property rather than a field, so each use reads the Game.instance of the current boot.
        /// </summary>
        static Game G => Game.instance;
        static string Show(string path) => GameBoot.Run("show " + path);

        static void NewCareer()
        {
            GameBoot.Start();
            GameBoot.Run(NewCareerTests.NewCareer);
            // The username modal and the tutorial follow the club pick; closing both lets the
            // later side bar clicks reach the career screens.
            GameBoot.Run("type OverlayCanvas/ModalController/UsernameModal(Clone)/InputField Tester", "click OverlayCanvas/ModalController/UsernameModal(Clone)/OkBtn",
                "click OverlayCanvas/Tutorial/Panel/SkipBtn");
        }

        static void ContinueToWins(int wins)
        {
            // The bound of 200 Continues ends a career that never gets there, and Assert.Equal
            // then fails; it also fails if one Continue carries the count past the target.
            for (int i = 0; i < 200 && GameBoot.UserWins() < wins; i++) GameBoot.Continue();
            Assert.Equal(wins, GameBoot.UserWins());
        }

        [Fact]
        public void WinsAddManagerPointsAndALevelUpShowsOnTheNextContinue()
        {
            NewCareer();
            // Seed is set before any match is played, so the wins below come from the same seed on
            // every run.
            G.Seed = 7;
            ContinueToWins(1);
            // One win gives 50 of the 100 points level 2 needs.
            Assert.Contains("pointstext \"50 / 100\"", Show(TopBar + "/ClubPoints"));
            ContinueToWins(2); // the match report's Continue is the next Continue
            string modal = Show("OverlayCanvas/ModalController/LevelUpModal(Clone)"), bar = Show(TopBar);
            Assert.Contains("Level \"Level 2\"", modal);
            Assert.Contains("Reward \"+4 Club points\"", modal);
            // The second win completes level 2, so the counter starts again at 0 toward 200, and
            // the 10 starting club points plus the reward of 4 make 14.
            Assert.Contains("pointstext \"0 / 200\"", bar);
            Assert.Contains("TeamMoney \"14\"", bar);
        }

        // Youth academy tree: the network (tier 1, 1 point), then a coach of tier 2 (1 point); the
        // star prospect (tier 3, 10 points) is then open but more than the 8 points left.
        [Fact]
        public void AFacilityUpgradeTakesItsClubPointsAndAnUnaffordableOneIsRefused()
        {
            NewCareer();
            // Unlockable38 is the network, 39 the coach and 43 the star prospect, per the comment
            // above.
            const string Tree = "GameCanvas/YouthScreen/TechTreePanel/Branches/Branch0/Unlockables/Unlockable";
            GameBoot.Run("click OverlayCanvas/SideBar/Menu/Panel/Facilities", "wait", "click OverlayCanvas/SideBar/FacilitiesTabs/Youth", "wait",
                "click GameCanvas/YouthScreen/TechTreeBtn");
            // The coach is bought before the network it depends on, so the toast says it is not
            // available and nothing is spent.
            string locked = GameBoot.Run("click " + Tree + "39/BuyBtn", "show GameCanvas/Toast");
            GameBoot.Run("click " + Tree + "38/BuyBtn", "click " + Tree + "39/BuyBtn");
            Assert.Contains("Not available", locked);
            // Network and coach at 1 point each: 10 - 1 - 1 = 8.
            Assert.Equal(8, G.ClubPoints);
            Assert.Equal(1, Facilities.GetLevel(38));
            Assert.Contains("Level \"1 / 5\"", Show(Tree + "39"));
            Assert.Contains("TeamMoney \"8\"", Show(TopBar + "/CurrencyBar/Clubpoints"));
            // Two of the 43 upgrades in the tree are now bought.
            Assert.Contains("Upgrades \"Upgrades: 2 / 43\"", Show("GameCanvas/YouthScreen/Upgrades"));
            // The prospect costs 10 and only 8 are left, so a modal refuses it and the level and
            // points stay as they were.
            string refused = GameBoot.Run("click " + Tree + "43/BuyBtn", "show OverlayCanvas/ModalController");
            Assert.Contains("Not enough club points", refused);
            Assert.Equal(0, Facilities.GetLevel(43));
            Assert.Equal(8, G.ClubPoints);
        }

        // The north-east corner: a quarter of a stand's level of seats, paid at once, opened by the
        // Continue that reaches its finish date.
        [Fact]
        public void AStadiumBuildTakesItsCostAndOpensItsSeatsOnItsFinishDate()
        {
            NewCareer();
            const string Screen = "GameCanvas/StadiumScreen";
            ManagedClub club = G.ManagedClub[0];
            double balance = club.Balance;
            // Capacity before the build, to compare with after it opens.
            int capacity = StadiumData.GetSize(Club.GetStadiumDataID(club.ClubID));
            GameBoot.Run("click OverlayCanvas/SideBar/Menu/Panel/Facilities", "wait", "click OverlayCanvas/SideBar/FacilitiesTabs/Stadium", "wait",
                "click " + Screen + "/ActivityBtn", "click " + Screen + "/ActivityPanel/Pieces/Piece4/BuildBtn");
            string modal = Show("OverlayCanvas/ModalController");
            string building = GameBoot.Run("click OverlayCanvas/ModalController/ConfirmModal(Clone)/ConfirmBtn", "show " + Screen + "/ActivityPanel");
            DateTime finish = G.g_StadiumPieceConstructionFinish;
            Assert.Contains("Build 1250 more seats in the North-east corner for £1.3M", modal);
            Assert.Contains("Seats being built: 1250", building);
            Assert.Contains("Level \"Level 3 (building)\"", building);
            // The whole cost, 1250 seats at BUILD_COST_PER_SEAT, leaves the balance on confirming,
            // not when the seats open.
            Assert.Equal(balance - 1250 * Stadium.BUILD_COST_PER_SEAT, club.Balance);
            // The same cost shows as this week's ground maintenance spend on the finance screen.
            Assert.Contains("ThisWeek \"£1.3M\"", GameBoot.Run("click OverlayCanvas/SideBar/Menu/Panel/Club", "wait", "click OverlayCanvas/SideBar/ClubTabs/FinanceTab", "wait",
                "show GameCanvas/ClubFinancesScreen/Expenditure/GroundMaintenance"));
            // Seats are checked before each Continue, so they must still be 0 until the Continue
            // that reaches the finish date; 10 Continues bound the wait.
            for (int i = 0; i < 10 && G.CurrentDate < finish; i++)
            {
                Assert.Equal(0, G.g_AddedStadiumSeats);
                GameBoot.Continue();
            }
            Assert.Equal(1250, G.g_AddedStadiumSeats);
            Assert.Contains(club.messages, m => m.Type == Constants.CONST_MESSAGE_TYPE_STADIUM_EXPANSION_COMPLETION);
            Assert.Contains("Capacity: " + (capacity + 1250), GameBoot.Run("click OverlayCanvas/SideBar/Menu/Panel/Facilities", "wait",
                "show GameCanvas/FacilitiesOverviewScreen/Facilities/Stadium"));
            Assert.Contains("Capacity: " + (capacity + 1250), GameBoot.Run("click OverlayCanvas/SideBar/FacilitiesTabs/Stadium", "wait", "show " + Screen));
            // the new seats hold spectators: the next home league game's crowd is above the old capacity
            Func<Fixture> home = () => G.g_season.Schedule.schedule.Sets.Where(s => s.Date > finish).SelectMany(s => s.Fixtures)
                .FirstOrDefault(f => f.clubid[0] == club.ClubID && Fixture.IsLeague(f) && f.possession[0] > 0);
            for (int i = 0; i < 30 && home() == null; i++)
            {
                GameBoot.Continue();
            }
            // The crowd is above the old capacity, which only the new seats allow, and at most the
            // 1250 added.
            Assert.InRange(home().attendance, capacity + 1, capacity + 1250);
        }

        [Fact]
        public void TheLevelStarOpensTheProgressionPageWithEachLevel()
        {
            NewCareer();
            // Clicking the level star on the top bar opens the manager traits page.
            string page = GameBoot.Run("click " + TopBar + "/ClubPoints", "wait", "show GameCanvas/ManagerTraitsScreen");
            Assert.Contains("Level \"Level 1\"", page);
            Assert.Contains("Points \"Points: 0 / 100\"", page);
            // One row per entry in CONST_MANAGER_LEVEL_POINTS, named Level1 to LevelN.
            for (int level = 1; level <= Constants.CONST_MANAGER_LEVEL_POINTS.Length; level++)
            {
                string row = Show("GameCanvas/ManagerTraitsScreen/Levels/Level" + level);
                Assert.Contains("Points \"" + Constants.CONST_MANAGER_LEVEL_POINTS[level - 1] + " XP\"", row);
                // Points are indexed by level - 1 and rewards by level, so the Level2 row shows
                // CONST_MANAGER_LEVEL_POINTS[1] and CONST_MANAGER_LEVEL_REWARDS[2].
                Assert.Contains("Reward \"+" + Constants.CONST_MANAGER_LEVEL_REWARDS[level].ClubPoints + " Club points\"", row);
            }
            Assert.Contains("State \"Current level\"", Show("GameCanvas/ManagerTraitsScreen/Levels/Level1"));
        }
    }
}
