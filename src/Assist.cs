using System;

/// <summary>
/// The pass that set up a goal: the player and the match minute of the goal.
/// </summary>
[Serializable]
public class Assist
{
    public int playerid;
    public int time;
}
