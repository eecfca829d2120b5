// Stand-in for the match engine (plain replacement so the match scene runs headless).

/// <summary>
/// The match engine for the fixture in Game.instance.g_fixInfo. It reports state changes to the
/// controller through SeController.liveUpdate.
/// </summary>
public class cSoccerEngine
{
    public cMatch match;
    public cMatchStats matchStats;
    public cMatchSetup matchSetup;

    private int seed;
    private SeController controller;

    public cSoccerEngine(int seed, SeController controller)
    {
        this.seed = seed;
        this.controller = controller;
        matchSetup = new cMatchSetup();
        match = new cMatch(Game.instance.g_fixInfo);
        matchStats = match.matchStats;
    }
}
