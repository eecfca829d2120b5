using System;

/// <summary>
/// A booking of a player in a fixture, at match minute time.
/// </summary>
[Serializable]
public class GameEvent
{
    public int playerid;
    public int time;
}
