/// <summary>
/// Gives the league competition-type constant another name.
/// </summary>
public static class Competition
{
    public const int LEAGUE = Constants.CONST_COMPETITION_TYPE_LEAGUE;
}
