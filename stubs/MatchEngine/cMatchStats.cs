// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System.Collections.Generic;

/// <summary>
/// The statistics of a match, one cTeamStats per side under "home" and "away".
/// </summary>
public class cMatchStats
{
    public Dictionary<string, cTeamStats> teams = new Dictionary<string, cTeamStats>();

    public cMatchStats(SeFixtureInfo.FixtureInfo fixtureInfo)
    {
        teams["home"] = new cTeamStats(fixtureInfo.home);
        teams["away"] = new cTeamStats(fixtureInfo.away);
    }
}
