public class MatchdayResultsFixturesScreenStackOpts : ScreenStackOpts
{
}
