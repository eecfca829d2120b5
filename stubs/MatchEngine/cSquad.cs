// Stand-in for the match engine (plain replacement so the match scene runs headless).

/// <summary>
/// A side's squad state during the match, read from its statistics.
/// </summary>
public class cSquad
{
    private cTeamStats stats;

    public cSquad(cTeamStats stats)
    {
        this.stats = stats;
    }

    public bool isSentOff(int playerNum)
    {
        return stats.rcInfo[playerNum] != 0;
    }

    public bool usedAllSubs()
    {
        return stats.sub.Count >= Constants.CONST_MAX_NUM_SUBS;
    }
}
