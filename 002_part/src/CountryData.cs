using System;

[Serializable]
public class CountryData
{
    public string Name = string.Empty;
    public string Code = string.Empty;
    public string Nationality = string.Empty;
    public int Continent;
    public bool Popular;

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

    public static string GetCupName(int competitionId, string nationality)
    {
        throw new NotImplementedException();
    }
}
