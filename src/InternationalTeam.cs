using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// A national team of the international tournament: its squad is the players of its country's
/// nationality.
/// </summary>
[Serializable]
public class InternationalTeam
{
    public int InternationalTeamID;
    public int CountryDataID;

    /// <summary>
    /// Row layout: 0 team id, 1 country id.
    /// </summary>
    public InternationalTeam(string[] row)
    {
        InternationalTeamID = int.Parse(row[0], CultureInfo.InvariantCulture);
        CountryDataID = int.Parse(row[1], CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The team of the country, -1 when the country has none.
    /// </summary>
    public static int GetTeamID(int countryDataId)
    {
        foreach (InternationalTeam team in Game.instance.g_InternationalTeamData.Values)
        {
            if (team.CountryDataID == countryDataId)
            {
                return team.InternationalTeamID;
            }
        }
        return -1;
    }

    public static string GetName(int teamId)
    {
        InternationalTeam team;
        return Game.instance.g_InternationalTeamData.TryGetValue(teamId, out team) ? CountryData.GetName(team.CountryDataID) : string.Empty;
    }
}
