/// <summary>
/// Screen-stack options that carry a club id.
/// </summary>
public class StadiumScreenStackOpts : ScreenStackOpts
{
    public int clubID;
}
