/*
 * Passes the day to the fixtures screen; left at default, the screen shows the current game date.
 */
using System;

public class MatchdayResultsFixturesScreenStackOpts : ScreenStackOpts
{
    public DateTime date;
}
