/*
 * Drives a new career through GameBoot and checks the calendar, competitions, inbox, finances and
 * awards against the game's own state. Each fact first calls NewCareer and then moves time on with
 * ContinueUntil or Hour. Some facts instead build fixtures by hand and post them with Post or
 * SecondLeg. The helpers read everything through Game.instance, so each check sees whatever the
 * last Continue or post left there. Screen text from GameBoot.Run's show commands is parsed with
 * regular expressions, and their captures are compared in order with names, table rows and message
 * titles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every fact begins with NewCareer before it reads Game.instance through the helpers below.
    /// </summary>
    public class CalendarTests
    {
        /// <summary>
        /// Two different buttons for GameBoot.Run's click command: the top bar's Continue, and the
        /// Continue on the cup draw screen.
        /// </summary>
        const string ContinueBtn = "click OverlayCanvas/TopBar/ContinueBtn", DrawContinueBtn = "click GameCanvas/CupDrawScreen/ContinueBtn";

        static Game G => Game.instance;
        /// <summary>
        /// The user is the first managed club.
        /// </summary>
        static ManagedClub User => Game.instance.ManagedClub[0];
        /// <summary>
        /// Builds a new list on each call by flattening every set of the current season's schedule,
        /// so fixtures added or replaced since the last call are included.
        /// </summary>
        static List<Fixture> Fixtures() => G.g_season.Schedule.schedule.Sets.SelectMany(s => s.Fixtures).ToList();
        /// <summary>
        /// Post below sets both possessions to 50, so a fixture posted by hand also counts as
        /// played here.
        /// </summary>
        static bool Played(Fixture f) => f.possession[0] > 0 && f.possession[1] > 0;
        static bool OnDrawScreen() => UI.GetInstance().g_currentscreen == 36;
        static League Division(int assoc, int division) => G.g_season.Leagues.Single(l => l.AssocID == assoc && l.Division == division);
        /// <summary>
        /// Only the first NumClubs entries of ClubID belong to the league; any entries past them
        /// are ignored.
        /// </summary>
        static List<int> Clubs(League l) => l.ClubID.Take(l.NumClubs).Select(c => (int)c).ToList();
        /// <summary>
        /// Returns the first capture group of every match in screen order, so callers compare them
        /// as ordered sequences.
        /// </summary>
        static List<string> Quoted(string screen, string pattern) => Regex.Matches(screen, pattern).Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        static void NewCareer() { GameBoot.Start(); GameBoot.Run(NewCareerTests.NewCareer); }
        // a text as the screens show it: link markup as its plain text
        static string Plain(string text) => Regex.Replace(text, "<link=\"[^\"]*\">(.*?)</link>", "$1");

        // Continue as a user would until the date is reached and no matchday is under way: on from a draw
        // screen, through the user's matchday (preview, kick-off, full time, match report), else the top bar's.
        static void ContinueUntil(DateTime date) => ContinueUntil(() => G.CurrentDate >= date);
        /// <summary>
        /// Stops after 2000 passes without asserting anything, so a condition that never comes true
        /// shows up as a failure in the caller's later checks.
        /// </summary>
        static void ContinueUntil(Func<bool> done)
        {
            // Continue runs while the matchday flow position is nonzero even after done() holds,
            // so a test never stops in the middle of a matchday. done() is checked before the
            // first pass, so a condition already true with no matchday under way means Continue is
            // not called at all.
            for (int i = 0; i < 2000 && (!done() || G.g_matchday_flowpos != 0); i++)
            {
                DateTime before = G.CurrentDate;
                GameBoot.Continue();
                // A pass may leave the clock where it was, but it may not move it back or forward
                // by more than 71 hours; a jump of 71.5 hours would fail.
                Assert.InRange((G.CurrentDate - before).TotalHours, 0, 71);
            }
        }

        [Fact]
        public void ContinuePlaysEveryDueFixtureStopsOnTheCupDrawAndTheTableShowsTheResults()
        {
            NewCareer();
            // Cup 0 of the user's association.
            Cup cup = G.g_season.GetCup(User.AssociationID, 0);
            // Stops only when the game's current cup is this one and the draw screen is up.
            ContinueUntil(() => G.cup == cup && OnDrawScreen());
            // the first round's winners, each drawn once
            Turn drawn = cup.Turn[1];
            // Turn[1] is the round just drawn. Its clubs, listed fixture by fixture with home
            // before away, must match the names on the draw screen in the same order.
            Assert.Equal(drawn.Fixture.SelectMany(f => f.clubid).Select(c => Club.GetName(c)), Quoted(GameBoot.Run("show GameCanvas/CupDrawScreen/Ties"), "(?:Home|Away) \"([^\"]+)\""));
            // Sorting both sides compares them as multisets, so a club drawn twice or left out
            // would fail.
            Assert.Equal(cup.InCup.OrderBy(c => c), drawn.Fixture.SelectMany(f => f.clubid).OrderBy(c => c));
            // Every first-round tie left exactly one of its two clubs in the cup.
            Assert.All(cup.Turn[0].Fixture, f => Assert.Single(f.clubid, c => cup.InCup.Contains(c)));
            GameBoot.Run(DrawContinueBtn, "wait");
            Assert.False(OnDrawScreen());
            ContinueUntil(() => true);   // a matchday under way is played out
            // Due means the fixture's time is at or before the current date.
            List<Fixture> due = Fixtures().Where(f => f.Time <= G.CurrentDate).ToList();
            Assert.All(Fixtures().Except(due), f => Assert.False(Played(f)));
            // Each due fixture has one goal event per goal in the score, and every scorer is in
            // one of the two line-ups. Each side also has at least 11 players with a performance
            // above zero.
            Assert.All(due, f => Assert.True(Played(f) && f.goal.Count == f.score[0] + f.score[1]
                && f.goal.All(g => f.tm1_playerid.Contains(g.playerid) || f.tm2_playerid.Contains(g.playerid))
                && f.tm1_performance.Count(p => p > 0) >= 11 && f.tm2_performance.Count(p => p > 0) >= 11));

            // each row: position, name, then P W D L F A Pts, in League.SortLeagueTables order (points, goal difference, goals)
            string screen = GameBoot.Run("click OverlayCanvas/SideBar/Menu/Panel/Competitions", "wait", "show GameCanvas/LeagueTablesScreen");
            // Groups 1 and 2 capture position and name, and groups 3 to 9 capture P W D L F A Pts;
            // goal difference is matched but not captured.
            List<Match> rows = Regex.Matches(screen, "Position \"(\\d+)\"\\s+Name \"([^\"]+)\"\\s+Played \"(\\d+)\"\\s+Won \"(\\d+)\"\\s+Drawn \"(\\d+)\"\\s+Lost \"(\\d+)\"\\s+Goals \"(\\d+)-(\\d+)\"\\s+GoalDifference \"[^\"]*\"\\s+Points \"(\\d+)\"").Cast<Match>().ToList();
            // Skip(3) drops the whole-match group, the position and the name, leaving r[0..6] = P
            // W D L F A Pts.
            List<int[]> table = rows.Select(m => m.Groups.Cast<Group>().Skip(3).Select(g => int.Parse(g.Value)).ToArray()).ToList();
            League league = Division(User.AssociationID, 1);
            Assert.Equal(league.NumClubs, table.Count);
            for (int i = 0; i < table.Count; i++)
            {
                // p is the row above; for the first row it is the row itself, so the ordering
                // check passes trivially there.
                int[] r = table[i], p = table[Math.Max(i - 1, 0)];
                // ClubIX[i] is the index into ClubID of the club at table position i.
                int club = league.ClubID[league.ClubIX[i]];
                Assert.Equal((i + 1) + " " + Club.GetName(club), rows[i].Groups[1].Value + " " + rows[i].Groups[2].Value);
                // The played count must equal the number of due league fixtures for that club.
                Assert.Equal(due.Count(f => Fixture.IsLeague(f) && Fixture.IsFixtureForClub(f, club)), r[0]);
                // Pts must be 3W + D; for example 3 wins, 1 draw and 1 loss give P 5 and Pts 10.
                Assert.True(r[0] >= 5 && r[0] == r[1] + r[2] + r[3] && r[6] == 3 * r[1] + r[2]);
                // The row above has more points, or equal points and a better goal difference, or
                // both equal and at least as many goals for. For example, 10 points at +3 sits
                // above 10 points at +1.
                Assert.True(p[6] > r[6] || p[6] == r[6] && (p[4] - p[5] > r[4] - r[5] || p[4] - p[5] == r[4] - r[5] && p[4] >= r[4]));
            }
            // Every league goal is scored for one club and against another in the same division,
            // so the two column totals match.
            Assert.Equal(table.Sum(r => r[4]), table.Sum(r => r[5]));

            // Three hours past the drawn round's date gives its matches time to be played.
            ContinueUntil(drawn.Date.AddHours(3));
            Assert.All(drawn.Fixture, f => Assert.True(Played(f)));
            // One club goes through from each tie, and the cup then either needs a new draw or has
            // reached three turns.
            Assert.True(cup.InCup.Count == drawn.Fixture.Count && (cup.DrawIsDue || cup.Turn.Count == 3));
        }

        [Fact]
        public void ContinentalDrawShowsTheEntrantsInTheirGroups()
        {
            NewCareer();
            GameBoot.Run(ContinueBtn, "wait", "wait 150");
            // G.competition is the competition whose draw is on screen.
            ContinentalComp comp = G.competition;
            Assert.True(OnDrawScreen());
            Assert.Equal(ContinentalCompStatus.GroupStage, comp.Status);
            // No club is entered twice.
            Assert.Equal(comp.numclubs, comp.clubs.Distinct().Count());
            // no season log yet: the entrants come from the top divisions
            Assert.All(comp.clubs, c => Assert.Contains(c, G.g_season.Leagues.Where(l => l.Division == 1).SelectMany(Clubs)));
            // Sorted, the clubs in the groups match the entrants exactly.
            Assert.Equal(comp.clubs.OrderBy(c => c), comp.groups.SelectMany(g => g.clubid).OrderBy(c => c));
            // the first pot, one club to each group, holds the holder and the highest coefficients
            int holder = G.g_continental_seasonlog[0]["2016/2017"];
            // The first club of each group is taken as its first-pot club.
            List<int> firsts = comp.groups.Select(g => g.clubid[0]).ToList();
            Assert.Contains(holder, firsts);
            // The holder is left out because it is in pot one whatever its coefficient. The lowest
            // coefficient among the other first-pot clubs must be at least the highest among the
            // clubs outside pot one.
            Assert.True(firsts.Where(c => c != holder).Min(Club.GetCoefficient) >= comp.clubs.Except(firsts).Max(Club.GetCoefficient));
            for (int g = 0; g < comp.groups.Count; g++)
            {
                List<int> clubs = comp.groups[g].clubid;
                Assert.Equal(clubs.Select(c => Club.GetName(c)), Quoted(GameBoot.Run("show GameCanvas/CupDrawScreen/Groups/Group" + g), "Club\\d+ \"([^\"]+)\""));
                // Each group plays a home-and-away round robin, so n clubs give n(n-1) fixtures
                // with a home club from the group; 4 clubs give 12.
                Assert.Equal(clubs.Count * (clubs.Count - 1), Fixtures().Count(f => f.competitiontype == CompetitionType.Continental && clubs.Contains(f.clubid[0])));
            }
        }

        [Fact]
        public void AWholeSeasonRollsOverIntoTheNext()
        {
            NewCareer();
            ContinueUntil(new DateTime(2018, 8, 2));
            Assert.Equal("2018/2019", G.g_season.SeasonID);
            ContinentalComp comp = G.g_continentalCompetitions[0];
            // Last season's continental winner, read from the season log.
            int winner = G.g_continental_seasonlog[0]["2017/2018"];
            Assert.Equal("2018/2019", comp.SeasonID);
            // The winner enters the new season's competition.
            Assert.Contains(winner, comp.clubs);
            foreach (int assoc in G.ChosenCountries)
            {
                SeasonLog log = G.g_association_seasonlog[assoc].SeasonLogs.Single(l => l.SeasonID == "2017/2018");
                // The final orders of the top two divisions last season; each test division has
                // eight clubs, so only the first eight entries count.
                List<int> upper = log.Leagues[0].PromotedClubs.Take(8).ToList(), lower = log.Leagues[1].PromotedClubs.Take(8).ToList();
                AssertPromotedAndRelegated(assoc, upper, lower);
                // The division 1 champion, upper[0], is recorded in that league's honours.
                Assert.Equal(upper[0], G.g_LeagueData[Division(assoc, 1).LeagueDataID].Honours[2018]);
                foreach (League league in G.g_season.Leagues.Where(l => l.AssocID == assoc))
                {
                    // Only future fixtures count, so last season's played ones are excluded.
                    List<Fixture> next = Fixtures().Where(f => Fixture.IsLeague(f) && f.competitionid == league.LeagueDataID && f.Time > G.CurrentDate).ToList();
                    // A home-and-away round robin: 8 clubs give 56 fixtures.
                    Assert.Equal(league.NumClubs * (league.NumClubs - 1), next.Count);
                    Assert.All(next, f => Assert.True(!Played(f) && Clubs(league).Contains(f.clubid[0])));
                }
                Cup cup = G.g_season.GetCup(assoc, 0);
                // The cup starts again with 16 clubs and one turn that has not yet been played.
                Assert.True(cup.InCup.Count == 16 && cup.Turn.Single().Date > G.CurrentDate);
                // the continental places went to the top of last season's table
                List<int> entrants = comp.clubs.Where(c => c != winner && Club.GetAssociationID(c) == assoc).ToList();
                // The association's places go to its clubs in last season's table order, skipping
                // the winner, who entered as holder.
                Assert.Equal(upper.Where(c => c != winner).Take(entrants.Count), entrants);
            }
        }

        [Fact]
        public void InboxShowsTheMessagesWithTheirText()
        {
            NewCareer();
            ContinueUntil(new DateTime(2017, 8, 25));
            List<Message> messages = User.messages;
            string screen = GameBoot.Run("call UI UI ChangeScreen 3", "wait", "show GameCanvas/ClubInboxScreen");
            // The header shows the unread count.
            Assert.Contains("(" + messages.Count(m => !m.Read) + " unread)", screen);
            // The inbox lists the newest message first, so the shown titles are the message texts
            // in reverse order, with link markup reduced to plain text.
            Assert.Equal(messages.Select(m => Plain(m.Text)).Reverse(), Quoted(screen, "Message\\d+ \\[Button\\]\\s+Date \"[^\"]*\"\\s+Title \"([^\"]*)\""));
            Assert.True(messages.Count >= 3);
            // Text and FullText must both contain no '{' anywhere, so no template placeholder is
            // left unfilled. There must also be text on both sides of a newline.
            Assert.All(messages, m => Assert.Matches("^[^{]+\n[^{]+$", m.Text + "\n" + m.FullText));
            Assert.All(messages, m => Assert.DoesNotMatch("UNKNOWN|string-msg", m.Text + m.FullText));
            // Message0 is the top row, which is the last message added.
            string modal = GameBoot.Run("click GameCanvas/ClubInboxScreen/Messages/Message0", "wait", "show OverlayCanvas/ModalController");
            Assert.True(messages.Last().Read);
            // The modal shows line breaks as the two characters \n and drops carriage returns.
            Assert.Contains(Plain(messages.Last().FullText).Replace("\r", "").Replace("\n", "\\n"), modal);
            Assert.DoesNotContain("<link", modal);
        }

        [Fact]
        public void MonthlyAwardAndATrophyLevelTheManagerUp()
        {
            NewCareer();
            ContinueUntil(new DateTime(2017, 10, 1, 1, 0, 0));
            BestTeamDictionary team = G.g_TeamOfTheMonth[9];
            // The gk, def, mid and forward lists hold 1, 4, 4 and 2 players.
            Assert.Equal(new[] { 1, 4, 4, 2 }, new[] { "gk", "def", "mid", "forward" }.Select(p => team[p].List.Count));
            // Every selected player comes from a club in the user's top division.
            Assert.All(team.List.Values.SelectMany(p => p.List), p => Assert.Contains(p.clubID, Clubs(Division(User.AssociationID, 1))));
            Assert.Contains(User.messages, m => m.Type == Message.AWARD_TEAMOFTHEMONTH && m.FullText.Length > 0);
            // the user's club wins the cup final on penalties
            Cup cup = G.g_season.GetCup(User.AssociationID, 0);
            // Only two clubs are left, so the next cup fixture is the final.
            cup.InCup = new List<int> { 17, User.ClubID };
            // wins before October have added points: the trophy's 100 reach level 2 from level 1
            G.ManagerLevel = 1;
            G.ManagerPoints = 0;
            int level = G.ManagerLevel, clubPoints = G.ClubPoints;
            double balance = User.Balance;
            // A 1-1 draw with penalties 3-4: the away side, the user's club, wins.
            Cup.PostFixture(new Fixture { countryid = User.AssociationID, competitiontype = CompetitionType.Cup, clubid = cup.InCup.ToArray(), score = new[] { 1, 1 }, pen = new[] { 3, 4 } }, G.CurrentDate, false);
            Assert.Equal(new[] { User.ClubID }, cup.InCup);
            Assert.Equal(Constants.CONST_MESSAGE_TYPE_CUP_FINAL_WON, User.messages.Last().Type);
            // The balance rises by exactly the cup's prize money.
            Assert.Equal(balance + Cup.GetPrizeMoney(), User.Balance);
            Assert.Equal(level + 1, G.ManagerLevel);
            // The club points added are the reward of the level just reached.
            Assert.Equal(clubPoints + Constants.CONST_MANAGER_LEVEL_REWARDS[level + 1].ClubPoints, G.ClubPoints);
            // one level at most for one award
            G.AddManagerPoints(new ManagerPointAward { ManagerPoints = 100000 });
            // 100000 points still raise the level by only one.
            Assert.Equal(level + 2, G.ManagerLevel);
        }

        [Fact]
        public void EachHourlyProcessorRunsAtItsHour()
        {
            NewCareer();
            DateTime saturday = new DateTime(2017, 8, 19, 1, 0, 0);
            // The first player of the user's club, and the number of balance sheets before any
            // hour is run.
            int player = Club.GetPlayers(User.ClubID)[0], sheets = User.BalanceSheet.Count;
            // injured until Saturday 20:00, treated by physios at their best (a day off each morning)
            foreach (Staff s in G.g_staffdata.Values.Where(s => s.hired && s.type == Constants.CONST_STAFF_TYPE_PHYSIO))
                G.g_staffdata_attributes[s.id].Array = Enumerable.Repeat(Staff.MAX_ATTRIBUTE, G.g_staffdata_attributes[s.id].Array.Length).ToArray();
            G.g_injuredPlayers = new InjuredPlayers();
            // The injury runs from a day before Saturday until 19 hours after Saturday's start.
            G.g_injuredPlayers.InjuryStart[player] = new ListDate { List = { saturday.AddDays(-1) } };
            G.g_injuredPlayers.InjuryEnd[player] = new ListDate { List = { saturday.AddHours(19) } };
            G.g_injuredPlayers.InjuryType[player] = new ListInt { List = { 1 } };
            // With the clock locked, Continue runs the current hour's work without moving the
            // date; Hour asserts this.
            G.timeLocked = true;
            Hour(saturday.AddDays(-1));
            Hour(saturday.AddHours(1));
            // Neither the day before nor the hour after produces a balance sheet.
            Assert.Equal(sheets, User.BalanceSheet.Count);
            double balance = User.Balance;
            Hour(saturday);
            // weekly finances: a new balance sheet, its costs taken from the balance
            BalanceSheet b = User.BalanceSheet.Last();
            Assert.True(User.BalanceSheet.Count == sheets + 1 && b.PlayerWages > 0 && b.StaffWages > 0 && b.Overheads > 0);
            // The sheet's income minus its costs must equal the change in the balance, to three
            // decimal places.
            Assert.Equal(b.Sponsor + b.Merchandise + b.OtherIncome + b.SeasonTicketReceipts + b.TVRevenue
                - b.PlayerWages - b.StaffWages - b.TrainingGround - b.YouthAcademy - b.Administration - b.Overheads, User.Balance - balance, 3);
            Hour(saturday.AddHours(6));
            // Still injured at the sixth hour past Saturday's start.
            Assert.True(Player.IsInjured(player, G.CurrentDate));
            Hour(saturday.AddHours(7));
            // By the seventh hour the physios have ended the injury well before its scheduled end
            // at the 19th hour.
            Assert.False(Player.IsInjured(player, G.CurrentDate));
            Assert.True(Player.GetStatus(player).fitness >= Physio.RECOVERED_FITNESS);
            ContinentalComp comp = G.g_continentalCompetitions[0];
            Hour(saturday.AddHours(18));
            // The continental competition is not yet set up at the 18th hour.
            Assert.Equal(ContinentalCompStatus.NotInitialised, comp.Status);
            Hour(saturday.AddHours(19));
            // It moves to the group stage, with its draw screen, at the 19th hour.
            Assert.Equal(ContinentalCompStatus.GroupStage, comp.Status);
            Assert.True(OnDrawScreen());
        }

        // One pass of Continue at the given hour: a locked clock runs that hour's work once.
        static void Hour(DateTime time) { G.CurrentDate = time; GameBoot.Run(ContinueBtn, "wait"); Assert.Equal(time, G.CurrentDate); }

        [Fact]
        public void PostedResultsMakeTheTableBansAndTwoLeggedTies()
        {
            NewCareer();
            League league = Division(2, 1);
            // The first two league fixtures of that division.
            List<Fixture> round = Fixtures().Where(f => Fixture.IsLeague(f) && f.competitionid == league.LeagueDataID).Take(2).ToList();
            int sentOff = Club.GetPlayers(round[0].clubid[0])[0], secondYellow = Club.GetPlayers(round[1].clubid[1])[0];
            round[0].red.Add(new GameEvent { playerid = sentOff });
            round[1].red.Add(new GameEvent { playerid = secondYellow });
            // The second player gets two yellow cards and a red card.
            round[1].yellow.AddRange(Enumerable.Repeat(new GameEvent { playerid = secondYellow }, 2));
            Post(round[0], 3, 1);
            Post(round[1], 2, 2);
            // Rebuilds the table from the posted results.
            Helpers.calculateTableEntries();
            int[] order = Enumerable.Range(0, league.NumClubs).Select(i => (int)league.ClubID[league.ClubIX[i]]).ToArray();
            // After a 3-1 win the winner is top and the loser is bottom on -2; every other club is
            // on zero.
            Assert.Equal(round[0].clubid, new[] { order[0], order[league.NumClubs - 1] });
            // The two clubs from the 2-2 draw sit second and third, ahead of the clubs on no
            // goals.
            Assert.Equal(round[1].clubid.OrderBy(c => c), order.Skip(1).Take(2).OrderBy(c => c));
            // w indexes the per-club arrays for the club in first place.
            int w = league.ClubIX[0];
            Assert.Equal(new[] { 1, 1, 0, 3, 1 }, new[] { league.GamesPld[w], league.GamesWon[w], league.GamesDrawn[w], league.GoalsFor[w], league.GoalsAgainst[w] }.Select(n => (int)n));
            Assert.Equal(Translation.GetText("w"), league.Form[w]);
            // A straight red card brings a three-match ban, and a red card after two yellows
            // brings one match.
            Assert.Equal(3, G.g_association[2].MatchBan[sentOff]);
            Assert.Equal(1, G.g_association[2].MatchBan[secondYellow]);

            // two legs, first at A, second at B (home score first): who goes through on aggregate, away goals, penalties
            ContinentalComp comp = G.g_continentalCompetitions[0];
            // c[0..3] play as A, B, C and D in SecondLeg.
            int[] c = Clubs(league).Take(4).ToArray();
            // A beats B 2-0, then loses 0-1: A goes through 2-1 on aggregate.
            Assert.Equal(c[0], SecondLeg(comp, c, 2, 0, 1, 0, 0, 0));
            // A beats B 2-1, then loses 0-1: 2-2 on aggregate, and B's one away goal beats A's
            // none.
            Assert.Equal(c[1], SecondLeg(comp, c, 2, 1, 1, 0, 0, 0));
            // 0-0, then 1-1: 1-1 on aggregate, and A's away goal puts A through.
            Assert.Equal(c[0], SecondLeg(comp, c, 0, 0, 1, 1, 0, 0));
            // 1-1 twice: level on aggregate and on away goals, so the second leg's penalties
            // decide it, A 4 to B 3.
            Assert.Equal(c[0], SecondLeg(comp, c, 1, 1, 1, 1, 3, 4));
            Assert.Equal(c[1], SecondLeg(comp, c, 1, 1, 1, 1, 5, 4));
            // The C v D tie is still open, so the cup stage goes on.
            Assert.Equal(ContinentalCompStatus.CupStage, comp.Status);
            // Posting the other tie's second leg completes the round, and the next draw is then
            // awaited.
            Post(comp.cup.Turn[1].Fixture[1], 0, 1);
            Assert.Equal(ContinentalCompStatus.AwaitingCupDraw, comp.Status);
            // a one-match final on penalties, its winner kept for next season's entrants
            comp.cup.InCup = new List<int> { c[0], c[1] };
            // A one-match final with penalties 2-4: the away side, c[1], wins.
            Post(new Fixture { competitiontype = CompetitionType.Continental, clubid = new[] { c[0], c[1] }, pen = new[] { 2, 4 } }, 2, 2);
            Assert.Equal(new[] { c[1] }, comp.cup.InCup);
            Assert.Equal(c[1], G.g_continental_seasonlog[0][comp.SeasonID]);
        }

        /// <summary>
        /// Posts at the fixture's own time with both possessions at 50, so Played holds for it.
        /// </summary>
        static void Post(Fixture f, int home, int away) { f.score = new[] { home, away }; f.possession = new[] { 50, 50 }; Game.PostFixture(f, f.Time, false); }

        // A knockout round of two ties (A v B, C v D) over two legs; the second leg of A v B is posted.
        static int SecondLeg(ContinentalComp comp, int[] c, int homeA, int awayB, int homeB, int awayA, int penB, int penA)
        {
            // Each call resets the competition to a new four-club cup, so the calls do not affect
            // one another.
            comp.Status = ContinentalCompStatus.CupStage;
            // In leg 0 each tie has c[t] at home against c[t+1]; leg 1 swaps them, so
            // Turn[1].Fixture[0] is B v A.
            comp.cup = new Cup { InCup = c.ToList(), Turn = new[] { 0, 1 }.Select(leg => new Turn { Fixture = new[] { 0, 2 }.Select(t =>
                new Fixture { competitiontype = CompetitionType.Continental, clubid = new[] { c[t + leg], c[t + 1 - leg] } }).ToList() }).ToList() };
            comp.cup.Turn[0].Fixture[0].score = new[] { homeA, awayB };
            // Penalties follow the second leg's home-first order: B, then A.
            comp.cup.Turn[1].Fixture[0].pen = new[] { penB, penA };
            Post(comp.cup.Turn[1].Fixture[0], homeB, awayA);
            // Posting removes exactly one of A and B, leaving three clubs.
            Assert.Equal(3, comp.cup.InCup.Count);
            return comp.cup.InCup.Contains(c[0]) ? c[0] : c[1];
        }

        [Fact]
        public void PromotionAndRelegationSwapTheBottomAndTopClubs()
        {
            NewCareer();
            int assoc = User.AssociationID;
            // The user's club is moved to the bottom of the final top-division table, so it is
            // relegated.
            List<int> upper = Clubs(Division(assoc, 1)).Where(c => c != User.ClubID).Concat(new[] { User.ClubID }).ToList(), lower = Clubs(Division(assoc, 2));
            SeasonLog log = Season.CreateOrGetSeasonLog(assoc, "2017/2018");
            // Each table is padded with zeros up to 24 entries.
            log.Leagues = new[] { upper, lower }.Select(l => new PromotionLog { PromotedClubs = l.Concat(new int[24 - l.Count]).ToArray() }).ToList();
            Season.ProcessSeasonLog(assoc, log);
            AssertPromotedAndRelegated(assoc, upper, lower);
            // The league data's club list is updated to the new division 2.
            Assert.Equal(Clubs(Division(assoc, 2)).OrderBy(c => c), G.g_LeagueData[Division(assoc, 2).LeagueDataID].ClubIDs.Select(c => (int)c).OrderBy(c => c));
            Assert.Equal(2, Club.GetDivision(User.ClubID));
            Assert.Equal(Constants.CONST_MESSAGE_TYPE_COMPS_RELEGATED, User.messages.Last().Type);
        }

        // Eight clubs a division: a quarter of them, the bottom two and the top two of the final tables, change places.
        static void AssertPromotedAndRelegated(int assoc, List<int> upper, List<int> lower)
        {
            // The first six of the upper division stay up, and lower's first two come up.
            Assert.Equal(upper.Take(6).Concat(lower.Take(2)).OrderBy(c => c), Clubs(Division(assoc, 1)).OrderBy(c => c));
            // Lower's third place onward stay down, joined by upper's seventh and eighth.
            Assert.Equal(lower.Skip(2).Concat(upper.Skip(6)).OrderBy(c => c), Clubs(Division(assoc, 2)).OrderBy(c => c));
        }

        [Fact]
        public void AMessageTakesItsTextFromItsTemplate()
        {
            NewCareer();
            int assoc = User.AssociationID;
            // The test expects the last argument, 3, to read as "3rd round" in the text.
            Message message = Messages.Add(Constants.CONST_MESSAGE_TYPE_CUP_BYE_RECEIVED, User.ClubID, assoc, 0, 3);
            string text = "You have been given a bye into the 3rd round of the " + G.g_season.GetCup(assoc, 0).Name + ", the " + CountryData.GetNationality(assoc) + " cup.";
            // Add appends the message to the user's inbox and returns it.
            Assert.Same(message, User.messages.Last());
            Assert.Equal(new[] { "Cup bye", text }, new[] { message.Text, message.FullText });
            // rebuilt from the parameters it keeps
            message.Text = message.FullText = string.Empty;
            // The text is rebuilt only from the parameters kept on the message.
            Messages.GenerateText(message, message.Type, null);
            Assert.Equal(text, message.FullText);
            // A missing translation key comes back unchanged.
            Assert.Equal("no-such-key", Translation.GetText("no-such-key"));
            Assert.Equal("UNKNOWN MESSAGE TYPE 99999", Messages.Add(99999).Text);
            Messages.Disable();
            // After Disable, Add returns null.
            Assert.Null(Messages.Add(Constants.CONST_MESSAGE_TYPE_CUP_BYE_RECEIVED, User.ClubID, assoc, 0, 3));
        }
    }
}
