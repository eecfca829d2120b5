// Stand-in for the match engine (plain replacement so the match scene runs headless).

/// <summary>
/// A substitution: the player numbers going off and coming on, and the match time in seconds.
/// </summary>
public class cSub
{
    public int playerOff;
    public int playerOn;
    public float time;
}
