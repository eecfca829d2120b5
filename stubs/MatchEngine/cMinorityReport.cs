// Stand-in for the match engine (plain replacement so the match scene runs headless).

/// <summary>
/// The next highlight window in sim seconds; SeController shows the pitch between startTime and
/// endTime.
/// </summary>
public class cMinorityReport
{
    public float startTime;
    public float endTime;
    public bool hasChanges;
}
