/*
 * Holds one league table and builds a season's league fixtures. Init finds or inserts the League
 * for an association and division in the season list and shuffles which club takes each slot of
 * the fixture template. It then walks the template row by row, dating each round around cup dates,
 * a mid-season break and midweek rounds, and adds every fixture to the season schedule.
 * ChangeFixtureDay spreads Saturday games over other days for two country codes. The static
 * helpers read the season's leagues and the static league data to rank clubs or average their
 * reputation.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class League
{
    public short Round = 1;
    /// <summary>
    /// Per-slot arrays sized for at most 24 clubs; only the first NumClubs entries are used.
    /// </summary>
    public short[] ClubID = new short[24];
    /// <summary>
    /// Slot indices in table order: SortLeagueTables reorders them, and GetCurrentTopClub reads
    /// ClubID at ClubIX[0].
    /// </summary>
    public short[] ClubIX = new short[24];
    public short[] GamesPld = new short[24];
    public short[] GamesWon = new short[24];
    public short[] GamesDrawn = new short[24];
    public short[] GoalsFor = new short[24];
    public short[] GoalsAgainst = new short[24];
    public short NumClubs;
    public short AssocID;
    public short LeagueDataID;
    public short Division;
    /// <summary>
    /// The constructor sets each entry to an empty string, so Form never starts as null.
    /// </summary>
    public string[] Form = new string[24];

    public League()
    {
        for (int i = 0; i < 24; i++)
            Form[i] = string.Empty;
    }

    /// <summary>
    /// Bubble sort on ClubIX: NumClubs passes of adjacent comparisons, swapping whenever
    /// Helpers.SortLeagueTables returns true for j + 1 against j; only ClubIX moves, and the stats
    /// arrays stay in place.
    /// </summary>
    public static void SortLeagueTables(League league)
    {
        int iNumClubs = league.NumClubs;

        for (int i = 0; i < iNumClubs; ++i)
            for (int j = 0; j < iNumClubs - 1; ++j)
            {
                if (Helpers.SortLeagueTables(league, j + 1, j))
                {
                    short iSwap = league.ClubIX[j + 1];
                    league.ClubIX[j + 1] = league.ClubIX[j];
                    league.ClubIX[j] = iSwap;
                }
            }
    }

    public static void Init(int leagueIndex, DateTime startdate, bool useInitialClubIDs, string seasonID)
    {
        var dfi = System.Globalization.DateTimeFormatInfo.CurrentInfo;
        var cal = dfi.Calendar;

        Dictionary<int, LeagueData> leagueData = Game.instance.g_LeagueData;

        short numRounds = leagueData[leagueIndex].NumRounds;
        short numTeams = leagueData[leagueIndex].NumTeams;

        // The last four characters of seasonID are parsed as the honours key, so a shorter or
        // non-numeric ID throws; any honour already stored under that key is dropped.
        short sid = short.Parse(seasonID.Substring(seasonID.Length - 4));
        if (leagueData[leagueIndex].Honours.ContainsKey(sid))
            leagueData[leagueIndex].Honours.Remove(sid);

        League league = null;
        // ins ends one past the last league of the same association seen before a match, so a new
        // division sits beside its association's other leagues; for example, with [A1, A2, B1] and
        // a new A3, ins is 2.
        int ins = -1;
        var leagues = Game.instance.g_season.Leagues;
        for (int i = 0; i < leagues.Count; ++i)
        {
            if (leagues[i].AssocID == leagueData[leagueIndex].AssociationID)
            {
                if (leagues[i].Division == leagueData[leagueIndex].Division)
                {
                    league = leagues[i];
                    break;
                }

                ins = i + 1;
            }
        }

        if (league == null)
        {
            league = new League();

            if (ins != -1)
                leagues.Insert(ins, league);
            else
                leagues.Add(league);
        }

        league.Division = leagueData[leagueIndex].Division;
        league.AssocID = leagueData[leagueIndex].AssociationID;
        // The break is capped at eight weeks, and a length of zero turns it off.
        short break_length = Math.Min(leagueData[leagueIndex].SeasonOneBreakLength, (short)8);
        short brek_started = leagueData[leagueIndex].SeasonOneBreak;
        bool season_one_stop_start = false;
        bool brek_processed = false;
        if (break_length > 0)
            season_one_stop_start = true;

        //report leagues with an odd number of teams
        if (numTeams % 2 != 0)
        {
            // Only logged: the build still goes on.
            UnityEngine.Debug.LogError("LEAGUE_init() - ERROR - League :" + leagueIndex + " has " + numTeams + " teams!!", null);
        }

        // ClubIX starts as a shuffled copy of the list from Helpers.CreateRangedList, so template
        // slots fall to clubs at random each time Init runs.
        List<short> range = Helpers.CreateRangedList(numTeams);
        range.Shuffle();
        range.CopyTo(league.ClubIX);
        // Without this flag, the league keeps the ClubID entries it already holds.
        if (useInitialClubIDs)
        {
            for (int i = 0; i < numTeams; ++i)
            {
                league.ClubID[i] = leagueData[leagueIndex].ClubIDs[i];
            }
        }

        league.NumClubs = numTeams;
        // clubidIX turns a template team index into a club ID, with club i taking index ClubIX[i];
        // for example, ClubIX {2,0,1} with ClubID {7,8,9} gives clubidIX {8,9,7}.
        int[] clubidIX = new int[league.ClubID.Length];
        for (int i = 0; i < numTeams; ++i)
            clubidIX[league.ClubIX[i]] = league.ClubID[i];

        int[][][] file = Fixture.GetFixtureArray(numTeams, numRounds);
        // Rows 0 to 2 are unused; rows 3 to numRows - 1 give (numTeams - 1) * numRounds rounds,
        // each read from file[i - 3]. For example, 20 teams over 2 rounds gives numRows 41, which
        // is 38 rounds of 10 fixtures.
        int numRows = (numTeams - 1) * numRounds + 3;
        int numVis = numTeams / 2;

        // xmasDate is the running round date: the start date plus 15 hours and 21 days, reset to
        // 15:00 at the start of every round.
        DateTime xmasDate = startdate.AddHours(15);
        // leadclub1 and leadclub2 pick the clubs whose Saturday games move to Sunday and Monday;
        // both advance one slot per round.
        int leadclub1 = 0;
        int leadclub2 = 1;
        int satCount = 0, sunCount = 0, monCount = 0;
        bool midweekGame = false;
        int midweekRoundCount = 0;
        xmasDate = xmasDate.AddDays(21);
        bool isLastRow = false;
        int clubFixCount = 0;

        // clubFixCount is the number of clubs across every league of the same association, and it
        // sizes the main cup.
        foreach (KeyValuePair<int, LeagueData> pair in leagueData)
        {
            var l = pair.Value;

            if (l.AssociationID == leagueData[leagueIndex].AssociationID)
                clubFixCount += l.ClubIDs.Count;
        }

        // The number of cup rounds is the ceiling of log2 of that count; for example, 92 clubs
        // gives about 6.52, so 7 rounds.
        int numRoundsR1 = (int)Math.Ceiling(Math.Log(clubFixCount) / Math.Log(2));
        List<DateTime> cupDates = new List<DateTime>(){ Cup.GetMainCupFirstRoundDate(leagueData[leagueIndex].AssociationID, numRoundsR1).Date };
        for (int i = cupDates.Count; i < numRoundsR1; ++i)
        {
            cupDates.Add(Cup.GetMainCupNextRoundDate(cupDates[i - 1]).Date);
        }

        for (int i = 3; i < numRows; ++i)
        {
            if (i == numRows - 1)
            {
                isLastRow = true;
            }
            // A round that falls on a cup date moves a week at a time until it clears all of them.
            while (cupDates.Contains(xmasDate.Date))
                xmasDate = xmasDate.AddDays(7);

            xmasDate = new DateTime(xmasDate.Year, xmasDate.Month, xmasDate.Day, 15, 0, 0);
            satCount = 0; sunCount = 0; monCount = 0;
            for (int j = 0; j < numVis; ++j)
            {
                Fixture fixture = new Fixture();

                fixture.countryid = league.AssocID;
                // Zero possession marks the fixture as unplayed, which ClubHasUnplayedMatchOnDate
                // looks for.
                fixture.possession[0] = 0;
                fixture.possession[1] = 0;
                fixture.dateoffset = i + 1;
                fixture.competitiontype = (short)Competition.LEAGUE;
                fixture.competitionid = (short)leagueIndex;
                fixture.clubid[0] = clubidIX[file[i - 3][j][0]];
                fixture.clubid[1] = clubidIX[file[i - 3][j][1]];
                fixture.injury = new List<Injury>();
                fixture.red = new List<GameEvent>();
                fixture.yellow = new List<GameEvent>();
                fixture.sub = new List<Sub>();
                fixture.assist = new List<Assist>();
                fixture.goal = new List<Goal>();
                fixture.Time = xmasDate;

                // Every fixture of the last round moves one day past the round date.
                if (isLastRow)
                {
                    fixture.Time = xmasDate.AddDays(1);
                }
                else if (xmasDate.DayOfWeek == DayOfWeek.Saturday)
                {
                    // The day counters reset each round, so ChangeFixtureDay spreads only that
                    // round's Saturday games.
                    ChangeFixtureDayInfo changeFixtureDay = ChangeFixtureDay(Game.instance.g_CountryData[fixture.countryid].Code, satCount, sunCount, monCount);

                    if (changeFixtureDay.NeedDiffDay)
                    {
                        // Kick-off starts at 15:00, so adding KickOffHour - 15 lands on the
                        // returned hour; for example, offset 2 with hour 20 gives Monday 20:00.
                        fixture.Time = xmasDate.AddDays(changeFixtureDay.Offset).AddHours(changeFixtureDay.KickOffHour - 15);
                        switch (changeFixtureDay.Offset)
                        {
                            case 0:
                                satCount++;
                                break;
                            case 1:
                                sunCount++;
                                break;
                            case 2:
                                monCount++;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        if (xmasDate.DayOfWeek == DayOfWeek.Saturday)
                        {
                            // Games involving the leadclub1 club, or two rivals, go to Sunday
                            // 16:00, and games of the leadclub2 club go to Monday 20:00; the rest
                            // stay on Saturday at 15:00.
                            if (fixture.clubid[0] == league.ClubID[leadclub1] || fixture.clubid[1] == league.ClubID[leadclub1]
                                  || Club.AreRivals((short)fixture.clubid[0], (short)fixture.clubid[1]) && xmasDate.DayOfWeek == DayOfWeek.Saturday)
                            {
                                fixture.Time = xmasDate.AddDays(1).AddHours(1);
                            }
                            else if (fixture.clubid[0] == league.ClubID[leadclub2] || fixture.clubid[1] == league.ClubID[leadclub2])
                            {
                                fixture.Time = xmasDate.AddDays(2).AddHours(5);
                            }
                        }
                    }
                }
                else if (xmasDate.DayOfWeek == DayOfWeek.Wednesday)
                {
                    // Wednesday rounds kick off at 20:00.
                    fixture.Time = fixture.Time.AddHours(5);
                }

                // The first club is the home side and hosts the game.
                fixture.stadiumid = Club.GetStadiumDataID(fixture.clubid[0]);
                // Christmas Day games move: Saturday to Sunday, and Sunday or Monday back to
                // Saturday, each at the country's kick-off hour for the new day; a Wednesday game
                // moves to Thursday at the same time.
                if (fixture.Time.Month == 12 && fixture.Time.Day == 25)
                {
                    int hour = 0;
                    int schHour = 0;
                    if (fixture.Time.DayOfWeek == DayOfWeek.Saturday)
                    {
                        hour = fixture.Time.Hour;
                        schHour = Game.instance.g_season.Schedule.getCountryKickOffTime(fixture.countryid, DayOfWeek.Sunday);
                        fixture.Time = fixture.Time.AddDays(1).AddHours(schHour - hour); //move to sunday with correct hour
                    }
                    else if (fixture.Time.DayOfWeek == DayOfWeek.Sunday)
                    {
                        hour = fixture.Time.Hour;
                        schHour = Game.instance.g_season.Schedule.getCountryKickOffTime(fixture.countryid, DayOfWeek.Saturday);
                        fixture.Time = fixture.Time.AddDays(-1).AddHours(schHour - hour); //move to saturday with correct hour
                    }
                    else if (fixture.Time.DayOfWeek == DayOfWeek.Monday)
                    {
                        hour = fixture.Time.Hour;
                        schHour = Game.instance.g_season.Schedule.getCountryKickOffTime(fixture.countryid, DayOfWeek.Saturday);
                        fixture.Time = fixture.Time.AddDays(-2).AddHours(schHour - hour); //move to saturday with correct hour
                    }
                    else if (fixture.Time.DayOfWeek == DayOfWeek.Wednesday)
                    {
                        fixture.Time = fixture.Time.AddDays(1); //move to Thursday for christmas day
                    }
                }

                Game.instance.g_season.Schedule.AddFixture(fixture, fixture.Time, true);
            }

            // Rotates both lead clubs through every slot, wrapping at numTeams.
            if (++leadclub1 == numTeams)
                leadclub1 = 0;
            if (++leadclub2 == numTeams)
                leadclub2 = 0;

            int noWeeks = cal.GetWeekOfYear(xmasDate, dfi.CalendarWeekRule, dfi.FirstDayOfWeek);
            // The week number follows the current culture's calendar rules, so it can differ
            // between devices; on a match the round date skips break_length weeks, and only once.
            if (season_one_stop_start && !brek_processed && cal.GetWeekOfYear(xmasDate, dfi.CalendarWeekRule, dfi.FirstDayOfWeek) == brek_started)
            {
                xmasDate = xmasDate.AddDays(break_length * 7);
                brek_processed = true;
            }
            //end of season one extra week holiday
            if (league.Division > 0)
            {
                // After a Wednesday 20:00 round, three days later is Saturday, so the next round
                // returns to the weekend.
                if (midweekGame)
                {
                    midweekGame = false;
                    xmasDate = xmasDate.AddDays(3); // if the date was set midweek to play an xml fix then skip the next three days
                }
                else
                {
                    // Longer seasons allow midweek rounds earlier: at 47 or more they start after
                    // a third of the rows, and from 41 after half; otherwise they never start,
                    // since i stays below numRows. For example, 24 teams over 2 rounds gives 49,
                    // so midweek rounds start when i > 16.
                    int weekDenominator = 1;
                    if (numRows + break_length >= 47)
                    {
                        weekDenominator = 3;
                    }
                    else if (numRows + break_length >= 41)
                    {
                        weekDenominator = 2;
                    }
                    else
                    {
                        weekDenominator = 1;
                    }

                    if (i > (numRows / weekDenominator))
                    {
                        int curWeek = xmasDate.GetWeekOfMonth();
                        // fweek is the first Wednesday on or after the round date.
                        DateTime fweek = xmasDate;
                        while (fweek.DayOfWeek != DayOfWeek.Wednesday)
                            fweek = fweek.AddDays(1);

                        DateTime secondWed = Helpers.GetNthDayOfMonth(1, DayOfWeek.Wednesday, fweek.Month, fweek.Year);
                        DateTime fourthWed = Helpers.GetNthDayOfMonth(4, DayOfWeek.Wednesday, fweek.Month, fweek.Year);
                        // A midweek round is used when fweek is the Wednesday
                        // Helpers.GetNthDayOfMonth returns for n = 1, or the one for n = 4 in
                        // divisions other than 1 when weekDenominator is 3.
                        if (secondWed.Date == fweek.Date || (fourthWed.Date == fweek.Date && league.Division != 1 && weekDenominator == 3))
                        {
                            // The second-to-last round always steps a full week instead.
                            if (i == numRows - 2)
                            {
                                xmasDate = xmasDate.AddDays(7);
                            }
                            else
                            {
                                while (xmasDate.DayOfWeek != DayOfWeek.Wednesday)
                                    xmasDate = xmasDate.AddDays(1);

                                xmasDate = new DateTime(xmasDate.Year, xmasDate.Month, xmasDate.Day, 20, 0, 0);
                                midweekGame = true;
                                midweekRoundCount++;
                            }
                        }
                        else
                        {
                            xmasDate = xmasDate.AddDays(7);
                        }
                    }
                    else
                    {
                        xmasDate = xmasDate.AddDays(7);
                    }
                }
            }
            else
            {
                // Division 0 always steps one week.
                xmasDate = xmasDate.AddDays(7);
            }
        }

        league.LeagueDataID = (short)leagueIndex;
    }

    public struct ChangeFixtureDayInfo
    {
        public int Offset;
        public bool NeedDiffDay;
        public int KickOffHour;
    }

    /// <summary>
    /// Only ITA and ESP ask for a different day; any other code returns NeedDiffDay false with
    /// Offset and KickOffHour at 0.
    /// </summary>
    public static ChangeFixtureDayInfo ChangeFixtureDay(string countryCode, int numSatFix, int numSunFix, int numMonFix)
    {
        ChangeFixtureDayInfo info = new ChangeFixtureDayInfo();

        info.Offset = 0;
        info.NeedDiffDay = false;
        switch (countryCode)
        {
            case "ITA":
                {
                    // The first two Saturday games stay on Saturday at 17:00, and later ones go to
                    // Sunday at 15:00.
                    if (numSatFix < 2)
                    {
                        info.Offset = 0;
                        info.KickOffHour = 17;
                    }
                    else
                    {
                        info.Offset = 1;
                        info.KickOffHour = 15;
                    }
                    info.NeedDiffDay = true;
                    break;
                }
            case "ESP":
                {
                    // ESP fills Monday 20:00 twice, then four Saturday games alternating 16:00 and
                    // 20:00, then Sunday games alternating 12:00 and 20:00; for example, a round's
                    // fifth game has numSatFix 2 and gets Saturday 16:00.
                    if (numMonFix < 2)
                    {
                        info.Offset = 2;
                        info.KickOffHour = 20;
                    }
                    else if (numSatFix < 4)
                    {
                        info.Offset = 0;
                        info.KickOffHour = numSatFix % 2 == 0 ? 16 : 20;
                    }
                    else
                    {
                        info.Offset = 1;
                        info.KickOffHour = numSunFix % 2 == 0 ? 12 : 20;
                    }

                    info.NeedDiffDay = true;
                    break;
                }
        }

        return info;
    }

    public struct ClubValue
    {
        public int ClubID;
        public int Value;
    }

    /// <summary>
    /// Returns ClubID at ClubIX[0] for the league with this LeagueDataID, taking the last one if
    /// several match, or 0 if none do.
    /// </summary>
    public static int GetCurrentTopClub(int leagueID)
    {
        UnityEngine.Debug.Log("+++GetCurrentTopClub()");
        int clubID = 0;

        foreach (League league in Game.instance.g_season.Leagues)
        {
            if (league.LeagueDataID == leagueID)
            {
                clubID = league.ClubID[league.ClubIX[0]];
            }
        }

        return clubID;
    }

    public static List<int> GetClubsByValue(int leagueID)
    {
        List<ClubValue> clubValues = new List<ClubValue>();
        List<int> clubIDs = Association.GetClubList(Game.instance.g_LeagueData[leagueID].AssociationID);
        List<int> theWinners = new List<int>();
        foreach (int clubID in clubIDs)
        {
            // Picks the clubs currently in this league's division.
            if (Club.GetDivision((short)clubID, Game.instance.CurrentDate) == Game.instance.g_LeagueData[leagueID].Division)
            {
                theWinners.Add(clubID);
            }
        }

        // Each club's value is the sum of its players' values as of CurrentDate, with each value
        // truncated to int.
        for (int i = 0; i < theWinners.Count; i++) // Sum the new Value 
        {
            int value = 0;
            List<int> players = Club.GetPlayers(theWinners[i]);
            foreach (int playerID in players)
            {
                value = value + (int)Player.GetValue(playerID, false, Game.instance.CurrentDate); ;
            }
            clubValues.Add(new ClubValue { ClubID = theWinners[i], Value = value });
        }
        // The order comes from CustomSort.ClubSortByValue.
        clubValues.Sort(CustomSort.ClubSortByValue); //Sort
        List<int> byValue = new List<int>();
        foreach (var cV in clubValues)
        {
            byValue.Add(cV.ClubID);
        }

        return byValue;
    }

    public static int GetAverageClubReputation(int leagueId)
    {
        Dictionary<int, LeagueData> from = Game.instance.g_LeagueData;
        int total = 0;
        // An unknown leagueId gives 0; otherwise the average uses Math.Round's default
        // midpoint-to-even rule, so clubs at 70 and 71 give 70.5, which returns 70.
        if (from.ContainsKey(leagueId))
        {
            foreach (short clubId in from[leagueId].ClubIDs)
            {
                total += Club.GetReputation(clubId);
            }
            return (int)Math.Round((double)total / from[leagueId].ClubIDs.Count);
        }
        return 0;
    }
}
