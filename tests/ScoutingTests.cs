/*
 * Exercises the game's scouting feature by sending GameBoot text commands (click, type, show,
 * call) to the running UI, then checking the scouting state kept on Game.instance: assignments in
 * g_ScoutingSearch, per-player marks in g_PlayersScouted, inbox messages and credits. Every test
 * first builds a new career and opens the Facilities scouting tab. It then starts a country or
 * player assignment through the screens. Time moves on either by clicking Continue or by setting
 * CurrentDate and calling Scouting.Process directly. The static helpers read live state (the one
 * scout, the user's country, the managed club's inbox), so they are only meaningful after
 * NewCareerAtScouting has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServerStandIn;
using Xunit;

namespace Tests
{
    public class ScoutingTests
    {
        /// <summary>
        /// Root of the scouting agenda; assignment, report and scout rows are all addressed below
        /// it by appending child names.
        /// </summary>
        const string Agenda = "GameCanvas/ScoutScreen/Agenda";
        /// <summary>
        /// The assignment modal is an instantiated prefab, hence the "(Clone)" suffix in its path.
        /// </summary>
        const string Assign = "OverlayCanvas/ModalController/AssignScoutModal(Clone)";

        /// <summary>
        /// Single() throws unless exactly one scout exists, so every test relies on a new career
        /// starting with one scout.
        /// </summary>
        static int ScoutId => Game.instance.g_Scouts.Keys.Single();
        /// <summary>
        /// Country of the user's club; the country and player searches in these tests stay inside
        /// it.
        /// </summary>
        static int Country => Club.GetCountryDataID(Game.GetCurrentUserClubID());
        static string Show(string path) => GameBoot.Run("show " + path);
        /// <summary>
        /// Report rows live in separate panels per assignment type. For example, a country search
        /// with searchid 3 resolves to Agenda + "/CountryReports/Report3".
        /// </summary>
        static string Row(ScoutSearch ss) => Agenda + (ss.type == (int)ScoutAssignmentTypes.Player ? "/PlayerReports/Report" : "/CountryReports/Report") + ss.searchid;
        /// <summary>
        /// Start date plus the total duration in days that Scout.GetTotalAssignmentDuration gives
        /// for this scout, target and type; this is the moment a report is expected to complete.
        /// </summary>
        static DateTime DueDate(ScoutSearch ss) => ss.datestart.AddDays(Scout.GetTotalAssignmentDuration(ss.staffid, ss.id, (ScoutAssignmentTypes)ss.type));
        /// <summary>
        /// A search counts as completed only when the managed club's inbox holds a
        /// SCOUT_SEARCH_COMPLETED message whose Params include its searchid.
        /// </summary>
        static bool Completed(ScoutSearch ss) => Game.instance.ManagedClub[0].messages.Any(m => m.Type == Constants.CONST_MESSAGE_TYPE_SCOUT_SEARCH_COMPLETED && m.Params.Contains(ss.searchid));
        /// <summary>
        /// First player of another club in the user's country; First throws if no such player
        /// exists.
        /// </summary>
        static int OtherClubsPlayer() => Game.instance.g_PlayerData.Keys.First(p => Player.GetClubID(p) != Game.GetCurrentUserClubID() && Club.GetCountryDataID(Player.GetClubID(p)) == Country);

        /// <summary>
        /// GameBoot.Start resets the game, so each test begins from a fresh career with no
        /// searches.
        /// </summary>
        static void NewCareerAtScouting()
        {
            GameBoot.Start();
            GameBoot.Run(NewCareerTests.NewCareer);
            GameBoot.Run("click OverlayCanvas/SideBar/Menu/Panel/Facilities", "wait", "click OverlayCanvas/SideBar/FacilitiesTabs/Scouting", "wait");
        }

        // The club's one scout on the goalkeepers of its country, through the assignment modal.
        static ScoutSearch ScoutGoalkeepers()
        {
            // Country1 and Pos0 are the first country and position buttons; the first test checks
            // that they yield the user's country and position 0. The new search is taken as the
            // last entry of g_ScoutingSearch.
            GameBoot.Run("click " + Agenda + "/Scouts/Scout" + ScoutId + "/AssignBtn", "click " + Assign + "/Countries/Country1",
                "click " + Assign + "/Positions/Pos0", "click " + Assign + "/StartBtn");
            return Game.instance.g_ScoutingSearch.Last();
        }

        static ScoutSearch ScoutPlayer(int playerId)
        {
            // The name is typed first so the result row, keyed by player id, exists before its
            // ScoutBtn is clicked.
            GameBoot.Run("type " + Agenda + "/PlayerSearch/PlayerName " + Player.GetName(playerId), "click " + Agenda + "/PlayerSearch/SearchBtn",
                "click " + Agenda + "/PlayerSearch/Results/Player" + playerId + "/ScoutBtn");
            return Game.instance.g_ScoutingSearch.Last();
        }

        // The 08:00 processing run on the hour the report is due.
        static void Complete(ScoutSearch ss)
        {
            // Setting CurrentDate skips the daily loop. Process returns true only when it
            // completed something, as the on-the-hour test shows.
            Game.instance.CurrentDate = DueDate(ss);
            Assert.True(Scouting.Process());
        }

        [Fact]
        public void ScoutGoesOnACountryAssignment()
        {
            NewCareerAtScouting();
            ScoutSearch ss = ScoutGoalkeepers();
            string agenda = Show(Agenda);
            Assert.Equal((int)ScoutAssignmentTypes.Country, ss.type);
            Assert.Equal(new[] { Country }, ss.id);
            Assert.Equal(new[] { 0 }, ss.positions);
            // -1 means no scout is free, so the single scout is now busy.
            Assert.Equal(-1, Scouting.GetAvailableScoutId());
            Assert.Contains("On assignment: " + CountryData.GetName(Country) + ": GK", agenda);
            Assert.Contains("In progress", Show(Row(ss)));
        }

        [Fact]
        public void ScoutGoesOnAPlayerAssignment()
        {
            NewCareerAtScouting();
            int playerId = OtherClubsPlayer();
            ScoutSearch ss = ScoutPlayer(playerId);
            Assert.Contains("Your scout has started the assignment.", Show("GameCanvas/Toast"));
            Assert.Equal((int)ScoutAssignmentTypes.Player, ss.type);
            Assert.Equal(new[] { playerId }, ss.id);
            Assert.Equal(-1, Scouting.GetAvailableScoutId());
            Assert.Contains(Player.GetName(playerId), Show(Row(ss)));
        }

        [Fact]
        public void ContinueCompletesTheAssignmentAtEightOnTheDayItIsDue()
        {
            NewCareerAtScouting();
            ScoutSearch ss = ScoutGoalkeepers();
            // Moves the start back by one full duration so the report is already due; at most four
            // Continue clicks follow until dateend leaves DateTime.MaxValue, the marker of an
            // unfinished report.
            ss.datestart = ss.datestart.AddDays(-Scout.GetTotalAssignmentDuration(ss.staffid, ss.id, ScoutAssignmentTypes.Country));
            for (int i = 0; i < 4 && ss.dateend == DateTime.MaxValue; i++)
            {
                // CupDrawScreen's CloseBtn is clicked in case a cup draw interrupts the day
                // advance.
                GameBoot.Run("click GameCanvas/CupDrawScreen/CloseBtn", "click OverlayCanvas/TopBar/ContinueBtn", "wait");
            }
            Assert.Equal(Game.instance.CurrentDate, ss.dateend);
            Assert.Equal(8, ss.dateend.Hour);
            // The completion time may fall later in the due day than the exact due moment, but
            // never before it or on the next day.
            Assert.True(ss.dateend >= DueDate(ss) && ss.dateend < DueDate(ss).AddDays(1));
            Assert.NotEmpty(ss.results);
            // Each result's scouted mark carries the same timestamp as the report's end.
            Assert.All(ss.results, r => Assert.Equal(ss.dateend, Game.instance.g_PlayersScouted[r.playerid].date));
            Assert.Equal(ScoutId, Scouting.GetAvailableScoutId());
            Assert.True(Completed(ss));
        }

        [Fact]
        public void RecalledScoutIsAvailableAndHisReportGone()
        {
            NewCareerAtScouting();
            ScoutSearch ss = ScoutGoalkeepers();
            // Recall removes the search itself, not just its scout, so the list is empty
            // afterwards.
            string agenda = GameBoot.Run("click " + Agenda + "/Scouts/Scout" + ScoutId + "/RecallBtn", "show " + Agenda);
            Assert.Empty(Game.instance.g_ScoutingSearch);
            Assert.Contains("Status \"Available\"", agenda);
            Assert.DoesNotContain("Report" + ss.searchid, agenda);
            Assert.Contains(Game.instance.ManagedClub[0].messages, m => m.Type == Constants.CONST_MESSAGE_TYPE_SCOUT_SEARCH_CANCELLED);
        }

        [Fact]
        public void ViewingCompletedReportsMarksThemViewedAndClearsTheBlobs()
        {
            NewCareerAtScouting();
            ScoutSearch country = ScoutGoalkeepers();
            Complete(country);
            int playerId = OtherClubsPlayer();
            ScoutSearch player = ScoutPlayer(playerId);
            Complete(player);
            Assert.Equal(new[] { playerId }, player.results.Select(r => r.playerid));
            GameBoot.Run("click OverlayCanvas/SideBar/FacilitiesTabs/Scouting", "wait");
            // The sidebar tab badge counts both unviewed completed reports; the country reports
            // header counts only the country one.
            Assert.Contains("Text \"2\"", Show("OverlayCanvas/SideBar/FacilitiesTabs/Scouting"));
            Assert.Contains("Text \"1\"", Show(Agenda + "/CountryReportsTitle"));
            string modal = GameBoot.Run("click " + Row(country) + "/ViewBtn", "show OverlayCanvas/ModalController");
            Assert.All(country.results, r => Assert.Contains("Player" + r.playerid + " ", modal));
            Assert.True(country.viewed);
            // Viewing one report leaves one blob, the one for the unviewed player report.
            Assert.Equal(1, Scouting.GetNumScoutingBlobs());
            Assert.DoesNotContain("New", Show(Row(country)));
            // MarkAllViewedBtn handles the remaining report without opening it.
            GameBoot.Run("click OverlayCanvas/ModalController/ScoutAssignmentsModal(Clone)/CloseBtn", "click " + Agenda + "/MarkAllViewedBtn");
            Assert.True(player.viewed);
            Assert.DoesNotContain("Blob", GameBoot.Run("show " + Agenda, "show OverlayCanvas/SideBar/FacilitiesTabs/Scouting"));
        }

        [Fact]
        public void AssignmentErrorsAreShownAndStartNothing()
        {
            NewCareerAtScouting();
            ScoutGoalkeepers();
            // The scout is still busy with the first assignment, so a second one is refused with a
            // toast.
            Assert.Contains("No scout is available", GameBoot.Run("click " + Agenda + "/Scouts/Scout" + ScoutId + "/AssignBtn", "show GameCanvas/Toast"));
            GameBoot.Run("click " + Agenda + "/Scouts/Scout" + ScoutId + "/RecallBtn");
            // "call" invokes ScoutScreen.ScoutPlayer directly with 99999, an id this test expects
            // to be refused.
            Assert.Contains("This player cannot be scouted.", GameBoot.Run("call GameCanvas/ScoutScreen ScoutScreen ScoutPlayer 99999", "show GameCanvas/Toast"));
            // the other country is out of reach of a national network
            Assert.False(Scouting.CreateScoutCountryReport(ScoutId, new List<int> { 2 }, new bool[3], new List<int> { 0 }, new List<int>()));
            Assert.Empty(Game.instance.g_ScoutingSearch);
        }

        [Fact]
        public void ReportCompletesOnTheHourItsDurationIsUpNotBefore()
        {
            NewCareerAtScouting();
            ScoutSearch ss = ScoutGoalkeepers();
            // One hour short of the due time nothing completes: dateend stays MaxValue and no
            // marks are written.
            Game.instance.CurrentDate = DueDate(ss).AddHours(-1);
            Assert.False(Scouting.Process());
            Assert.Equal(DateTime.MaxValue, ss.dateend);
            Assert.Empty(Game.instance.g_PlayersScouted);
            Game.instance.CurrentDate = DueDate(ss);
            Assert.True(Scouting.Process());
            Assert.Equal(DueDate(ss), ss.dateend);
            Assert.Contains("Completed", Show(Row(ss)));
        }

        [Fact]
        public void CompletedReportExpiresAfter180DaysWithItsScoutedMarks()
        {
            NewCareerAtScouting();
            ScoutSearch ss = ScoutGoalkeepers();
            Complete(ss);
            DateTime end = ss.dateend;
            // a later report's mark on one of its players stays
            int rescouted = ss.results[0].playerid;
            // The mark is given a date 10 days after this report ended, as if a later report had
            // set it; marks dated at this report's end are the ones that expire with it.
            Game.instance.g_PlayersScouted[rescouted].date = end.AddDays(10);
            Game.instance.CurrentDate = end.AddDays(180);
            // Day 180 after the end still keeps the report; it is gone only on day 181, since
            // AddDays keeps the 08:00 hour.
            Scouting.Process();
            Assert.Contains(ss, Game.instance.g_ScoutingSearch);
            Game.instance.CurrentDate = end.AddDays(181);
            Scouting.Process();
            Assert.Empty(Game.instance.g_ScoutingSearch);
            // Only the re-dated player keeps a mark, so every other mark from this report was
            // removed with it.
            Assert.Equal(new[] { rescouted }, Game.instance.g_PlayersScouted.Keys);
            Assert.DoesNotContain("Report" + ss.searchid, Show(Agenda));
        }

        [Fact]
        public void ResultsAreTheBestMatchingPlayersOfOtherClubs()
        {
            NewCareerAtScouting();
            int user = Game.GetCurrentUserClubID();
            ScoutSearch top = ScoutGoalkeepers();
            Complete(top);
            // A match is a player of another club in the given country whose position bitmask has
            // bit 0 set, the goalkeeper bit picked by Pos0.
            Func<int, int, bool> matches = (p, country) => Player.GetClubID(p) != user && Club.GetCountryDataID(Player.GetClubID(p)) == country && (Player.GetPosition(p) & 1) != 0;
            // With default facilities a report holds 5 players, ordered by rating from best down.
            Assert.Equal(5, top.results.Count);
            Assert.All(top.results, r => Assert.True(matches(r.playerid, Country)));
            Assert.Equal(top.results.OrderByDescending(r => r.rating), top.results);
            // a report long enough for every young goalkeeper of both countries
            Game.instance.FacilityLevels[Constants.CONST_FACILITY_SCOUTING_NETWORK_CONTINENTAL_NETWORK] = 1;
            Game.instance.FacilityLevels[Constants.CONST_FACILITY_SCOUTING_NETWORK_REPORT_SIZE] = 20;
            // The third flag is the one that limits results to ages up to
            // CONST_SCOUT_YOUTH_TEAM_MAX_AGE, as the expected list below checks.
            Assert.True(Scouting.CreateScoutCountryReport(ScoutId, new List<int> { 1, 2 }, new[] { false, false, true }, new List<int> { 0 }, new List<int>()));
            ScoutSearch youth = Game.instance.g_ScoutingSearch.Last();
            Complete(youth);
            List<int> expected = Game.instance.g_PlayerData.Keys.Where(p => (matches(p, 1) || matches(p, 2)) && Player.GetAge(p) <= Constants.CONST_SCOUT_YOUTH_TEAM_MAX_AGE).ToList();
            Assert.NotEmpty(expected);
            Assert.Equal(expected.OrderBy(p => p), youth.results.Select(r => r.playerid).OrderBy(p => p));
        }

        [Fact]
        public void PlayerSearchShowsTheNewestReportOnHim()
        {
            NewCareerAtScouting();
            int playerId = OtherClubsPlayer();
            Complete(ScoutPlayer(playerId));
            ScoutSearch newest = ScoutPlayer(playerId);
            Complete(newest);
            // Lowers the older report's rating by one so the rating shown in the row tells which
            // of the two reports was used.
            Game.instance.g_ScoutingSearch[0].results[0].rating = newest.results[0].rating - 1;
            // The name typed by ScoutPlayer is still in the field, so pressing SearchBtn again
            // lists the same player.
            string row = GameBoot.Run("click " + Agenda + "/PlayerSearch/SearchBtn", "show " + Agenda + "/PlayerSearch/Results/Player" + playerId);
            Assert.Contains("Scouted: Rating " + newest.results[0].rating + ",", row);
        }

        // The first case is the job: the server stand-in's sync refuses the purchase; offline no reply comes.
        [Theory]
        [InlineData(true, "Not enough credits")]
        [InlineData(false, "Something went wrong")]
        public void RefusedInstantFinishLeavesTheReportRunning(bool online, string shown)
        {
            NewCareerAtScouting();
            // 150 credits; a refused purchase must leave exactly this balance.
            Game.instance.SaveSMCreditValue(150);
            ScoutSearch ss = ScoutGoalkeepers();
            if (!online)
            {
                // Clearing GAME_SERVER_URL leaves the game with no server to reach for the
                // purchase.
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            }
            // Modal and toast output are shown together because the message is only expected
            // somewhere in the combined text.
            Assert.Contains(shown, GameBoot.Run("click " + Row(ss) + "/FinishNowBtn", "wait", "show OverlayCanvas/ModalController", "show GameCanvas/Toast"));
            Assert.Equal(150, Game.instance.SMCredits);
            Assert.Contains("In progress", Show(Row(ss)));
            Assert.Empty(ss.results);
            Assert.Empty(Game.instance.g_PlayersScouted);
            Assert.False(Completed(ss));
            Assert.Equal(-1, Scouting.GetAvailableScoutId());
            // After the refusal the report still finishes normally when its due time comes.
            Complete(ss);
            Assert.NotEmpty(ss.results);
        }

        [Fact]
        public void AcceptedInstantFinishCompletesTheReportAndStoresTheServersBalance()
        {
            NewCareerAtScouting();
            Game.instance.SaveSMCreditValue(300);
            ScoutSearch ss = ScoutGoalkeepers();
            // A server of this test's own accepts: the next boot points the game back at the shared one.
            GameServer paying = GameServer.Start();
            // The server is set to accept credit purchases, with the value 500 passed to it. The
            // balance checked afterwards is 400, which replaces the locally saved 300.
            paying.AcceptCreditPurchasesForTests(500);
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", paying.BaseUrl);
            GameBoot.Run("click " + Row(ss) + "/FinishNowBtn", "wait");
            // The server is stopped after the click-and-wait, so the purchase reply has already
            // been handled.
            paying.Stop();
            Assert.True(Completed(ss));
            Assert.NotEmpty(ss.results);
            Assert.All(ss.results, r => Assert.True(Game.instance.g_PlayersScouted.ContainsKey(r.playerid)));
            Assert.Equal(400, Game.instance.SMCredits);
            Assert.Contains("\"400\"", Show("OverlayCanvas/TopBar/CurrencyBar/SMCredits"));
        }
    }
}
