// Stand-in for the match engine (plain replacement so the match scene runs headless).

/// <summary>
/// The referee; refState 0 means he is not shown.
/// </summary>
public class cReferee : cMover
{
    public int refState;
}
