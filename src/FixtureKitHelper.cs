using UnityEngine;

/// <summary>
/// Picks the shirt (1) and shorts (2) colours of both sides from hex colours: the away side wears
/// its away kit when its home shirt is the home side's shirt colour.
/// </summary>
public class FixtureKitHelper
{
    public Color homeColour1;
    public Color homeColour2;
    public Color awayColour1;
    public Color awayColour2;

    public void SetFixtureKits(string homeHome1, string homeHome2, string awayHome1, string awayHome2, string awayAway1, string awayAway2)
    {
        homeColour1 = Helpers.HexToColour(homeHome1);
        homeColour2 = Helpers.HexToColour(homeHome2);

        Color awayClubHome1 = Helpers.HexToColour(awayHome1);
        if (awayClubHome1 == homeColour1)
        {
            awayColour1 = Helpers.HexToColour(awayAway1);
            awayColour2 = Helpers.HexToColour(awayAway2);
        }
        else
        {
            awayColour1 = awayClubHome1;
            awayColour2 = Helpers.HexToColour(awayHome2);
        }
    }
}
