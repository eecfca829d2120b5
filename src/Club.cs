using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

[Serializable]
public class Club
{
    public const int WAGE_VALUE_DIVISOR = 100;
    public const int MESSAGE_TYPE_PLAYING_TIME_COMPLAINT = 2000;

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

    /// <summary>
    /// The club's continental seeding: its reputation, and 10 more for each continental title in
    /// g_continental_seasonlog.
    /// </summary>
    public static int GetCoefficient(int clubId)
    {
        int coefficient = GetReputation(clubId);
        foreach (ContinentalSeasonLogDictionary seasonLog in Game.instance.g_continental_seasonlog)
        {
            if (seasonLog != null)
            {
                foreach (string seasonID in seasonLog.Keys())
                {
                    if (seasonLog[seasonID] == clubId)
                    {
                        coefficient += 10;
                    }
                }
            }
        }
        return coefficient;
    }

    /// <summary>
    /// The crowd expected at the club's home matches: the managed club's own figure, else what its
    /// ground and standing draw.
    /// </summary>
    public static int GetAttendance(int clubId, DateTime date)
    {
        ManagedClub managedClub = Game.GetCurrentUserClub(Game.instance.g_currUser);
        if (managedClub != null && managedClub.ClubID == clubId && managedClub.Attendance > 0)
        {
            return managedClub.Attendance;
        }
        return Economy.CalcClubAttendance((short)clubId, date);
    }

    /// <summary>
    /// The weekly wage bill: each player in the squad earns a WAGE_VALUE_DIVISOR-th of his value a
    /// week.
    /// </summary>
    public static int GetWages(int clubId)
    {
        long wages = 0;
        foreach (int playerId in GetPlayers(clubId))
        {
            wages += Player.GetValue(playerId) / WAGE_VALUE_DIVISOR;
        }
        return (int)Math.Min(int.MaxValue, wages);
    }

    /// <summary>
    /// The club's played fixtures from the day of startDate to the day of endDate (whole days), in
    /// this season's calendar and in the
    /// days of last season's that this one does not hold.
    /// </summary>
    private static List<Fixture> GetPlayedFixtures(int clubId, DateTime startDate, DateTime endDate)
    {
        List<Fixture> fixtures = new List<Fixture>();
        Season season = Game.instance.g_season;
        Season oldSeason = Game.instance.g_oldSeason;
        DateTime firstDate = season.Schedule.schedule.Sets.Count > 0 ? season.Schedule.schedule.Sets[0].Date : DateTime.MaxValue;
        foreach (Season s in new Season[] { oldSeason, season })
        {
            if (s == null || s.Schedule == null)
            {
                continue;
            }
            foreach (FixtureSet set in s.Schedule.schedule.Sets)
            {
                if (set.Date < startDate.Date || set.Date.Date > endDate.Date || (s == oldSeason && set.Date >= firstDate))
                {
                    continue;
                }
                foreach (Fixture fixture in set.Fixtures)
                {
                    if (fixture.possession[0] != 0 && Fixture.IsFixtureForClub(fixture, clubId) && fixture.competitiontype != Constants.CONST_COMPETITION_TYPE_FRIENDLY)
                    {
                        fixtures.Add(fixture);
                    }
                }
            }
        }
        return fixtures;
    }

    /// <summary>
    /// Per player who played for the club from startDate to endDate: appearances, average
    /// performance and the performances in order.
    /// </summary>
    public static Dictionary<int, PlayerStats> GetCurrentSeasonStats(int clubId, DateTime startDate, DateTime endDate)
    {
        Dictionary<int, PlayerStats> stats = new Dictionary<int, PlayerStats>();
        foreach (Fixture fixture in GetPlayedFixtures(clubId, startDate, endDate))
        {
            bool home = fixture.clubid[0] == clubId;
            int[] players = home ? fixture.tm1_playerid : fixture.tm2_playerid;
            int[] performances = home ? fixture.tm1_performance : fixture.tm2_performance;
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] == 0 || performances[i] <= 0)
                {
                    continue;
                }
                PlayerStats playerStats;
                if (!stats.TryGetValue(players[i], out playerStats))
                {
                    playerStats = new PlayerStats();
                    stats.Add(players[i], playerStats);
                }
                playerStats.AvP = (playerStats.AvP * playerStats.App + performances[i]) / (playerStats.App + 1);
                playerStats.App++;
                playerStats.form.Add(performances[i]);
            }
        }
        return stats;
    }

    public static int GetNumberOfGames(int clubId, DateTime startDate, DateTime endDate)
    {
        return GetPlayedFixtures(clubId, startDate, endDate).Count;
    }

    /// <summary>
    /// The share of the club's games each of its players expects to play, by his place in the
    /// squad's rating order within his position group: a first choice (one goalkeeper, the best ten
    /// outfield players) nearly all, the next ones half, the rest a quarter; players under 21 ask
    /// for less. Kept in g_playersExpectedGames.
    /// </summary>
    public static void CalculateExpectedNumGames(int clubId)
    {
        Game game = Game.instance;
        game.g_playersExpectedGames = new Dictionary<int, double>();
        List<int> players = GetPlayers(clubId);
        players.Sort(CustomSort.SortByRatingDesc);
        int keepers = 0;
        int outfield = 0;
        foreach (int playerId in players)
        {
            int place = Player.GetPosition(playerId) == 1 ? keepers++ : outfield++;
            int firstChoice = Player.GetPosition(playerId) == 1 ? 1 : 10;
            double share = place < firstChoice ? 0.9 : place < firstChoice * 3 / 2 + 1 ? 0.5 : 0.25;
            if (Player.GetAge(playerId) < 21)
            {
                share /= 2;
            }
            game.g_playersExpectedGames[playerId] = share;
        }
    }

    /// <summary>
    /// The players' monthly look at their playing time this season: one who played his expected
    /// share gains morale; one who fell short loses it, and from two games short complains to the
    /// manager, more sharply at four, six and eight.
    /// </summary>
    public static void ProcessClubMorale(short clubId, List<int> players)
    {
        Game game = Game.instance;
        if (game.g_playersExpectedGames == null)
        {
            CalculateExpectedNumGames(clubId);
        }
        DateTime seasonStart = Association.GetSeasonStartDate(GetAssociationID(clubId), Association.GetCurrentSeasonID(GetAssociationID(clubId)));
        int games = GetNumberOfGames(clubId, seasonStart, game.CurrentDate);
        if (games == 0)
        {
            return;
        }
        Dictionary<int, PlayerStats> stats = GetCurrentSeasonStats(clubId, seasonStart, game.CurrentDate);
        foreach (int playerId in players)
        {
            double share;
            if (!game.g_playersExpectedGames.TryGetValue(playerId, out share) || Player.IsInjured(playerId, game.CurrentDate))
            {
                continue;
            }
            int played = stats.ContainsKey(playerId) ? stats[playerId].App : 0;
            int shortBy = (int)Math.Floor(share * games) - played;
            if (shortBy <= 0)
            {
                Player.ChangeMorale(playerId, 1, true);
                continue;
            }
            Player.ChangeMorale(playerId, -1, true);
            if (shortBy >= 2)
            {
                int level = Constants.CONST_MESSAGE_TYPE_PLAYERS_WANT_MORE_GAMES + Math.Min(3, shortBy / 2 - 1);
                Messages.Add(MESSAGE_TYPE_PLAYING_TIME_COMPLAINT, playerId, level);
            }
        }
    }
}
