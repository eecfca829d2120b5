using System;

/// <summary>
/// A single player entry of a best-team selection, with position, average and club.
/// </summary>
[Serializable]
public class PlayerForBestTeam
{
    public int playerID;
    public int playerPosition;
    public string posString;
    public float playerAvg;
    public int clubID;
}
