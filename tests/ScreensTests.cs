/*
 * Tests the game's screens and navigation by sending text commands through GameBoot.Run and
 * reading the printed UI tree. Covered are the side bar, top bar, Back and Home buttons, the
 * screen stack, squad and profile views, player and club search, the inbox, and the sacking and
 * job-offer flow. TextOf, Shown and Rows turn that printout into a text, a visibility flag and a
 * list of row names, and Pick works a search filter's modal. Sack sets up the state read by the
 * sacking check (played fixtures, date, confidence), then calls that check and returns what it
 * printed. Every test starts its own career through NewCareer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    public class ScreensTests
    {
        const string Side = "OverlayCanvas/SideBar/";
        const string Modals = "OverlayCanvas/ModalController/";
        /// <summary>
        /// Rows of the job offers modal, named Offer0, Offer1 and so on, each with a Text child
        /// that holds the club name.
        /// </summary>
        const string Offers = Modals + "JobOffersModal(Clone)/List/";
        const string PlayerSearch = "GameCanvas/searchScreen/";
        const string ClubInput = "GameCanvas/searchClubScreen/Container/InputField";
        const string ClubResults = "GameCanvas/searchClubScreen/SearchResults/ResultsContainer/ScrollView/Panel";

        /// <summary>
        /// The club of the first managed-club entry, the user's club; it changes after a job move.
        /// </summary>
        static int Managed => Game.instance.ManagedClub[0].ClubID;
        static void NewCareer() { GameBoot.Start(); GameBoot.Run(NewCareerTests.NewCareer); }
        static string Run(params string[] commands) => GameBoot.Run(commands);
        // the first quoted text of what `show path` prints
        static string TextOf(string path) => Run("show " + path).Split('"')[1];
        /// <summary>
        /// A path counts as shown when its printout neither starts with "not found" nor contains
        /// "[inactive]"; the show command runs once for each check.
        /// </summary>
        static bool Shown(string path) => !Run("show " + path).StartsWith("not found") && !Run("show " + path).Contains("[inactive]");
        /// <summary>
        /// Positions come as a comma-separated string, and a match must equal a whole entry, so GK
        /// is not found inside a longer code.
        /// </summary>
        static bool HasPosition(int player, string position) =>
            Helpers.GetPlayerPositionString(Player.GetPosition(player)).Split(',').Contains(position);
        static List<string> PlayerRows() => Rows(PlayerSearch + "SearchResults/ResultsContainer/ScrollView/Panel");
        /// <summary>
        /// Opens a filter's modal from the search panel and clicks one option in its list, e.g.
        /// PositionSearch, PlayerPosModal, GK.
        /// </summary>
        static void Pick(string filter, string modal, string option) =>
            Run("click " + PlayerSearch + "Container/Panel/" + filter + "/Button", "click " + Modals + modal + "(Clone)/List/" + option);

        // the names of the shown rows (buttons) right under a panel, the template left out
        static List<string> Rows(string panel, string template = "PlayerRow") =>
            Run("show " + panel).Split('\n').Where(l => l.StartsWith("  ") && !l.StartsWith("   ") && l.Contains("[Button]"))
                .Select(l => l.Trim().Replace(" [Button]", "")).Where(n => n != template).ToList();

        // The game's sacking rule from state: the club's first `games` matches played, the day after
        // the last of them, results confidence as given; then the 6:00 check as Continue calls it.
        static string Sack(int games, int confidence)
        {
            // The user's club's non-friendly fixtures with their set dates, earliest first, cut to
            // the first games.
            List<Tuple<DateTime, Fixture>> own = Game.instance.g_season.Schedule.schedule.Sets
                .SelectMany(s => s.Fixtures.Select(f => Tuple.Create(s.Date, f)))
                .Where(t => Fixture.IsFixtureForClub(t.Item2, Managed) && t.Item2.competitiontype != Constants.CONST_COMPETITION_TYPE_FRIENDLY)
                .OrderBy(t => t.Item1).Take(games).ToList();
            own.ForEach(t => t.Item2.possession[0] = 50);
            // The clock goes to 6:00 on the day after the last chosen fixture; a last fixture on
            // day D gives D+1 at 06:00.
            Game.instance.CurrentDate = own.Last().Item1.Date.AddDays(1).AddHours(6);
            Game.instance.ManagedProfile.resultsConfidence = confidence;
            // Returns the command's printout, which the tests search for True or False.
            return Run("call GameContainer Game checkedManagerSackng");
        }

        [Fact]
        public void SideBarTopBarBackAndHomeMoveBetweenScreens()
        {
            NewCareer();
            // Each triple holds a side bar entry, the page name it shows and the tab group that
            // must appear with it.
            foreach (string[] g in new[] { new[] { "Club", "Squad", "ClubTabs" }, new[] { "Facilities", "Facilities", "FacilitiesTabs" },
                new[] { "Competitions", "League", "CompetitionTabs" }, new[] { "Transfers", "Transfers", "TransfersTabs" },
                new[] { "Search", "Search", "SearchTabs" } })
            {
                Run("click " + Side + "Menu/Panel/" + g[0]);
                Assert.Equal(g[1], TextOf("OverlayCanvas/TopBar/PageName"));
                Assert.True(Shown(Side + g[2]));
            }
            Run("click OverlayCanvas/TopBar/ClubPoints/managerName");
            Assert.Equal("Manager", TextOf("OverlayCanvas/TopBar/PageName"));
            Assert.True(Shown(Side + "ClubTabs/ManagerTab/Selected"));
            // Back from the Manager page returns to the screen before it, the player search opened
            // last in the loop.
            Run("click " + Side + "BackBtn");
            Assert.Equal("Search", TextOf("OverlayCanvas/TopBar/PageName"));
            Assert.True(Shown(PlayerSearch + "Container"));
            Run("click OverlayCanvas/TopBar/Home");
            Assert.True(Shown("GameCanvas/ClubOverviewScreen"));
            Assert.Equal("Overview", TextOf("OverlayCanvas/TopBar/PageName"));
        }

        [Fact]
        public void SquadListsEveryPlayerOfTheClub()
        {
            NewCareer();
            Run("click " + Side + "Menu/Panel/Club");
            List<int> players = ClubPlayer.GetPlayers(Managed);
            // Squad rows are named Player plus the player id; both sets are sorted before
            // comparing, so the shown order is not asserted.
            Assert.Equal(players.Select(p => "Player" + p).OrderBy(n => n), Rows("GameCanvas/SquadScreen/Players").OrderBy(n => n));
            Assert.StartsWith(players.Count + " players", TextOf("GameCanvas/SquadScreen/Summary"));
            Assert.Equal(Player.GetName(players[0]), TextOf("GameCanvas/SquadScreen/Players/Player" + players[0] + "/Name"));
        }

        [Fact]
        public void ClubSearchOpensAnotherClub()
        {
            NewCareer();
            // Three letters start the club search; the first result's name is then resolved to a
            // club id, which must be unique.
            Run("click " + Side + "Menu/Panel/Search", "click " + Side + "SearchTabs/SearchClub", "type " + ClubInput + " Ost", "wait");
            string club = TextOf(ClubResults + "/ClubRow(Clone)/ClubName");
            Run("click " + ClubResults + "/ClubRow(Clone)");
            int clubId = Game.instance.g_ClubData.Keys.Single(c => Club.GetName(c) == club);
            Assert.Equal(club, TextOf("OverlayCanvas/TopBar/TeamName"));
            Assert.True(Shown(Side + "OppClubTabs/SquadTab/Selected"));
            // The other club's squad shows one row for each of its players.
            Assert.Equal(ClubPlayer.GetPlayers(clubId).Count, Rows("GameCanvas/OppSquadScreen/Players").Count);
        }

        [Fact]
        public void SquadRowOpensThePlayersProfile()
        {
            NewCareer();
            // The first squad player; clicking their row opens the profile modal.
            int player = ClubPlayer.GetPlayers(Managed)[0];
            Run("click " + Side + "Menu/Panel/Club", "click GameCanvas/SquadScreen/Players/Player" + player);
            string modal = Modals + "PlayerProfileModal(Clone)/";
            Assert.Equal(Player.GetName(player), TextOf(modal + "PlayerName"));
            Assert.Equal("Club: " + Club.GetName(Managed), TextOf(modal + "Details/Club"));
            Run("click " + modal + "CloseBtn");
            Assert.False(Shown(modal));
        }

        [Fact]
        public void PlayerSearchByPositionAndNationality()
        {
            NewCareer();
            Run("click " + Side + "Menu/Panel/Search");
            Pick("PositionSearch", "PlayerPosModal", "GK");
            Pick("NationalitySearch", "PlayerNatModal", "Country2");
            // Every result must be the id of a player from country 2 with GK among their
            // positions, and at least one must come back.
            Run("click " + PlayerSearch + "SearchBtn", "wait");
            List<string> rows = PlayerRows();
            Assert.NotEmpty(rows);
            Assert.All(rows, name => Assert.Contains(Game.instance.g_PlayerData.Keys,
                p => p.ToString() == name && PlayerData.GetCountryDataID(p) == 2 && HasPosition(p, "GK")));
        }

        [Fact]
        public void TakingAJobOfferAfterTheSackMovesTheTopBar()
        {
            NewCareer();
            // Nine games with no confidence left get the user sacked, which brings up the offers
            // modal.
            Sack(9, 0);
            string offer = TextOf(Offers + "Offer0/Text");
            // The offered club is found by name; its manager before the move is kept to check his
            // career history afterwards.
            int club = Game.instance.g_ClubData.Keys.First(c => Club.GetName(c) == offer), displaced = Club.GetManagerID(club);
            Run("click " + Offers + "Offer0", "wait");
            Assert.Equal(offer, Club.GetName(Managed));
            // the club's own manager leaves with the club in his career history
            Assert.Equal(club, ManagerProfile.GetCareerHistory(displaced).Single().ClubID);
            // Both the top bar and the overview show the new club's name.
            Assert.Equal(offer, TextOf("OverlayCanvas/TopBar/TeamName"));
            Assert.Equal(offer, TextOf("GameCanvas/ClubOverviewScreen/ClubName"));
        }

        [Fact]
        public void SettingsModalOpensFromTheSideBarAndCloses()
        {
            NewCareer();
            string settings = Modals + "SettingsModal(Clone)/";
            Run("click " + Side + "Menu/Settings");
            Assert.Equal("Settings", TextOf(settings + "Title"));
            // The modal shows both the Username and the Data Pack buttons.
            Assert.True(Shown(settings + "UsernameBtn") && Shown(settings + "DataPackBtn"));
            Run("click " + settings + "CloseBtn");
            Assert.False(Shown(settings));
        }

        [Fact]
        public void PlayerSearchAppliesEveryChosenFilter()
        {
            NewCareer();
            Run("click " + Side + "Menu/Panel/Search");
            Pick("PositionSearch", "PlayerPosModal", "GK");
            Run("click " + PlayerSearch + "SearchBtn", "wait");
            // A single filter is refused with a toast, and no results are shown.
            Assert.Equal("Choose at least two search options, or enter a name.", TextOf("GameCanvas/Toast/Text"));
            Assert.False(Shown(PlayerSearch + "SearchResults"));
            // position + club: exactly the club's keepers
            Pick("ClubSearch", "ClubsModal", "Club" + Managed);
            Run("click " + PlayerSearch + "SearchBtn", "wait");
            List<int> keepers = ClubPlayer.GetPlayers(Managed).Where(p => HasPosition(p, "GK")).ToList();
            // Position plus club returns exactly the club's keepers, compared as sorted id lists.
            Assert.Equal(keepers.Select(p => p.ToString()).OrderBy(n => n), PlayerRows().OrderBy(n => n));
            // + rating 75 and up, after a reset: only those keepers, best first
            Run("click " + PlayerSearch + "ResetBtn");
            Pick("PositionSearch", "PlayerPosModal", "GK");
            Pick("ClubSearch", "ClubsModal", "Club" + Managed);
            Run("click " + PlayerSearch + "Container/Panel/RatingSearch/Button", "click " + Modals + "PlayerRatingModal(Clone)/Min/Value75",
                "click " + Modals + "PlayerRatingModal(Clone)/OkBtn", "click " + PlayerSearch + "SearchBtn", "wait");
            List<int> good = keepers.Where(p => Game.instance.g_PlayerData[p].Rating >= 75).ToList();
            // The rating filter must drop some keepers but keep at least one, so it is seen both
            // keeping and dropping rows.
            Assert.True(good.Count > 0 && good.Count < keepers.Count);
            // Rows come best rating first, so the expected list is ordered by descending rating,
            // not by id.
            Assert.Equal(good.OrderByDescending(p => Game.instance.g_PlayerData[p].Rating).Select(p => p.ToString()), PlayerRows());
        }

        [Fact]
        public void ClubSearchNeedsThreeLettersAndSaysWhenNothingMatches()
        {
            NewCareer();
            Run("click " + Side + "Menu/Panel/Search", "click " + Side + "SearchTabs/SearchClub", "type " + ClubInput + " Os", "wait");
            // With only two letters the results stay hidden.
            Assert.False(Shown("GameCanvas/searchClubScreen/SearchResults"));
            Run("type " + ClubInput + " oST", "wait");
            // Matching ignores case: oST finds every club whose lower-cased name contains ost, and
            // there must be more than one.
            List<string> expected = Game.instance.g_ClubData.Keys.Select(c => Club.GetName(c)).Where(n => n.ToLower().Contains("ost")).OrderBy(n => n).ToList();
            List<string> names = Run("show " + ClubResults).Split('\n').Where(l => l.Trim().StartsWith("ClubName "))
                .Select(l => l.Split('"')[1]).OrderBy(n => n).ToList();
            Assert.True(expected.Count > 1);
            Assert.Equal(expected, names);
            Assert.False(Shown(ClubResults + "/NoClubRow"));
            Run("type " + ClubInput + " xyz", "wait");
            // xyz matches no club: no ClubRow clones remain, and NoClubRow shows "No results".
            Assert.Empty(Rows(ClubResults, "ClubRow"));
            Assert.Equal("No results", TextOf(ClubResults + "/NoClubRow/Text"));
            // back under three letters hides the results again
            Run("type " + ClubInput + " xy", "wait");
            Assert.False(Shown("GameCanvas/searchClubScreen/SearchResults"));
        }

        [Fact]
        public void BackWalksTheStackWithEachScreensOptions()
        {
            NewCareer();
            // The live screen stack list, read again after each step.
            List<int> stack = Game.instance.screenStack;
            Run("click " + Side + "Menu/Panel/Club", "click " + Side + "ClubTabs/ClubTransfersTab", "click " + Side + "ClubTabs/ManagerTab");
            int depth = stack.Count;
            // Club, its transfers tab and the manager tab push three screens, in that order, on
            // top of the stack.
            Assert.Equal(new[] { Constants.SCREEN_ID_SQUAD, Constants.SCREEN_ID_CLUB_TRANSFERS, Constants.SCREEN_ID_MANAGER }, stack.Skip(depth - 3));
            Run("click " + Side + "BackBtn");
            // Back pops exactly one screen and selects the club transfers tab again.
            Assert.Equal(depth - 1, stack.Count);
            Assert.True(Shown(Side + "ClubTabs/ClubTransfersTab/Selected"));
            // after a Back the next screen is pushed again
            Run("click " + Side + "Menu/Panel/Facilities");
            Assert.Equal(depth, stack.Count);
            // another club's screens come back with their own club
            Run("click " + Side + "Menu/Panel/Search", "click " + Side + "SearchTabs/SearchClub", "type " + ClubInput + " Ost", "wait",
                "click " + ClubResults + "/ClubRow(Clone)");
            string club = TextOf("OverlayCanvas/TopBar/TeamName");
            // From the other club's stadium, the calendar and then Back return to the stadium; the
            // next Back returns to the opposition squad, still for the same club.
            Run("click " + Side + "OppClubTabs/StadiumTab", "click OverlayCanvas/TopBar/GameCalendar", "click " + Side + "BackBtn");
            Assert.Equal(Constants.SCREEN_ID_OPP_CLUB_STADIUM, stack.Last());
            Run("click " + Side + "BackBtn");
            Assert.Equal(Constants.SCREEN_ID_OPPOSTION_SQUAD, stack.Last());
            Assert.Equal(club, TextOf("OverlayCanvas/TopBar/TeamName"));
        }

        [Fact]
        public void SackingNeedsMoreThanEightGamesAndNoConfidenceLeft()
        {
            NewCareer();
            // Eight games or a confidence of one give False, and nine games with zero give True; a
            // second check gives False because the manager is already sacked, and one sacked
            // message remains.
            Assert.Contains("False", Sack(8, 0));
            Assert.Contains("False", Sack(9, 1));
            Assert.False(Shown(Modals + "JobOffersModal(Clone)"));
            Assert.Contains("True", Sack(9, 0));
            Assert.Contains("False", Sack(9, 0));
            Assert.True(Game.instance.ManagedClub[0].sacked);
            Assert.Single(Game.instance.ManagedClub[0].messages, m => m.Type == Constants.CONST_MESSAGE_TYPE_MANAGER_SACKED);
        }

        [Fact]
        public void JobMoveClosesTheOldCareerOpensTheNewAndClearsTheInbox()
        {
            NewCareer();
            int oldClub = Managed;
            Sack(9, 0);
            string offers = Run("show " + Offers);
            // The offered clubs are those whose quoted name appears in the modal: exactly three,
            // and none is the club just left.
            List<int> offered = Game.instance.g_ClubData.Keys.Where(c => offers.Contains("\"" + Club.GetName(c) + "\"")).ToList();
            Assert.Equal(3, offered.Count);
            Assert.DoesNotContain(oldClub, offered);
            int newClub = offered.Single(c => Club.GetName(c) == TextOf(Offers + "Offer0/Text"));
            // The new club's manager before the move; after it he has no club (id 0).
            int displaced = Club.GetManagerID(newClub);
            Run("click " + Offers + "Offer0", "wait");
            Dictionary<int, CareerEntry> career = Game.instance.ManagedProfile.CareerHistory;
            DateTime today = Game.instance.CurrentDate;
            // The old career entry ends today and the new one starts today with no end yet
            // (DateTime.MinValue), which the manager screen shows as "- present".
            Assert.Equal(today, career[oldClub].EndDate);
            Assert.Equal(today, career[newClub].StartDate);
            Assert.Equal(DateTime.MinValue, career[newClub].EndDate);
            Assert.Equal(newClub, Game.instance.g_ManagerData[0].ClubID);
            Assert.True(displaced > 0 && ManagerData.GetClubID(displaced) == 0);
            Assert.False(Game.instance.ManagedClub[0].sacked);
            // The move clears the sacked flag and removes the sacked message from the inbox.
            Assert.DoesNotContain(Game.instance.ManagedClub[0].messages, m => m.Type == Constants.CONST_MESSAGE_TYPE_MANAGER_SACKED);
            Run("click OverlayCanvas/TopBar/ClubPoints/managerName");
            Assert.EndsWith("- present", TextOf("GameCanvas/ManagerScreen/Career/Club" + newClub + "/Dates"));
            Assert.EndsWith(today.ToString("dd MMM yyyy"), TextOf("GameCanvas/ManagerScreen/Career/Club" + oldClub + "/Dates"));
        }

        [Fact]
        public void OverviewInboxTabOpensTheInboxWithItsUnreadCount()
        {
            NewCareer();
            string tab = "GameCanvas/ClubOverviewScreen/Headers/InboxTab";
            // A new career starts with more than one unread message, and the blob on the inbox tab
            // shows their count.
            int unread = Game.instance.ManagedClub[0].messages.Count(m => !m.Read);
            Assert.True(unread > 1);
            Assert.Equal(unread.ToString(), TextOf(tab + "/InboxBlob/Text"));
            Run("click " + tab);
            Assert.Equal("Inbox", TextOf("OverlayCanvas/TopBar/PageName"));
            Assert.Equal("Inbox (" + unread + " unread)", TextOf("GameCanvas/ClubInboxScreen/Title"));
            // Reading the first message and going Home lowers the blob by one.
            Run("click GameCanvas/ClubInboxScreen/Messages/Message0", "click " + Modals + "InboxMessageModal(Clone)/CloseBtn", "click OverlayCanvas/TopBar/Home");
            Assert.Equal((unread - 1).ToString(), TextOf(tab + "/InboxBlob/Text"));
        }

        [Fact]
        public void ContinueWithNothingQueuedShowsTheOverview()
        {
            NewCareer();
            Run("click " + Side + "Menu/Panel/Club");
            // Three Continues started from the squad screen end on the overview of the user's
            // club.
            GameBoot.Continue(3);
            Assert.Equal(Constants.SCREEN_ID_OVERVIEW, UI.GetInstance().g_currentscreen);
            Assert.Equal("Overview", TextOf("OverlayCanvas/TopBar/PageName"));
            Assert.Equal(Club.GetName(Managed), TextOf("GameCanvas/ClubOverviewScreen/ClubName"));
        }

        [Fact]
        public void ClubFromTheLeagueTableOpensItsClubPage()
        {
            NewCareer();
            Run("click " + Side + "Menu/Panel/Search", "click " + Side + "SearchTabs/SearchClub", "type " + ClubInput + " Ost", "wait",
                "click " + ClubResults + "/ClubRow(Clone)", "click " + Side + "Menu/Panel/Competitions");
            // Scans table rows 0 to 19 for the first club that is neither the user's nor the club
            // opened from the search, so clicking it opens a third club.
            string row = Enumerable.Range(0, 20).Select(i => "GameCanvas/LeagueTablesScreen/Table/Row" + i)
                .First(r => !new[] { Club.GetName(Managed), TextOf("OverlayCanvas/TopBar/TeamName") }.Contains(TextOf(r + "/Name")));
            string club = TextOf(row + "/Name");
            Run("click " + row);
            Assert.Equal(club, TextOf("OverlayCanvas/TopBar/TeamName"));
            // An opposition club page offers Schedule and Transfers tabs, and going to its stadium
            // and back to its squad keeps the same club in the top bar.
            Assert.True(Shown(Side + "OppClubTabs/ScheduleTab") && Shown(Side + "OppClubTabs/ClubTransfersTab"));
            Run("click " + Side + "OppClubTabs/StadiumTab");
            Assert.Equal(Constants.SCREEN_ID_OPP_CLUB_STADIUM, UI.GetInstance().g_currentscreen);
            Run("click " + Side + "OppClubTabs/SquadTab");
            Assert.Equal(club, TextOf("OverlayCanvas/TopBar/TeamName"));
        }
    }
}
