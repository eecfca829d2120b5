// Stand-in for the match engine (plain replacement so the match scene runs headless).

/// <summary>
/// A player in the match. playerNum is his index in the fixture's players array (1 is the
/// keeper who started). rating is his rating before fitness, fit his fitness in percent and
/// form his match rating (1 to 10) while he has played.
/// </summary>
public class cPlayer : cMover
{
    public int playerNum;
    public cTeam team;
    public bool showNameOverride;
    public bool subStarted;
    public int debugMarkSort;
    public int debugMarkee;

    internal float rating;
    internal int positionMask;
    internal float fit;
    internal float form = -1f;
}
