/*
 * Holds one player's static data, built from a text row of the data file, with a second row
 * supplying attribute-rank data. Column and ParseInt make missing, null or non-numeric cells fall
 * back to an empty string or 0. The static getters read the shared Game.instance.g_PlayerData
 * table by player id, so that table must be filled first; PlayerExists checks for an id before
 * indexing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

[Serializable]
public class PlayerData
{
    public int PlayerDataID;
    public string Forename = string.Empty;
    public string Surname = string.Empty;
    public bool SpecialChars;
    public int Position;
    public int PreferredPosition;
    public int CountryDataID;
    public int Rating;
    public DateTime DateOfBirth;
    public int Foot;
    public int Height;
    public int Weight;
    public short Potential;
    public string Description = string.Empty;
    public int AttributesRankVotes;
    public string AttributesRank = string.Empty;
    public int GeneratedPotential;
    /// <summary>
    /// GetRetired reads the value 1 here as retired.
    /// </summary>
    public int Status;
    public bool InDecline;
    public bool IsRespawned;
    public DateTime RespawnDate;
    /// <summary>
    /// The loan flag that GetOnLoan reads is kept in this object.
    /// </summary>
    public PlayerStatusInfo StatusInfo = new PlayerStatusInfo();

    /// <summary>
    /// Row layout: 0 forename, 1 surname, 2 special characters flag (0/1), 3 position mask,
    /// 4 preferred position mask, 5 country id, 6 rating, 7 birth date (epoch seconds), 8 foot,
    /// 9 unused, 10 height, 11 weight, 12 potential, 13 unused, 14 description, 15 unused,
    /// 16 player id. Empty entries leave the field at its default. The data file's players table
    /// adds 17 club id, which Game.PopulateStaticData reads.
    /// </summary>
    public PlayerData(string[] row)
    {
        Forename = Column(row, 0);
        Surname = Column(row, 1);
        SpecialChars = ParseInt(row, 2) != 0;
        Position = ParseInt(row, 3);
        PreferredPosition = ParseInt(row, 4);
        CountryDataID = ParseInt(row, 5);
        Rating = ParseInt(row, 6);
        // An empty cell leaves DateOfBirth at its default. A filled cell is read as whole seconds
        // after the Unix epoch in UTC, so "86400" gives 2 January 1970. A non-numeric cell makes
        // long.Parse throw instead of falling back.
        if (Column(row, 7) != string.Empty)
        {
            DateOfBirth = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(long.Parse(Column(row, 7), CultureInfo.InvariantCulture));
        }
        Foot = ParseInt(row, 8);
        Height = ParseInt(row, 10);
        Weight = ParseInt(row, 11);
        // Potential is parsed as an int and then cast down to short.
        Potential = (short)ParseInt(row, 12);
        Description = Column(row, 14);
        PlayerDataID = ParseInt(row, 16);
    }

    /// <summary>
    /// Row layout: 0 player id, 1 number of votes, 2 attribute rank string.
    /// </summary>
    public void SetAttributeData(string[] row)
    {
        // Column 0, the player id, is not read; the caller must choose the right PlayerData
        // object.
        AttributesRankVotes = ParseInt(row, 1);
        AttributesRank = Column(row, 2);
    }

    private static string Column(string[] row, int index)
    {
        // A null row, an index past the end or a null cell all give an empty string, which lets
        // short rows load with their missing columns at default values.
        if (row == null || index >= row.Length || row[index] == null)
        {
            return string.Empty;
        }
        return row[index].Trim();
    }

    private static int ParseInt(string[] row, int index)
    {
        int value;
        // When parsing fails, TryParse sets value to 0, so empty or non-numeric cells become 0.
        int.TryParse(Column(row, index), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        return value;
    }

    public static bool PlayerExists(int playerId)
    {
        return Game.instance.g_PlayerData.ContainsKey(playerId);
    }

    public static int GetPosition(int playerId)
    {
        // Each getter indexes g_PlayerData directly, so an unknown id is not caught here.
        return Game.instance.g_PlayerData[playerId].Position;
    }

    public static int GetPreferredPosition(int playerId)
    {
        return Game.instance.g_PlayerData[playerId].PreferredPosition;
    }

    public static int GetCountryDataID(int playerId)
    {
        return Game.instance.g_PlayerData[playerId].CountryDataID;
    }

    public static short GetPotential(int playerId)
    {
        return Game.instance.g_PlayerData[playerId].Potential;
    }

    public static int GetFoot(int playerId)
    {
        return Game.instance.g_PlayerData[playerId].Foot;
    }

    public static int GetHeight(int playerId)
    {
        return Game.instance.g_PlayerData[playerId].Height;
    }

    public static int GetWeight(int playerId)
    {
        return Game.instance.g_PlayerData[playerId].Weight;
    }

    public static string GetDescription(int playerId)
    {
        return Game.instance.g_PlayerData[playerId].Description;
    }

    public static string GetAttributesRank(int playerId)
    {
        return Game.instance.g_PlayerData[playerId].AttributesRank;
    }

    public static int GetAttributesRankVotes(int playerId)
    {
        return Game.instance.g_PlayerData[playerId].AttributesRankVotes;
    }

    public static bool GetOnLoan(int playerId)
    {
        return Game.instance.g_PlayerData[playerId].StatusInfo.onLoan;
    }

    public static bool GetRetired(int playerId)
    {
        return Game.instance.g_PlayerData[playerId].Status == 1;
    }
}
