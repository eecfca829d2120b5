using System;

/// <summary>
/// A goal of a fixture: the scorer and the match minute.
/// </summary>
[Serializable]
public class Goal
{
    public int playerid;
    public int time;
}
