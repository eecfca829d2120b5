/// <summary>
/// Names the league, cup and continental competition-type constants, taking their values from
/// Constants.
/// </summary>
public static class CompetitionType
{
    public const int League = Constants.CONST_COMPETITION_TYPE_LEAGUE;
    public const int Cup = Constants.CONST_COMPETITION_TYPE_CUP;
    public const int Continental = Constants.CONST_COMPETITION_TYPE_CONTINENTAL;
}
