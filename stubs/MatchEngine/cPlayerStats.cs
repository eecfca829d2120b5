// Stand-in for the match engine (plain replacement so the match scene runs headless).

/// <summary>
/// One player's match figures: fitness in percent and the match rating, -1 while unrated.
/// </summary>
public class cPlayerStats
{
    public float fitness;
    public int perf = -1;
}
