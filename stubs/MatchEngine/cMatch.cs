// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match being played. time is the sim time at which the current engineState began;
/// highlightState 0 skips ahead and 1 shows the pitch. teams, squads and matchStats are keyed
/// "home" and "away".
/// </summary>
public class cMatch
{
    public SeFixtureInfo.FixtureInfo fixtureInfo;
    public cMatchStats matchStats;
    public Dictionary<string, cTeam> teams = new Dictionary<string, cTeam>();
    public Dictionary<string, cSquad> squads = new Dictionary<string, cSquad>();

    public float time;
    public float timeTaken;
    public float prevStateTime;
    public int engineState;
    public int prevEngineState;
    public int nextEngineState;

    public int playerOnBall;
    public string teamInPlay;

    public int highlightMode;
    public int highlightState;
    public cMinorityReport minorityReport = new cMinorityReport();

    public bool halfTimeRun;
    public bool rollback;
    public bool forceSub;
    public string tacticsChangeSuggested = string.Empty;

    public cBall ball = new cBall();
    public cReferee referee = new cReferee();
    public cPhysio physio = new cPhysio();
    public cMedics medics = new cMedics();

    public GameObject commBar;
    public cCommentary commentary = new cCommentary();

    public float debugTime;
    public float aheadTime;
    public float debugStopTime;
    public bool debugReplay;
    public v3d debugFreekickPos;
    public List<string> debugPrint = new List<string>();
    public int[] debugPens = new int[2];
    public int[] debugOwnGoals = new int[2];
    public int[] debugPensOT = new int[2];
    public int[] debugThrows = new int[2];
    public int[] debugCatches = new int[2];
    public int[] debugSaves = new int[2];
    public int[] debugPost = new int[2];
    public int[] debugCepts = new int[2];

    public cMatch(SeFixtureInfo fixInfo)
    {
        fixtureInfo = fixInfo.fixtureInfo;
        matchStats = new cMatchStats(fixtureInfo);
        teams["home"] = new cTeam(this, "home", fixtureInfo.home, matchStats.teams["home"]);
        teams["away"] = new cTeam(this, "away", fixtureInfo.away, matchStats.teams["away"]);
        squads["home"] = teams["home"].squad;
        squads["away"] = teams["away"].squad;
        commBar = GameObject.Find("OverlayCanvasMatch/MatchOverlay/CommentryBox");
    }

    /// <summary>
    /// Plays the match on to simTime and returns the sim time reached.
    /// </summary>
    public float update(float simTime, bool live)
    {
        throw new NotImplementedException();
    }

    public float simTimeToMatchTime(float simTime)
    {
        throw new NotImplementedException();
    }

    public string isTacticsChangeSuggested()
    {
        return tacticsChangeSuggested;
    }

    public void clearSuggestedTacticsChange()
    {
        tacticsChangeSuggested = string.Empty;
    }

    public bool isSubState(int state)
    {
        return state >= 501 && state <= 505;
    }

    /// <summary>
    /// The side's pending tactics if any, else the applied ones; editable gives a copy to change
    /// and hand back through setTeamTactics.
    /// </summary>
    public cTactics getTeamTactics(string homeAway, bool editable)
    {
        cTeam team = teams[homeAway];
        cTactics t = team.pendingTactics != null ? team.pendingTactics : team.tactics;
        return editable ? t.copy() : t;
    }

    public void setTeamTactics(cTactics tactics, string homeAway)
    {
        cTactics t = tactics.copy();
        t.pending = true;
        teams[homeAway].pendingTactics = t;
    }

    public void clearPendingTactics(string homeAway)
    {
        teams[homeAway].pendingTactics = null;
    }

    public bool allPlayersOffPitch()
    {
        throw new NotImplementedException();
    }

    public void loadStateFromDebugHistory(float simTime)
    {
        throw new NotImplementedException();
    }

    public void chopDebugHistory(float simTime)
    {
        throw new NotImplementedException();
    }

    public void clampToPitch(v3d pos, int margin)
    {
        throw new NotImplementedException();
    }
}
