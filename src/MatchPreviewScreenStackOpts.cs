/// <summary>
/// Screen-stack options for the match preview, adding nothing to ScreenStackOpts.
/// </summary>
public class MatchPreviewScreenStackOpts : ScreenStackOpts
{
}
