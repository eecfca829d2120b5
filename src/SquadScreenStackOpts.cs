/// <summary>
/// Screen-stack options that carry a club id.
/// </summary>
public class SquadScreenStackOpts : ScreenStackOpts
{
    public int clubID;
}
