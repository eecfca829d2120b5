// Stand-in for the match engine (plain replacement so the match scene runs headless).

/// <summary>
/// The physio who comes on for an injury; physioState 0 means he is off the pitch.
/// </summary>
public class cPhysio : cMover
{
    public int physioState;
}
