using System;
using System.Collections.Generic;
using System.Globalization;

[Serializable]
public class LeagueData
{
    public int LeagueID;
    public string Name = string.Empty;
    public string PhotoFilename;
    public short AssociationID;
    public short Division;
    public short NumTeams;
    public short NumRounds;
    public short SeasonOneStart;
    public short SeasonOneEnd;
    public short SeasonOneBreak;
    public short SeasonOneBreakLength;
    public List<short> ClubIDs = new List<short>();
    public Dictionary<short, int> Honours = new Dictionary<short, int>();

    /// <summary>
    /// Row layout: 0 league id, 1 association id, 2 division, 3 number of clubs, 4 number of rounds
    /// (each club meets each other this many times), 5 month the season starts, 6 month it ends,
    /// 7 week of the year its break starts, 8 break length in weeks (0 for none). ClubIDs come from
    /// the clubs table, Name and PhotoFilename from the name pack.
    /// </summary>
    public LeagueData(string[] row)
    {
        LeagueID = int.Parse(row[0], CultureInfo.InvariantCulture);
        AssociationID = short.Parse(row[1], CultureInfo.InvariantCulture);
        Division = short.Parse(row[2], CultureInfo.InvariantCulture);
        NumTeams = short.Parse(row[3], CultureInfo.InvariantCulture);
        NumRounds = short.Parse(row[4], CultureInfo.InvariantCulture);
        SeasonOneStart = short.Parse(row[5], CultureInfo.InvariantCulture);
        SeasonOneEnd = short.Parse(row[6], CultureInfo.InvariantCulture);
        SeasonOneBreak = short.Parse(row[7], CultureInfo.InvariantCulture);
        SeasonOneBreakLength = short.Parse(row[8], CultureInfo.InvariantCulture);
    }

    public static string GetName(int leagueDataId)
    {
        return Game.instance.g_LeagueData.ContainsKey(leagueDataId) ? Game.instance.g_LeagueData[leagueDataId].Name : string.Empty;
    }
}
