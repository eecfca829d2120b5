/*
 * A serializable record of a player's id, club id, average points and league name.
 */
using System;

[Serializable]
public class BestPlayer
{
    public int playerID;
    public int clubID;
    public int averagePoints;
    public string leagueName;
}
