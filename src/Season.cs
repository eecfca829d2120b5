using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// The running season of every chosen association: league tables, domestic cups and the fixture
/// schedule. Season IDs carry their years as four-digit numbers (the last one is the end year).
/// </summary>
[Serializable]
public class Season
{
    public string SeasonID;
    public List<League> Leagues = new List<League>();
    public List<Cup> Cups = new List<Cup>();
    public Schedule Schedule = new Schedule();
    public List<int> CountriesBetweenSeasons = new List<int>();

    public Cup GetCup(int associationID, int competitionID)
    {
        for (int i = 0; i < Cups.Count; i++)
        {
            if (Cups[i].AssocID == associationID && Cups[i].CompetitionID == competitionID)
            {
                return Cups[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The fixture set that kicks off exactly at date, or null.
    /// </summary>
    public static FixtureSet FindFixturesForDate(FixtureSetList schedule, DateTime date)
    {
        for (int i = 0; i < schedule.Count(); i++)
        {
            if (schedule[i].Date == date)
            {
                return schedule[i];
            }
            if (schedule[i].Date > date)
            {
                break;
            }
        }
        return null;
    }

    public static string GetNextSeasonID(string seasonID)
    {
        return ShiftSeasonYears(seasonID, 1);
    }

    public static string GetPreviousSeasonID(string seasonID)
    {
        return ShiftSeasonYears(seasonID, -1);
    }

    public static int GetStartYear(string seasonID)
    {
        return int.Parse(Regex.Match(seasonID, "[0-9]{4}").Value);
    }

    /// <summary>
    /// The year the season ends in: its last four-digit number.
    /// </summary>
    public static int GetEndYear(string seasonID)
    {
        return int.Parse(seasonID.Substring(seasonID.Length - 4));
    }

    private static string ShiftSeasonYears(string seasonID, int years)
    {
        return Regex.Replace(seasonID, "[0-9]{4}", m => (int.Parse(m.Value) + years).ToString());
    }

    /// <summary>
    /// Starts an association's season on startDate: its league and cup fixtures of the season
    /// before leave the schedule, every league gets its fixtures (a league new to the season takes
    /// its clubs from the data), every domestic cup its first round. For the user's association the
    /// managed club's new season follows.
    /// </summary>
    public static void Init(string seasonID, Season season, int associationID, DateTime startDate)
    {
        Game.instance.g_association[associationID].CurrentSeason = seasonID;
        season.CountriesBetweenSeasons.Remove(associationID);
        season.Schedule.RemoveAssociationFixtures(associationID);

        List<int> leagueIDs = new List<int>();
        foreach (KeyValuePair<int, LeagueData> pair in Game.instance.g_LeagueData)
        {
            if (pair.Value.AssociationID == associationID)
            {
                leagueIDs.Add(pair.Key);
            }
        }
        leagueIDs.Sort((a, b) => Game.instance.g_LeagueData[a].Division.CompareTo(Game.instance.g_LeagueData[b].Division));
        foreach (int leagueID in leagueIDs)
        {
            League.Init(leagueID, startDate, Helpers.GetLeagueFromSeason(leagueID) == null, seasonID);
        }

        CupData[] cups;
        if (Game.instance.g_CupData.TryGetValue(CountryData.GetCode(associationID), out cups))
        {
            foreach (CupData cupData in cups)
            {
                if (cupData != null)
                {
                    Cup.Init(season, cupData);
                }
            }
        }

        if (associationID == Game.instance.ManagedCountry)
        {
            processNewSeasonManagedClub(seasonID, season, associationID, startDate);
        }
    }

    /// <summary>
    /// The season takes the user's association's season ID; the managed club's inbox gets the
    /// fixture list (derbies and friendlies) and the board's expectation for the season.
    /// </summary>
    public static void processNewSeasonManagedClub(string seasonID, Season season, int associationID, DateTime startDate)
    {
        season.SeasonID = seasonID;
        ManagedClub managedClub = Game.GetCurrentUserClub(Game.instance.g_currUser);
        if (managedClub == null || managedClub.ClubID == 0 || Club.GetAssociationID(managedClub.ClubID) != associationID)
        {
            return;
        }
        Messages.Add(Constants.CONST_MESSAGE_TYPE_FIXTURE_LIST_PUBLISHED, seasonID, managedClub.ClubID,
            GetFixtureListText(Game.instance.GetImportantFixtures(managedClub.ClubID)),
            GetFixtureListText(Game.instance.GetFriendlyFixtures(managedClub.ClubID)));
        Messages.Add(Constants.CONST_MESSAGE_TYPE_BOARD_EXPECTATIONS, Game.instance.CalculateBoardExpectations(startDate));
    }

    private static string GetFixtureListText(List<FirstFixtureDetails> fixtures)
    {
        List<string> lines = new List<string>();
        foreach (FirstFixtureDetails fixture in fixtures)
        {
            lines.Add(fixture.Date.ToString("d MMM yyyy", CultureInfo.InvariantCulture) + " " + Club.GetLink(fixture.Opponent) + " (" + Translation.GetText(fixture.Venue) + ")");
        }
        return string.Join(Environment.NewLine, lines.ToArray());
    }

    /// <summary>
    /// Ends the association's season once it has no league or cup fixture left to play and every
    /// cup has its winner (posting a fixture calls this; it does nothing before then, or once the
    /// association is between seasons): the season log keeps each league's final table and the
    /// main cup's winner, each champion goes on the league's honours and roll of honour, and the
    /// association waits between seasons for BringSeasonsUpToDate. The user hears the champions
    /// and his club's placing, and is paid its prize money: the cup prize divided by the division,
    /// a share less for each place below first.
    /// </summary>
    public static void ProcessEndOfSeason(int associationID)
    {
        Season season = Game.instance.g_season;
        if (season.CountriesBetweenSeasons.Contains(associationID) || !IsSeasonOver(season, associationID))
        {
            return;
        }

        string seasonID = Association.GetCurrentSeasonID(associationID);
        short endYear = (short)GetEndYear(seasonID);
        SeasonLog seasonLog = CreateOrGetSeasonLog(associationID, seasonID);
        seasonLog.Leagues = new List<PromotionLog>();
        foreach (League league in GetLeagues(season, associationID))
        {
            PromotionLog promotionLog = new PromotionLog();
            for (int position = 0; position < league.NumClubs; position++)
            {
                promotionLog.PromotedClubs[position] = league.ClubID[league.ClubIX[position]];
            }
            seasonLog.Leagues.Add(promotionLog);

            LeagueData leagueData = Game.instance.g_LeagueData[league.LeagueDataID];
            leagueData.Honours[endYear] = promotionLog.PromotedClubs[0];
            Trophy.AddToTrophyWinList(promotionLog.PromotedClubs[0], endYear, leagueData.Name, league.LeagueDataID);
        }
        Cup mainCup = season.GetCup(associationID, 0);
        seasonLog.CupWinners = mainCup != null && mainCup.InCup.Count == 1 ? mainCup.InCup[0] : -1;
        season.CountriesBetweenSeasons.Add(associationID);

        int userClubID = Game.GetCurrentUserClubID();
        if (userClubID == 0 || Club.GetAssociationID(userClubID) != associationID)
        {
            return;
        }
        League topDivision = GetLeagues(season, associationID)[0];
        Messages.Add(Constants.CONST_MESSAGE_TYPE_COMPS_WON_LEAGUE, seasonLog.Leagues[0].PromotedClubs[0], (int)topDivision.LeagueDataID);
        League userLeague = Helpers.GetLeagueFromSeason(Club.GetLeagueDataId(userClubID));
        int userPosition = Club.GetLeaguePosition(userClubID);
        if (userPosition == 1)
        {
            Game.instance.AddManagerPoints(Constants.CONST_MANAGER_REWARD_WON_TROPHY);
        }
        int prize = Cup.GetPrizeMoney() / userLeague.Division * (userLeague.NumClubs + 1 - userPosition) / userLeague.NumClubs;
        Messages.Add(Constants.CONST_MESSAGE_TYPE_SEASON_FINISHED, seasonID, userClubID, userPosition, Cup.AwardPrizeMoney(userClubID, prize),
            Association.GetSeasonStartDate(associationID, GetNextSeasonID(seasonID)));
    }

    /// <summary>
    /// True when the association has played its league and cup fixtures and each of its cups is
    /// down to its winner.
    /// </summary>
    private static bool IsSeasonOver(Season season, int associationID)
    {
        bool played = false;
        foreach (FixtureSet set in season.Schedule.schedule.Sets)
        {
            foreach (Fixture fixture in set.Fixtures)
            {
                if (fixture.countryid == associationID && (fixture.competitiontype == CompetitionType.League || fixture.competitiontype == CompetitionType.Cup))
                {
                    if (fixture.possession[0] == 0)
                    {
                        return false;
                    }
                    played = true;
                }
            }
        }
        return played && season.Cups.TrueForAll(c => c.AssocID != associationID || c.InCup.Count <= 1);
    }

    /// <summary>
    /// The association's leagues in the season, top division first.
    /// </summary>
    private static List<League> GetLeagues(Season season, int associationID)
    {
        List<League> leagues = season.Leagues.FindAll(l => l.AssocID == associationID);
        leagues.Sort((a, b) => a.Division.CompareTo(b.Division));
        return leagues;
    }

    public static bool SeasonLogExists(int associationID, string seasonID)
    {
        return FindSeasonLog(associationID, seasonID) != null;
    }

    private static SeasonLog FindSeasonLog(int associationID, string seasonID)
    {
        AssociationSeasonLogList seasonLogs;
        if (Game.instance.g_association_seasonlog.TryGetValue(associationID, out seasonLogs))
        {
            return seasonLogs.SeasonLogs.Find(l => l.SeasonID == seasonID);
        }
        return null;
    }

    /// <summary>
    /// The association's log of the season, a new empty one (the latest) when there is none.
    /// </summary>
    public static SeasonLog CreateOrGetSeasonLog(int associationID, string seasonID)
    {
        SeasonLog seasonLog = FindSeasonLog(associationID, seasonID);
        if (seasonLog == null)
        {
            AssociationSeasonLogList seasonLogs;
            if (!Game.instance.g_association_seasonlog.TryGetValue(associationID, out seasonLogs))
            {
                seasonLogs = new AssociationSeasonLogList();
                Game.instance.g_association_seasonlog.Add(associationID, seasonLogs);
            }
            seasonLog = new SeasonLog();
            seasonLog.SeasonID = seasonID;
            seasonLogs.SeasonLogs.Add(seasonLog);
        }
        return seasonLog;
    }

    /// <summary>
    /// Promotion and relegation from the finished season's log, before the next season is set up:
    /// between each division and the one below, the bottom clubs of the upper table and the top
    /// clubs of the lower one change leagues (a quarter of the division, at most
    /// CONST_MAX_TEAMS_RELEGATED_PER_LEAGUE). The user hears of his club going up or down.
    /// </summary>
    public static void ProcessSeasonLog(int associationID, SeasonLog seasonLog)
    {
        List<League> leagues = GetLeagues(Game.instance.g_season, associationID);
        int userClubID = Game.GetCurrentUserClubID();
        for (int d = 0; d + 1 < leagues.Count && d + 1 < seasonLog.Leagues.Count; d++)
        {
            League upper = leagues[d];
            League lower = leagues[d + 1];
            int numMoving = Math.Min(Constants.CONST_MAX_TEAMS_RELEGATED_PER_LEAGUE, Math.Min(upper.NumClubs, lower.NumClubs) / 4);
            for (int k = 0; k < numMoving; k++)
            {
                int relegated = seasonLog.Leagues[d].PromotedClubs[upper.NumClubs - 1 - k];
                int promoted = seasonLog.Leagues[d + 1].PromotedClubs[k];
                MoveClub(upper, relegated, promoted);
                MoveClub(lower, promoted, relegated);
                if (promoted == userClubID)
                {
                    Messages.Add(Constants.CONST_MESSAGE_TYPE_COMPS_PROMOTED, promoted);
                }
                else if (relegated == userClubID)
                {
                    Messages.Add(Constants.CONST_MESSAGE_TYPE_COMPS_RELEGATED, relegated);
                }
            }
        }
    }

    /// <summary>
    /// clubIn takes clubOut's place in the league, and in its league data's club list.
    /// </summary>
    private static void MoveClub(League league, int clubOut, int clubIn)
    {
        int ix = Array.IndexOf(league.ClubID, (short)clubOut, 0, league.NumClubs);
        if (ix != -1)
        {
            league.ClubID[ix] = (short)clubIn;
        }
        List<short> clubIDs = Game.instance.g_LeagueData[league.LeagueDataID].ClubIDs;
        ix = clubIDs.IndexOf((short)clubOut);
        if (ix != -1)
        {
            clubIDs[ix] = (short)clubIn;
        }
    }
}
