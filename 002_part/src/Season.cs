using System;
using System.Collections.Generic;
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

    public static void Init(string seasonID, Season season, int associationID, DateTime startDate)
    {
        throw new NotImplementedException();
    }

    public static void processNewSeasonManagedClub(string seasonID, Season season, int associationID, DateTime startDate)
    {
        throw new NotImplementedException();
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
