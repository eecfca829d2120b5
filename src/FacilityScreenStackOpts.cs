/// <summary>
/// Screen stack options that also name which facility sub-screen to open.
/// </summary>
public class FacilityScreenStackOpts : ScreenStackOpts
{
    public int forceScreen;
}
