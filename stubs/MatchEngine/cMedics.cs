// Stand-in for the match engine (plain replacement so the match scene runs headless).

/// <summary>
/// The stretcher crew; medicState 0 means they are off the pitch.
/// </summary>
public class cMedics : cMover
{
    public int medicState;
}
