using System;

/// <summary>
/// A player found by a scout report.
/// </summary>
[Serializable]
public class ScoutSearchPlayer
{
    public int playerid;
}
