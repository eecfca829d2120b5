/// <summary>
/// A screen-stack options type that adds nothing to ScreenStackOpts.
/// </summary>
public class PlayerScreenStackOpts : ScreenStackOpts
{
}
