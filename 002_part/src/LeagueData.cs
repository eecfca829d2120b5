using System;
using System.Collections.Generic;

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

    public static string GetName(int leagueDataId)
    {
        return Game.instance.g_LeagueData.ContainsKey(leagueDataId) ? Game.instance.g_LeagueData[leagueDataId].Name : string.Empty;
    }
}
