/// <summary>
/// Gives the shared league and continental competition-type constants shorter alias names.
/// </summary>
public static class CompType
{
    public const int CT_LEAGUE = Constants.CONST_COMPETITION_TYPE_LEAGUE;
    public const int CT_CONTINENTAL = Constants.CONST_COMPETITION_TYPE_CONTINENTAL;
}
