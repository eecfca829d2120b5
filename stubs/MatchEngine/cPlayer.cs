// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System;

/// <summary>
/// A player in the match. playerNum is his index in the fixture's players array (1 is the
/// keeper who started).
/// </summary>
public class cPlayer
{
    public int playerNum;
    public cTeam team;
    public bool showNameOverride;
    public bool subStarted;
    public int debugMarkSort;
    public int debugMarkee;

    public v3d getPosition(float dt)
    {
        throw new NotImplementedException();
    }
}
