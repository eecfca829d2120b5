/// <summary>
/// Stack options for the inbox screen, adding nothing to ScreenStackOpts.
/// </summary>
public class InboxScreenStackOpts : ScreenStackOpts
{
}
