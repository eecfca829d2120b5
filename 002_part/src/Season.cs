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

    public static void ProcessEndOfSeason(int associationID)
    {
        throw new NotImplementedException();
    }

    public static bool SeasonLogExists(int associationID, string seasonID)
    {
        throw new NotImplementedException();
    }

    public static SeasonLog CreateOrGetSeasonLog(int associationID, string seasonID)
    {
        throw new NotImplementedException();
    }

    public static void ProcessSeasonLog(int associationID, SeasonLog seasonLog)
    {
        throw new NotImplementedException();
    }
}
