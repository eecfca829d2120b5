public class MatchPreviewScreenStackOpts : ScreenStackOpts
{
}
