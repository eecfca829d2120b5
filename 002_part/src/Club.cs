using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

[Serializable]
public class Club
{
    public int ClubDataID;
    public string Name = string.Empty;
    public string LogoFilename;
    public int CountryDataID;
    public int StadiumDataID;
    public int Reputation;
    public string HomeColour1;
    public string HomeColour2;
    public string AwayColour1;
    public string AwayColour2;
    public List<int> Rivals = new List<int>();

    /// <summary>
    /// Row layout: 0 club id, 1 country id, 2 league id (read by Game.PopulateStaticData),
    /// 3 stadium id, 4 reputation (1-100), 5-8 home and away colours (hex RRGGBB), 9 rival club
    /// ids separated by ';'. The name pack gives Name and LogoFilename.
    /// </summary>
    public Club(string[] row)
    {
        ClubDataID = int.Parse(row[0], CultureInfo.InvariantCulture);
        CountryDataID = int.Parse(row[1], CultureInfo.InvariantCulture);
        StadiumDataID = int.Parse(row[3], CultureInfo.InvariantCulture);
        Reputation = int.Parse(row[4], CultureInfo.InvariantCulture);
        HomeColour1 = row[5];
        HomeColour2 = row[6];
        AwayColour1 = row[7];
        AwayColour2 = row[8];
        foreach (string rival in row[9].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            Rivals.Add(int.Parse(rival, CultureInfo.InvariantCulture));
        }
    }

    public static bool Exists(int clubId)
    {
        return Game.instance.g_ClubData.ContainsKey(clubId);
    }

    public static string GetName(int clubId, bool withId = false)
    {
        string name = Exists(clubId) ? Game.instance.g_ClubData[clubId].Name : string.Empty;
        return withId ? name + " (" + clubId + ")" : name;
    }

    public static string GetLink(int clubId)
    {
        return Helpers.GetLinkText(GetName(clubId), Helpers.LinkTextType.Club, clubId);
    }

    public static int GetClubDataID(int clubId)
    {
        return Game.instance.g_ClubData[clubId].ClubDataID;
    }

    public static int GetCountryDataID(int clubId)
    {
        return Exists(clubId) ? Game.instance.g_ClubData[clubId].CountryDataID : 0;
    }

    public static int GetStadiumDataID(int clubId)
    {
        return Exists(clubId) ? Game.instance.g_ClubData[clubId].StadiumDataID : 0;
    }

    public static int GetReputation(int clubId)
    {
        return Exists(clubId) ? Game.instance.g_ClubData[clubId].Reputation : 0;
    }

    public static bool AreRivals(short clubId1, short clubId2)
    {
        return Exists(clubId1) && Game.instance.g_ClubData[clubId1].Rivals.Contains(clubId2);
    }

    public static int GetManagerID(int clubId)
    {
        foreach (KeyValuePair<int, ManagerData> manager in Game.instance.g_ManagerData)
        {
            if (manager.Value.ClubID == clubId)
            {
                return manager.Key;
            }
        }
        return -1;
    }

    /// <summary>
    /// The club's league in the current season, or null when it plays in no simulated league.
    /// </summary>
    private static League GetCurrentLeague(int clubId)
    {
        if (Game.instance.g_season == null || Game.instance.g_season.Leagues == null)
        {
            return null;
        }
        foreach (League league in Game.instance.g_season.Leagues)
        {
            for (int i = 0; i < league.NumClubs; i++)
            {
                if (league.ClubID[i] == clubId)
                {
                    return league;
                }
            }
        }
        return null;
    }

    public static int GetLeagueDataId(int clubId)
    {
        League league = GetCurrentLeague(clubId);
        foreach (KeyValuePair<int, LeagueData> leagueData in Game.instance.g_LeagueData)
        {
            if (league != null)
            {
                if (leagueData.Value.AssociationID == league.AssocID && leagueData.Value.Division == league.Division)
                {
                    return leagueData.Key;
                }
            }
            else if (leagueData.Value.ClubIDs.Contains((short)clubId))
            {
                return leagueData.Key;
            }
        }
        return -1;
    }

    public static int GetAssociationID(int clubId)
    {
        League league = GetCurrentLeague(clubId);
        if (league != null)
        {
            return league.AssocID;
        }
        int leagueDataId = GetLeagueDataId(clubId);
        if (leagueDataId != -1)
        {
            return Game.instance.g_LeagueData[leagueDataId].AssociationID;
        }
        return GetCountryDataID(clubId);
    }

    public static int GetDivision(int clubId, DateTime date = default(DateTime))
    {
        League league = GetCurrentLeague(clubId);
        if (league != null)
        {
            return league.Division;
        }
        int leagueDataId = GetLeagueDataId(clubId);
        return leagueDataId != -1 ? Game.instance.g_LeagueData[leagueDataId].Division : 0;
    }

    public static int GetLeaguePosition(int clubId)
    {
        League league = GetCurrentLeague(clubId);
        if (league != null)
        {
            for (int position = 0; position < league.NumClubs; position++)
            {
                if (league.ClubID[league.ClubIX[position]] == clubId)
                {
                    return position + 1;
                }
            }
        }
        return 0;
    }

    public static int GetClubsLeagueReputation(int clubId)
    {
        return League.GetAverageClubReputation(GetLeagueDataId(clubId));
    }

    public static List<int> GetPlayers(int clubId, DateTime date = default(DateTime))
    {
        return ClubPlayer.GetPlayers(clubId);
    }

    public static int GetAverageRating(int clubId)
    {
        List<int> players = GetPlayers(clubId);
        if (players.Count == 0)
        {
            return 0;
        }
        return (int)players.Average(p => Player.GetRatingQuick(p, Game.instance.CurrentDate));
    }

    public static int GetTopFifteenTeamRating(int clubId)
    {
        List<int> ratings = GetPlayers(clubId).Select(p => Player.GetRatingQuick(p, Game.instance.CurrentDate)).OrderByDescending(r => r).Take(15).ToList();
        if (ratings.Count == 0)
        {
            return 0;
        }
        return (int)ratings.Average();
    }

    public static int GetCoefficient(int clubId)
    {
        throw new NotImplementedException();
    }

    public static int GetAttendance(int clubId, DateTime date)
    {
        throw new NotImplementedException();
    }

    public static int GetWages(int clubId)
    {
        throw new NotImplementedException();
    }

    public static Dictionary<int, PlayerStats> GetCurrentSeasonStats(int clubId, DateTime startDate, DateTime endDate)
    {
        throw new NotImplementedException();
    }

    public static int GetNumberOfGames(int clubId, DateTime startDate, DateTime endDate)
    {
        throw new NotImplementedException();
    }

    public static void CalculateExpectedNumGames(int clubId)
    {
        throw new NotImplementedException();
    }

    public static void ProcessClubMorale(short clubId, List<int> players)
    {
        throw new NotImplementedException();
    }
}
