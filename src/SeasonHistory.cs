/*
 * Serializable season history with a count of games played.
 */
using System;

[Serializable]
public class SeasonHistory
{
    public int gamesPlayed;
}
