using System;

/// <summary>
/// A player found by a scout report, with his rating and potential as the scout judged them.
/// </summary>
[Serializable]
public class ScoutSearchPlayer
{
    public int playerid;
    public int rating;
    public int potential;
}
