// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System.Collections.Generic;

/// <summary>
/// One side's match statistics. Arrays are indexed by fixture player number (index 0 unused):
/// scorerInfo, assistInfo and ycInfo hold the match times (seconds on the clock) of a player's
/// goals, assists and bookings, rcInfo the match time of his sending-off (0 while he is not). ycIDs, rcIDs and injIDs
/// list player numbers in the order of the events. poss is the time in possession in sim seconds.
/// </summary>
public class cTeamStats
{
    public int score;
    public int shootout;
    public int shot;
    public int shotot;
    public int corner;
    public int yc;
    public int rc;
    public float poss;

    public List<int> ycIDs = new List<int>();
    public List<int> rcIDs = new List<int>();
    public List<int> injIDs = new List<int>();

    public List<float>[] scorerInfo;
    public List<float>[] assistInfo;
    public List<float>[] ycInfo;
    public int[] rcInfo;

    public cPlayerStats[] playerStats;
    public List<cSub> sub = new List<cSub>();

    public cTeamStats(SeFixtureInfo.TeamInfo teamInfo)
    {
        int n = teamInfo.players.Length;
        scorerInfo = new List<float>[n];
        assistInfo = new List<float>[n];
        ycInfo = new List<float>[n];
        rcInfo = new int[n];
        playerStats = new cPlayerStats[n];
        for (int i = 0; i < n; i++)
        {
            scorerInfo[i] = new List<float>();
            assistInfo[i] = new List<float>();
            ycInfo[i] = new List<float>();
            playerStats[i] = new cPlayerStats();
            if (teamInfo.players[i] != null)
                playerStats[i].fitness = teamInfo.players[i].fitness;
        }
    }
}
