public class InboxScreenStackOpts : ScreenStackOpts
{
}
