/// <summary>
/// Continental competition ids: keys of Game.g_continentalCompetitions, indices of
/// g_continental_seasonlog and of Constants.CONST_CONTINENTAL_CUP_PRIZE_MONEY.
/// </summary>
public static class ContinentalCompID
{
    public const int UEFA_ChampionsLeague = 0;
    public const int UEFA_EuropaLeague = 1;
}
