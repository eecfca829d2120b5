/// <summary>
/// Screen-stack options carrying one fixture, which Matchday fills when opening the match report.
/// </summary>
public class MatchReportScreenStackOpts : ScreenStackOpts
{
    public Fixture fixture;
}
