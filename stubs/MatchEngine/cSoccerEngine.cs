// Stand-in for the match engine (plain replacement so the match scene runs headless).

/// <summary>
/// The match engine for the fixture in Game.instance.g_fixInfo. It reports state changes to the
/// controller through SeController.liveUpdate. Its random numbers come from the game's RNG,
/// seeded from the controller's seed and the game's current seed, so a match replays the same.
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
        RNG rng = new RNG();
        rng.SetSeed(unchecked(seed * 7919 + Game.instance.Random.GetSeed()));
        matchSetup = new cMatchSetup();
        match = new cMatch(Game.instance.g_fixInfo, rng, controller);
        matchStats = match.matchStats;
    }
}
