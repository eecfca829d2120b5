using System;

/// <summary>
/// One row of the live league table in the match scene: the standing before kick-off and as it is
/// now.
/// </summary>
[Serializable]
public class LiveTableOutput
{
    public int leagueID;
    public int clubID;
    public string clubName;
    public int StartPosition;
    public int startingPoints;
    public int StartingGD;
    public int currentPosition;
    public int currentPoints;
    public int currentGoalDifference;
    public int played;
    public bool redraw;
}
