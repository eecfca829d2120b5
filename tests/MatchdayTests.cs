/*
 * Plays one career through the user's first matchday as a user would and checks the matchday from
 * the screens, the match engine and the fixture the game writes back. MatchdayRun does every step
 * once, in its constructor, and keeps screen dumps from "show" commands and clones of the line-up
 * array after each step. Through IClassFixture, xUnit hands that one instance to MatchdayTests,
 * whose facts only read it: the recorded strings and snapshots, the Fixture and cMatch objects,
 * and the season schedule. MatchdaySetupTests starts a new career in each fact, or runs the
 * international tournament, so it never uses that instance. Part, Shirts and Rows cut the indented
 * text of a dump into the pieces that the assertions compare.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    // One career played through the user's first matchday as a user would, keeping what each
    // step showed and left behind; MatchdayTests checks it job by job, then the rules beneath.
    public class MatchdayRun
    {
        /// <summary>
        /// The screen paths end in a slash so that child names can be appended. PreMatch is the
        /// tactics screen before kick-off and InMatch is the one in the match overlay; Drag and
        /// Shirt build paths under either of them.
        /// </summary>
        internal const string Panel = "OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel/";
        const string Outro = "OverlayCanvasMatch/MatchOverlay/OutroScores";
        internal const string PreMatch = "GameCanvas/TacticsScreen/", InMatch = "OverlayCanvasMatch/TacticsScreenMatch/";

        /// <summary>
        /// The same object that the game fills with the result after the match, so the facts read
        /// its final score and events from it.
        /// </summary>
        public Fixture Fixture;
        /// <summary>
        /// The text of the dump that each step showed, kept at the moment it showed and compared
        /// later by MatchdayTests.
        /// </summary>
        public string Preview, Pitch, Captain, Toast, Overlay, Report, Table;
        /// <summary>
        /// Each is a clone of the managed club's line-up (slots 0-10 on the pitch, 11-17 on the
        /// bench) taken right after its step, except InMatchKeeperOntoOutfield, which is cloned
        /// from the in-match screen's own lineUp.
        /// </summary>
        public int[] Before, Swapped, KeeperOntoOutfield, BenchOntoCaptain, Picked, Changed, Repicked, InMatchKeeperOntoOutfield;
        /// <summary>
        /// User is the user's side in the match, 0 home and 1 away. FramesPending counts the frames
        /// that waited with tactics pending and no substitution recorded yet, out of
        /// FramesToItsState frames.
        /// </summary>
        public int User, CaptainSlot, Incoming, CaptainID, FramesPending, FramesToItsState, SubState;
        /// <summary>
        /// Teams holds both sides' preview line-ups, home first. Each Subs entry is [id going off,
        /// id coming on].
        /// </summary>
        public List<int[]> Teams, Subs;
        public List<int> Squad;
        public List<cSub> SubsAtItsState;
        public cMatch Match;
        public DateTime ReportDate, DateAfterContinue;

        /// <summary>
        /// The order of the steps matters, because each capture depends on the screen that the
        /// commands before it left showing.
        /// </summary>
        public MatchdayRun()
        {
            GameBoot.Start();
            GameBoot.Run(NewCareerTests.NewCareer);
            GameBoot.Run("type OverlayCanvas/ModalController/UsernameModal(Clone)/InputField Tester", "click OverlayCanvas/ModalController/UsernameModal(Clone)/OkBtn",
                "click OverlayCanvas/Tutorial/Panel/SkipBtn");
            Game.instance.Seed = 7; // the career's own seed is drawn at random; every fixture from here on is seeded from this one
            // Presses Continue until the match preview shows, giving up after 30 presses.
            for (int i = 0; i < 30 && UI.GetInstance().g_currentscreen != Constants.SCREEN_ID_MATCH_PREVIEW; i++) GameBoot.Continue();
            Fixture = Game.instance.g_matchday_nextfix;
            Preview = GameBoot.Run("show GameCanvas/MatchPreviewScreen");
            // These are cloned because the game later changes the arrays in place.
            Teams = Game.instance.g_tm.Select(t => (int[])t.lineup.Clone()).ToList();

            // pre-match tactics: the managed club's line-up, changed in place
            GameBoot.Run("click GameCanvas/MatchPreviewScreen/TopPanel/PlayMatch", "wait");
            // Lineup is the club's own array, so every drag changes it and each snapshot must
            // clone it.
            ManagedClub club = Game.instance.ManagedClub[0];
            int[] lineup = club.Lineup;
            // Worked out before any change, so the bench slots used below are the outfield bench
            // players of the line-up as it was set.
            List<int> bench = OutfieldBench(lineup);
            Before = (int[])lineup.Clone();
            // Slots 1 and 2 are exchanged; PreMatchTacticsSwapByDragAndAutoPick checks exactly
            // that.
            Swapped = Drag(PreMatch, lineup, 1, 2);
            // The keeper dragged onto an outfield slot; the facts expect the line-up to stay as
            // Swapped left it.
            KeeperOntoOutfield = Drag(PreMatch, lineup, 0, 3);
            // the captain chosen by the screen's buttons, at an outfield slot (the pick may have left the old one out)
            int clicks = 0;
            // Being a do-while, it clicks at least once, and it stops when the captain is slot 5
            // or after 11 clicks in all.
            do GameBoot.Run("click " + PreMatch + "PlayerInstructions/Content/Captain/RightBtn"); while (club.Captain != 5 && ++clicks < 11);
            // Incoming has to be read before the drag, since the drag moves that id into
            // CaptainSlot.
            CaptainSlot = club.Captain; Incoming = lineup[bench[0]];
            // The captain's id is read after the drag, to show that the incoming player has taken
            // over the armband.
            BenchOntoCaptain = Drag(PreMatch, lineup, bench[0], CaptainSlot); CaptainID = club.CaptainID;
            Captain = GameBoot.Run("show " + PreMatch + "PlayerInstructions/Content/Captain/Options/OptionsText");
            GameBoot.Run("click " + PreMatch + "AutoPickButton", "wait");
            // The auto pick overrides the manual changes above; Squad is the set it has to pick
            // from.
            Picked = (int[])lineup.Clone(); Squad = ClubPlayer.GetPlayers(club.ClubID);
            // A second outfield bench player goes onto slot 10, and then a second auto pick has to
            // give Picked back as Repicked.
            Changed = Drag(PreMatch, lineup, bench[1], 10);
            Pitch = GameBoot.Run("click " + PreMatch + "AutoPickButton", "wait", "show " + PreMatch + "TacticPitch/Formation");
            Repicked = (int[])lineup.Clone();

            // the match in short highlights: three substitutions and a fourth at once, then played on
            GameBoot.Run("click OverlayCanvas/TopBar/ContinueBtn", "wait");
            // The match controller only exists once the match scene is loaded; its match object is
            // kept for the facts.
            SeController se = UnityEngine.Object.FindObjectOfType<SeController>(); Match = se.sm.match;
            // Comparing the club ids of the home team and the managed club gives the user's side
            // index.
            User = Match.fixtureInfo.home.clubDataID == club.ClubID ? 0 : 1;
            // Short highlights, then the tactics menu, then two frames so that the screen is drawn
            // before dragging.
            GameBoot.Run("click " + Panel + "2dMode/Short", "click OverlayCanvasMatch/MatchOverlay/SideBarMatch/Menu/Panel/Tactics", "wait 2");
            // The line-up returned is the in-match screen's lineUp; the facts expect it to stay
            // 0..18, so the keeper drag is refused there too.
            InMatchKeeperOntoOutfield = Drag(InMatch, lineup, 0, 4, se.tacticsMatchScreen.tacticsMatch.lineUp);
            // Worked out again, because the auto picks have changed who is on the bench.
            bench = OutfieldBench(lineup);
            // each brought on for a player in another order than their shirts'
            Subs = Enumerable.Range(0, 3).Select(k => new[] { lineup[9 - k], lineup[bench[k]] }).ToList();
            // The fourth drag (bench[3] onto slot 10) is the one the game has to refuse. With
            // fewer than four outfield bench players, bench[k] throws.
            for (int k = 0; k < 4; k++) Drag(InMatch, lineup, bench[k], k < 3 ? 9 - k : 10);
            // The toast is read before Confirm, while it still shows.
            Toast = GameBoot.Run("show Toast", "click " + Panel + "TacticsControls/ConfirmBtn");
            // The engine's statistics keyed by side name; its sub list is empty until the
            // substitutions are applied.
            cTeamStats own = Match.matchStats.teams[MatchdayTests.Sides[User]];
            // Waits one frame at a time, at most 900 frames, until the engine enters a
            // substitution state. The body counts the frame before the counter moves on, so the
            // facts can require that every waited frame had pending tactics and no recorded
            // substitution.
            for (; FramesToItsState < 900 && !Match.isSubState(Match.engineState); FramesToItsState++, GameBoot.Run("wait 1"))
                FramesPending += Match.teams[MatchdayTests.Sides[User]].pendingTactics != null && own.sub.Count == 0 ? 1 : 0;
            // The substitutions are copied at that state, before later events can add to the list.
            SubState = Match.engineState; SubsAtItsState = own.sub.ToList();
            // Plays on, confirming each pause, until the outro shows a score; at most 300 rounds
            // of 100 frames.
            for (int i = 0; i < 300 && !GameBoot.Run("show " + Outro).Contains("HomeScore"); i++) GameBoot.Run("wait 100", "click " + Panel + "TacticsControls/ConfirmBtn");
            Overlay = GameBoot.Run("wait 20", "show OverlayCanvasMatch"); // the stats panels refresh every half second

            // back in the main scene: the match report, its Continue once enabled, the table, then on
            Report = GameBoot.Run("click " + Outro + "/ContinueBtn", "wait", "show GameCanvas/MatchReportScreen");
            // The report's Continue only counts once the command output says "clicked"; it is
            // tried at most 20 times, 30 frames apart.
            for (int i = 0; i < 20 && !GameBoot.Run("wait 30", "click GameCanvas/MatchReportScreen/TopPanel/ContinueBtn").Contains("clicked"); i++) { }
            Table = GameBoot.Run("wait", "click OverlayCanvas/SideBar/Menu/Panel/Competitions", "wait", "show GameCanvas/LeagueTablesScreen");
            // Dates from either side of one Continue, used by the fact that checks the calendar
            // moves on.
            ReportDate = Game.instance.CurrentDate; GameBoot.Continue(); DateAfterContinue = Game.instance.CurrentDate;
        }

        /// <summary>
        /// Cuts the in-match pitch dump down to names and percentages, e.g. "Player12 100% Player7
        /// 96%", so that two readings can be compared as strings.
        /// </summary>
        internal static string Fitness() => string.Join(" ", Regex.Matches(GameBoot.Run("show " + InMatch + "TacticPitch/Formation"), @"(Player\d+)\n|(\d+)%").Cast<Match>().Select(m => m.Value.Trim()));

        /// <summary>
        /// Bench slots 11 to 17 whose position has the low bit clear, which the facts treat as the
        /// keeper bit, kept in slot order.
        /// </summary>
        internal static List<int> OutfieldBench(int[] lineup) => Enumerable.Range(11, 7).Where(s => (PlayerData.GetPosition(lineup[s]) & 1) == 0).ToList();

        // Drags the shirt of one line-up slot onto another's (pitch or bench); the line-up after it.
        internal static int[] Drag(string screen, int[] lineup, int from, int to, int[] result = null)
        {
            // One frame after the drop lets the screen apply it before the line-up is read.
            GameBoot.Run("drag " + Shirt(screen, lineup, from) + " " + Shirt(screen, lineup, to), "wait 1");
            // Clones result if it is given (the match screen's array), else the line-up, so later
            // drags leave the snapshot alone.
            return (int[])(result ?? lineup).Clone();
        }

        /// <summary>
        /// Slots under 11 are on the pitch and the rest on the bench. The path is keyed by the
        /// player id, so it has to be built before the drag moves that player.
        /// </summary>
        static string Shirt(string screen, int[] lineup, int slot) => screen + (slot < 11 ? "TacticPitch/Formation/Player" : "SquadContainer/SubBench/Player") + lineup[slot] + "/PlayerShirt";
    }

    /// <summary>
    /// Each fact only reads the one MatchdayRun that xUnit builds for this class.
    /// </summary>
    public class MatchdayTests : IClassFixture<MatchdayRun>
    {
        /// <summary>
        /// Index 0 is home and 1 away. Sides are the engine's statistics keys and Has are the name
        /// prefixes in the screen dumps.
        /// </summary>
        public static readonly string[] Sides = { "home", "away" }, Has = { "Home", "Away" };
        readonly MatchdayRun run;
        public MatchdayTests(MatchdayRun run) { this.run = run; }
        Fixture F => run.Fixture;
        cTeamStats Stats(int side) => run.Match.matchStats.teams[Sides[side]];
        SeFixtureInfo.TeamInfo Info(int side) => side == 0 ? run.Match.fixtureInfo.home : run.Match.fixtureInfo.away;
        /// <summary>
        /// The side's first 18 ids: the eleven, then the bench.
        /// </summary>
        int[] Ids(int side) => (side == 0 ? F.tm1_playerid : F.tm2_playerid).Take(18).ToArray();
        int[] Performance(int side) => side == 0 ? F.tm1_performance : F.tm2_performance;
        /// <summary>
        /// The player's index in the user's TeamInfo, which is how the engine numbers players; -1
        /// if he is not there.
        /// </summary>
        int Num(int id) => Array.FindIndex(Info(run.User).players, p => p != null && p.id == id);
        /// <summary>
        /// Turns a clock in seconds into the 1-based minute shown: 0-59 s is 1, 2700 s is 46.
        /// </summary>
        static int Minute(float clock) => (int)(clock / 60) + 1;

        // The part of a screen from one marker to the next (or the end).
        internal static string Part(string screen, string from, string to = null)
        {
            // The search for "to" starts after "from", so a marker contained in "from" is not
            // matched. If "from" is missing, i is -1 and Substring throws.
            int i = screen.IndexOf(from), j = to == null ? -1 : screen.IndexOf(to, i + from.Length);
            return screen.Substring(i, (j < 0 ? screen.Length : j) - i);
        }

        /// <summary>
        /// Only lines made of indentation and "Player" plus digits, in the order the dump lists
        /// them.
        /// </summary>
        internal static List<int> Shirts(string part) => Regex.Matches(part, @"^ *Player(\d+)$", RegexOptions.Multiline).Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)).ToList();

        // Rows named prefix+number: number -> the row with what it holds.
        static Dictionary<int, string> Rows(string part, string prefix) =>
            Regex.Matches(part, "^( *)" + prefix + @"(\d+)\n(\1 .*\n)*", RegexOptions.Multiline).Cast<Match>().ToDictionary(m => int.Parse(m.Groups[2].Value), m => m.Value);

        [Fact]
        public void PreviewShowsBothTeamsLinedUp()
        {
            Assert.Contains("Date \"" + F.Time.ToString("ddd dd MMM yyyy") + "\"", run.Preview);
            for (int side = 0; side < 2; side++)
            {
                // The team header runs from "HomeTeam" or "AwayTeam" up to the next line that has
                // four spaces of indentation.
                Assert.Contains("teamname \"" + Club.GetName(F.clubid[side]) + "\"", Part(run.Preview, Has[side] + "Team\n", "\n    "));
                string tactics = Part(run.Preview, Has[side] + "Tactics", side == 0 ? "AwayTactics" : null);
                List<int> pitch = Shirts(Part(tactics, "Formation", "SubBench"));
                Assert.Equal(11, pitch.Count);
                // The 18 line-up slots with the empty ones (id 0) left out must be the pitch
                // shirts followed by the bench shirts, in that order.
                Assert.Equal(run.Teams[side].Take(18).Where(id => id != 0), pitch.Concat(Shirts(Part(tactics, "SubBench"))));
                Assert.All(pitch, id => Assert.Matches("Player" + id + "\\s+PlayerNameBox\\s+Text \"" + Player.GetShortName(id) + "\"", tactics));
            }
        }

        [Fact]
        public void PreMatchTacticsSwapByDragAndAutoPick()
        {
            // Slot 0 stays, slots 2 and 1 swap places, and the rest stays as it was.
            Assert.Equal(run.Before.Take(1).Concat(new[] { run.Before[2], run.Before[1] }).Concat(run.Before.Skip(3)), run.Swapped);
            // auto-pick: eighteen of the club's own, a keeper in goal, whatever the user had changed
            Assert.Equal(18, run.Picked.Distinct().Count());
            Assert.Empty(run.Picked.Except(run.Squad));
            // Low bit set on the position of slot 0: a keeper is in goal.
            Assert.Equal(1, PlayerData.GetPosition(run.Picked[0]) & 1);
            Assert.NotEqual(run.Picked, run.Changed);
            Assert.Equal(run.Picked, run.Repicked);
            Assert.Equal(run.Repicked.Take(11), Shirts(run.Pitch));
        }

        [Fact]
        public void MatchIsPlayedToFullTimeWithItsLiveOverlay()
        {
            Assert.Equal(210, run.Match.engineState);
            string stats = Part(run.Overlay, "statsPanel", "Goalscorers");
            // The possession percentages in the stats panel add up to 100.
            Assert.Equal(100, Regex.Matches(stats, "Text \"(\\d+) %").Cast<Match>().Sum(m => int.Parse(m.Groups[1].Value)));
            for (int side = 0; side < 2; side++)
            {
                cTeamStats s = Stats(side);
                foreach (string panel in new[] { Part(run.Overlay, "ScorePanel", "Background"), Part(run.Overlay, "OutroScores", "MatchDayTopPanel") })
                    Assert.Contains(Has[side] + "Score \"" + s.score + "\"", panel);
                // Shots, shots on target, corners, yellows and reds must be read in this order
                // from each side's texts.
                Assert.Equal(new[] { s.shot, s.shotot, s.corner, s.yc, s.rc }, Regex.Matches(stats, Has[side] + "Text \"(\\d+)\"").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value)));

                // a row for each scorer, booked and sent-off player with his minutes (the controller
                // stamps them with its frame's time, so they may be one later than the engine's)
                string scorers = Part(run.Overlay, Has[side] + "Scorers", side == 0 ? "ScrollViewAway" : null), minute = "\\d+( ?\\(pen\\))?";
                // rcInfo holds one time per player, and 0 means no red card. Wrapping the times in
                // lists gives reds the same shape as goals and yellows.
                List<float>[] reds = s.rcInfo.Select(t => t == 0 ? new List<float>() : new List<float> { t }).ToArray();
                foreach (KeyValuePair<string, List<float>[]> e in new Dictionary<string, List<float>[]> { { "goal", s.scorerInfo }, { "yellow", s.ycInfo }, { "red", reds } })
                {
                    Dictionary<int, string> rows = Rows(scorers, e.Key);
                    Assert.Equal(Enumerable.Range(0, e.Value.Length).Where(n => e.Value[n].Count > 0), rows.Keys.OrderBy(n => n));
                    // A row reads the short name followed by one minute per event, comma
                    // separated, each of them allowed a "(pen)".
                    Assert.All(rows, r => Assert.Matches("Player \"" + Player.GetShortName(Info(side).players[r.Key].id) + " " + minute + string.Concat(e.Value[r.Key].Skip(1).Select(t => ", " + minute)) + "\"", r.Value));
                }
            }
        }

        [Fact]
        public void InMatchSubstitutionsAndAFourthRefused()
        {
            Assert.Contains("Text \"You have used all your substitutes.\"", run.Toast);
            // The home list ends where the away list starts and the away list ends at the overview
            // section.
            Dictionary<int, string> rows = Rows(Part(run.Overlay, Has[run.User] + "Players", run.User == 0 ? "AwayPlayers" : "OverviewMode"), "Player ");
            Assert.Equal(run.Subs.Select(s => Num(s[0])).OrderBy(n => n), rows.Where(r => r.Value.Contains("SubOff")).Select(r => r.Key));
            Assert.Equal(run.Subs.Select(s => Num(s[1])).OrderBy(n => n), rows.Where(r => r.Value.Contains("SubOn")).Select(r => r.Key));
        }

        [Fact]
        public void ResultIsWrittenBackAndReported()
        {
            Assert.Equal(new[] { Stats(0).score, Stats(1).score }, F.score);
            Assert.Contains("Score \"" + F.score[0] + " - " + F.score[1] + "\"", run.Report);
            Assert.Contains("Possession: " + F.possession[0] + "% - " + F.possession[1] + "%", run.Report);
            for (int side = 0; side < 2; side++)
            {
                // everyone who played, in line-up order, with his rating
                int[] ids = Ids(side), perf = Performance(side);
                string list = Part(run.Report, Has[side] + "Players", side == 0 ? "AwayPlayers" : null);
                // Only slots with a rating above 0 are listed, in slot order, as "name rating".
                Assert.Equal(Enumerable.Range(0, 18).Where(slot => perf[slot] > 0).Select(slot => Player.GetName(ids[slot], false) + " " + perf[slot]),
                    Regex.Matches(list, "Name \"(.*)\"\\s+Rating \"(\\d+)\"").Cast<Match>().Select(m => m.Groups[1].Value + " " + m.Groups[2].Value));
            }
        }

        [Fact]
        public void ContinueGoesOnAndTheLeagueTableCountsTheMatch()
        {
            Assert.True(run.DateAfterContinue > run.ReportDate);
            Assert.True(Fixture.IsLeague(F));
            foreach (int club in F.clubid)
            {
                List<Fixture> played = Game.instance.g_season.Schedule.schedule.Sets.SelectMany(s => s.Fixtures)
                    .Where(f => Fixture.IsLeague(f) && Fixture.IsFixtureForClub(f, club) && f.possession[0] > 0 && f.Time <= run.ReportDate).ToList();
                Assert.Contains(F, played);
                int goalsFor = played.Sum(f => f.score[f.clubid[0] == club ? 0 : 1]), against = played.Sum(f => f.score[f.clubid[0] == club ? 1 : 0]);
                // The row skips three numeric columns after Played before it reaches Goals
                // "for-against".
                Assert.Matches("Name \"" + Club.GetName(club) + "\"\\s+Played \"" + played.Count + "\"(\\s+\\w+ \"\\d+\"){3}\\s+Goals \"" + goalsFor + "-" + against + "\"", run.Table);
            }
        }

        // Game.SaveFixtureFromSE fills the fixture from the engine's statistics as PostFixture reads it.
        [Fact]
        public void FixtureIsWrittenBackAsPostFixtureReadsIt()
        {
            // Both sides must have possession and the two values must sum to 100.
            Assert.True(F.possession[0] > 0 && F.possession[1] > 0 && F.possession.Sum() == 100);
            Assert.Equal(F.score.Sum(), F.goal.Count);
            for (int side = 0; side < 2; side++)
            {
                cTeamStats s = Stats(side);
                int[] ids = Ids(side), perf = Performance(side);
                Func<int, int> id = n => Info(side).players[n].id;
                // Numbers 1 to 18 are the squad; each event becomes "id@minute", sorted so that
                // the order of events doesn't matter.
                Func<List<float>[], IEnumerable<string>> events = info => Enumerable.Range(1, 18).SelectMany(n => info[n].Select(t => id(n) + "@" + Minute(t))).OrderBy(e => e);
                Assert.Equal(Enumerable.Range(1, 18).Select(id), ids);
                Assert.Equal(events(s.scorerInfo), F.goal.Where(g => ids.Contains(g.playerid)).Select(g => g.playerid + "@" + g.time).OrderBy(e => e));
                Assert.Equal(events(s.assistInfo), F.assist.Where(a => ids.Contains(a.playerid)).Select(a => a.playerid + "@" + a.time).OrderBy(e => e));
                Assert.Equal(events(s.ycInfo), F.yellow.Where(y => ids.Contains(y.playerid)).Select(y => y.playerid + "@" + y.time).OrderBy(e => e));
                // Filtering by ids keeps only this side's records out of the fixture's lists for
                // both sides.
                Assert.Equal(s.rcIDs.Select(id).OrderBy(e => e), F.red.Select(r => r.playerid).Where(ids.Contains).OrderBy(e => e));
                Assert.Equal(s.injIDs.Select(id).OrderBy(e => e), F.injury.Select(i => i.playerid).Where(ids.Contains).OrderBy(e => e));
                // Compared in order: substitutions are written back in the order the engine
                // recorded them.
                Assert.Equal(s.sub.Select(x => id(x.playerOff) + ">" + id(x.playerOn) + "@" + Minute(x.time)), F.sub.Where(x => ids.Contains(x.playerOn)).Select(x => x.playerOff + ">" + x.playerOn + "@" + x.time));
                // a performance for every player who played: the eleven and those who came on
                HashSet<int> played = new HashSet<int>(ids.Take(11).Concat(F.sub.Select(x => x.playerOn)));
                // A slot has a rating exactly when its player started or came on.
                Assert.All(Enumerable.Range(0, 18), slot => Assert.Equal(played.Contains(ids[slot]), perf[slot] > 0));
            }
        }

        [Fact]
        public void KeepersSwapOnlyWithKeepersAndAnIncomingPlayerTakesTheRoles()
        {
            Assert.Equal(run.Swapped, run.KeeperOntoOutfield);
            // The in-match lineUp is still the identity 0..18, so the keeper drag changed nothing
            // there.
            Assert.Equal(Enumerable.Range(0, 19), run.InMatchKeeperOntoOutfield);
            Assert.Equal(run.Incoming, run.BenchOntoCaptain[run.CaptainSlot]);
            Assert.Equal(run.Incoming, run.CaptainID);
            Assert.Contains("\"" + Player.GetName(run.Incoming, false) + "\"", run.Captain);
        }

        // Confirmed changes wait as pending tactics until the engine's substitution state applies
        // them to the line-up it plays.
        [Fact]
        public void SubstitutionIsAppliedByTheEngineAtItsState()
        {
            // A value above 0 shows the state was not reached at once; it has to be equal to
            // FramesPending.
            Assert.True(run.FramesToItsState > 0);
            Assert.Equal(run.FramesToItsState, run.FramesPending);
            Assert.InRange(run.SubState, 501, 505);
            Assert.Equal(run.Subs.Select(s => Num(s[0]) + ">" + Num(s[1])).OrderBy(s => s), run.SubsAtItsState.Select(s => s.playerOff + ">" + s.playerOn).OrderBy(s => s));
            cTeam team = run.Match.teams[Sides[run.User]];
            // The player going off is taken out of the team's players, and in lineUp he changes
            // places with the one coming on.
            Assert.All(run.SubsAtItsState, s => Assert.False(team.players.ContainsKey(s.playerOff)));
            Assert.All(run.SubsAtItsState, s => Assert.Equal(new[] { s.playerOn, s.playerOff }, new[] { team.tactics.lineUp[s.playerOff], team.tactics.lineUp[s.playerOn] }));
        }
    }

    // Match days met in other states than MatchdayRun's: careers stopped where the user's match
    // day's fixtures show, with injuries set there; the international tournament to its winner.
    public class MatchdaySetupTests
    {
        /// <summary>
        /// Unlike MatchdayRun it sets no seed, and it stops where the flow reaches Preview, at most
        /// 30 presses.
        /// </summary>
        static Fixture ToMatchday()
        {
            GameBoot.Start();
            GameBoot.Run(NewCareerTests.NewCareer);
            GameBoot.Run("type OverlayCanvas/ModalController/UsernameModal(Clone)/InputField Tester", "click OverlayCanvas/ModalController/UsernameModal(Clone)/OkBtn",
                "click OverlayCanvas/Tutorial/Panel/SkipBtn");
            for (int i = 0; i < 30 && Game.instance.g_matchday_flowpos != Game.MatchdayFlowPos.Preview; i++) GameBoot.Continue();
            return Game.instance.g_matchday_nextfix;
        }

        // Hurt from the day before the fixture to a month after it.
        static void Injure(IEnumerable<int> players, DateTime time)
        {
            foreach (int id in players)
            {
                // Each player gets one injury from the day before the given time to 30 days after
                // it.
                Game.instance.g_injuredPlayers.InjuryStart[id] = new ListDate { List = { time.AddDays(-1) } };
                Game.instance.g_injuredPlayers.InjuryEnd[id] = new ListDate { List = { time.AddDays(30) } };
                Game.instance.g_injuredPlayers.InjuryType[id] = new ListInt { List = { 0 } };
            }
        }

        // Both squads down to sixteen fit players: the opponent's bench stays short, the user's
        // squad gets the players the tactics screen's auto pick would give it.
        [Fact]
        public void PreviewDrawsBothSidesWhenBenchesAreShort()
        {
            Fixture fixture = ToMatchday();
            foreach (int club in fixture.clubid)
                Injure(ClubPlayer.GetPlayers(club).Where(id => !Player.IsInjured(id, fixture.Time)).Skip(16), fixture.Time);
            string preview = GameBoot.Run("click OverlayCanvas/TopBar/ContinueBtn", "wait", "show GameCanvas/MatchPreviewScreen");
            for (int side = 0; side < 2; side++)
            {
                List<int> shirts = MatchdayTests.Shirts(MatchdayTests.Part(preview, MatchdayTests.Has[side] + "Tactics", side == 0 ? "AwayTactics" : null));
                Assert.Equal(Game.instance.g_tm[side].lineup.Where(id => id != 0), shirts);
                // Only the user's side is filled to 18 again; the opponent keeps 16.
                Assert.Equal(fixture.clubid[side] == Game.instance.ManagedClub[0].ClubID ? 18 : 16, shirts.Count);
            }
            // the tactics screen shows the user's side as the preview does
            string tactics = GameBoot.Run("click GameCanvas/MatchPreviewScreen/TopPanel/PlayMatch", "wait", "show GameCanvas/TacticsScreen");
            int own = fixture.clubid[0] == Game.instance.ManagedClub[0].ClubID ? 0 : 1;
            List<int> drawn = MatchdayTests.Shirts(MatchdayTests.Part(tactics, "SubBench", "FormationOptions"));
            // This part lists the 7 bench shirts before the 11 on the pitch, so it is rotated back
            // into line-up order before the comparison.
            Assert.Equal(Game.instance.g_tm[own].lineup, drawn.Skip(7).Concat(drawn.Take(7)));
        }

        // Starters hurt since the line-up was set: the tactics screen shows the side the preview
        // shows, and a swap made there is the line-up that kicks off.
        [Fact]
        public void TacticsScreenEditsThePreviewSideThatKicksOff()
        {
            Fixture fixture = ToMatchday();
            ManagedClub club = Game.instance.ManagedClub[0];
            // Two starters, slots 1 and 2, are hurt after the line-up was set.
            Injure(club.Lineup.Skip(1).Take(2), fixture.Time);
            GameBoot.Run("click OverlayCanvas/TopBar/ContinueBtn", "wait");
            int own = fixture.clubid[0] == club.ClubID ? 0 : 1;
            int[] side = (int[])Game.instance.g_tm[own].lineup.Clone();
            const string Pitch = "GameCanvas/TacticsScreen/TacticPitch/Formation";
            string tactics = GameBoot.Run("click GameCanvas/MatchPreviewScreen/TopPanel/PlayMatch", "wait", "show " + Pitch);
            Assert.Equal(side.Take(11), MatchdayTests.Shirts(tactics));
            Assert.DoesNotContain("Injured", tactics);

            // Slot 1 is dragged onto slot 2 and the match kicks off; the line-up the engine gets
            // must show the swap.
            GameBoot.Run("drag " + Pitch + "/Player" + side[1] + "/PlayerShirt " + Pitch + "/Player" + side[2] + "/PlayerShirt", "wait 1", "click OverlayCanvas/TopBar/ContinueBtn", "wait");
            SeFixtureInfo.TeamInfo info = own == 0 ? Game.instance.g_fixInfo.fixtureInfo.home : Game.instance.g_fixInfo.fixtureInfo.away;
            // Index 0 of the TeamInfo players is skipped, because numbering starts at 1.
            Assert.Equal(new[] { side[0], side[2], side[1] }.Concat(side.Skip(3)), info.players.Skip(1).Select(p => p.id));
        }

        // Once the players tire, a substitution cancelled in the match: each player on the pitch
        // shows his own fitness again.
        [Fact]
        public void CancelledSubstitutionLeavesEachPlayerHisFitness()
        {
            ToMatchday();
            const string Panel = MatchdayRun.Panel, Tactics = "click OverlayCanvasMatch/MatchOverlay/SideBarMatch/Menu/Panel/Tactics";
            GameBoot.Run("click OverlayCanvas/TopBar/ContinueBtn", "wait", "click GameCanvas/MatchPreviewScreen/TopPanel/PlayMatch", "wait", "click OverlayCanvas/TopBar/ContinueBtn", "wait",
                "click " + Panel + "2dMode/Short", Tactics, "wait 2");
            int[] lineup = Game.instance.ManagedClub[0].Lineup;
            // Plays on in rounds of 100 frames until the slot-1 player's fitness is no longer
            // 100%, at most 100 rounds.
            for (int i = 0; i < 100 && GameBoot.Run("show " + MatchdayRun.InMatch + "TacticPitch/Formation/Player" + lineup[1]).Contains("\"100%\""); i++)
                GameBoot.Run("click " + Panel + "TacticsControls/ConfirmBtn", "wait 100", Tactics, "wait 2");
            string before = MatchdayRun.Fitness();
            MatchdayRun.Drag(MatchdayRun.InMatch, lineup, MatchdayRun.OutfieldBench(lineup)[0], 1);
            GameBoot.Run("click " + Panel + "TacticsControls/CancelBtn", Tactics, "wait 2");
            // Dragging a bench player onto slot 1 and then cancelling must give back the same
            // names and percentages.
            Assert.Equal(before, MatchdayRun.Fitness());
        }

        // The international tournament to its winner: a level knockout game is won on penalties.
        [Fact]
        public void LevelTournamentGamesAreDecidedOnPenalties()
        {
            GameBoot.Start(online: false);
            SceneManager.LoadScene(Boot.INTERNATIONAL_SCENE, LoadSceneMode.Additive);
            GameBoot.Run("wait", "call InternationalGame InternationalGame InitGame", "call InternationalGame InternationalGame Init 0");
            InternationalGame.Instance.Seed = 7;
            for (int i = 0; i < 60 && InternationalGame.Instance.Competition.cup.InCup.Count != 1; i++) GameBoot.Run("call InternationalGame InternationalGame Continue", "wait 150");
            List<Turn> turns = InternationalGame.Instance.Competition.cup.Turn;
            // a return leg level on aggregate and on away goals, or a later game level
            List<Fixture> level = turns[1].Fixture.Where(f => turns[0].Fixture.Exists(l => l.clubid[0] == f.clubid[1] && l.score[0] == f.score[0] && l.score[1] == f.score[1]))
                .Concat(turns.Skip(2).SelectMany(t => t.Fixture).Where(f => f.score[0] == f.score[1])).ToList();
            Assert.NotEmpty(level);
            Assert.All(level, f => Assert.NotEqual(f.pen[0], f.pen[1]));
        }
    }
}
