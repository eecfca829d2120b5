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

    public static List<string> GetAllSeasonIDsForDate(int associationID, DateTime date)
    {
        throw new NotImplementedException();
    }

    public static DateTime GetSeasonStartDate(int associationID, string seasonID)
    {
        throw new NotImplementedException();
    }

    public static SeasonDetails GetFirstSeasonDetails(int associationID)
    {
        throw new NotImplementedException();
    }
}
