using System;
using System.Collections.Generic;

/// <summary>
/// A chosen country's football association: its current season and the domestic match bans
/// (player id to matches left).
/// </summary>
[Serializable]
public class Association
{
    public string CurrentSeason;
    public Dictionary<int, int> MatchBan = new Dictionary<int, int>();

    public static string GetCurrentSeasonID(int associationID)
    {
        return Game.instance.g_association[associationID].CurrentSeason;
    }

    /// <summary>
    /// The association's division-1 league, or null.
    /// </summary>
    public static LeagueData GetTopDivision(int associationID)
    {
        foreach (LeagueData leagueData in Game.instance.g_LeagueData.Values)
        {
            if (leagueData.AssociationID == associationID && leagueData.Division == 1)
            {
                return leagueData;
            }
        }
        return null;
    }

    /// <summary>
    /// The clubs of the association's leagues, top division first.
    /// </summary>
    public static List<int> GetClubList(int associationID)
    {
        List<LeagueData> leagues = new List<LeagueData>();
        foreach (LeagueData leagueData in Game.instance.g_LeagueData.Values)
        {
            if (leagueData.AssociationID == associationID)
            {
                leagues.Add(leagueData);
            }
        }
        leagues.Sort((a, b) => a.Division.CompareTo(b.Division));

        List<int> clubs = new List<int>();
        foreach (LeagueData leagueData in leagues)
        {
            foreach (short clubID in leagueData.ClubIDs)
            {
                clubs.Add(clubID);
            }
        }
        return clubs;
    }

    /// <summary>
    /// The IDs of the association's seasons from the first one up to the one in force on date,
    /// oldest first. A season is in force from the first day of its start month until the next
    /// season's start month, so the days before its first fixtures (and the weeks after its last
    /// ones) belong to it.
    /// </summary>
    public static List<string> GetAllSeasonIDsForDate(int associationID, DateTime date)
    {
        List<string> seasonIDs = new List<string>();
        LeagueData topDivision = GetTopDivision(associationID);
        if (topDivision == null)
        {
            return seasonIDs;
        }
        for (int year = Constants.CONST_GAME_START_YEAR; new DateTime(year, topDivision.SeasonOneStart, 1) <= date; year++)
        {
            seasonIDs.Add(GetSeasonID(topDivision, year));
        }
        return seasonIDs;
    }

    /// <summary>
    /// The season starts on the second Saturday of the top division's start month
    /// (Constants.CONST_DEFAULT_START_DATE, 14:00 on 11 August 2017, is the day before the first
    /// one); its first league round is three weeks later.
    /// </summary>
    public static DateTime GetSeasonStartDate(int associationID, string seasonID)
    {
        LeagueData topDivision = GetTopDivision(associationID);
        if (topDivision == null || string.IsNullOrEmpty(seasonID))
        {
            return DateTime.MinValue;
        }
        return Helpers.GetNthDayOfMonth(2, Constants.CONST_FIRST_DAY_OF_SEASON_DAY_OF_WEEK, topDivision.SeasonOneStart, Season.GetStartYear(seasonID));
    }

    /// <summary>
    /// The season that starts in Constants.CONST_GAME_START_YEAR: the first one of a career.
    /// </summary>
    public static SeasonDetails GetFirstSeasonDetails(int associationID)
    {
        SeasonDetails details = new SeasonDetails();
        LeagueData topDivision = GetTopDivision(associationID);
        if (topDivision != null)
        {
            details.SeasonID = GetSeasonID(topDivision, Constants.CONST_GAME_START_YEAR);
            details.StartDate = GetSeasonStartDate(associationID, details.SeasonID);
        }
        return details;
    }

    /// <summary>
    /// "2017/2018" for a season that ends in the year after it starts, "2017" for one that ends in
    /// its start year.
    /// </summary>
    private static string GetSeasonID(LeagueData topDivision, int startYear)
    {
        if (topDivision.SeasonOneEnd < topDivision.SeasonOneStart)
        {
            return startYear + "/" + (startYear + 1);
        }
        return startYear.ToString();
    }
}
