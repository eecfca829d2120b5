public class PlayerScreenStackOpts : ScreenStackOpts
{
}
