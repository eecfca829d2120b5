/*
 * Holds one country's data-file row plus the names a name pack supplies, and gives static lookups
 * by country id over Game.instance.g_CountryData. Each lookup returns an empty string or 0 for an
 * unknown id instead of throwing. GetCupName goes from a nationality to the country, then from
 * that country's code to its cup array in g_CupData.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

[Serializable]
public class CountryData
{
    public string Name = string.Empty;
    public string Code = string.Empty;
    public string Nationality = string.Empty;
    public int Continent;
    public bool Popular;

    /// <summary>
    /// Row layout: 0 country id, 1 code, 2 continent, 3 popular (0/1). The name pack gives Name and
    /// Nationality.
    /// </summary>
    public CountryData(string[] row)
    {
        Code = row[1];
        // The continent is parsed with the invariant culture; a non-numeric cell throws a
        // FormatException.
        Continent = int.Parse(row[2], CultureInfo.InvariantCulture);
        // Only the exact text "1" marks a country as popular; anything else, including "true",
        // does not.
        Popular = row[3] == "1";
    }

    public static string GetName(int countryId)
    {
        return Game.instance.g_CountryData.ContainsKey(countryId) ? Game.instance.g_CountryData[countryId].Name : string.Empty;
    }

    public static string GetCode(int countryId)
    {
        return Game.instance.g_CountryData.ContainsKey(countryId) ? Game.instance.g_CountryData[countryId].Code : string.Empty;
    }

    public static string GetNationality(int countryId)
    {
        return Game.instance.g_CountryData.ContainsKey(countryId) ? Game.instance.g_CountryData[countryId].Nationality : string.Empty;
    }

    public static int GetContinent(int countryId)
    {
        return Game.instance.g_CountryData.ContainsKey(countryId) ? Game.instance.g_CountryData[countryId].Continent : 0;
    }

    /// <summary>
    /// The name of the domestic cup in slot competitionId of the country with this nationality.
    /// </summary>
    public static string GetCupName(int competitionId, string nationality)
    {
        // The first country whose nationality matches and that has a cup in that slot supplies the
        // name. A slot that is out of range or null moves the search on to further countries.
        foreach (CountryData country in Game.instance.g_CountryData.Values)
        {
            CupData[] cups;
            if (country.Nationality == nationality && Game.instance.g_CupData.TryGetValue(country.Code, out cups)
                && competitionId >= 0 && competitionId < cups.Length && cups[competitionId] != null)
            {
                return cups[competitionId].Name;
            }
        }
        return string.Empty;
    }
}
