/*
 * Holds one fixture's date, opponent number and venue as plain public fields.
 */
using System;

public class FirstFixtureDetails
{
    public DateTime Date;
    public int Opponent;
    public string Venue;
}
