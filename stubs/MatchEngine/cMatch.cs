// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match being played. time is the sim time at which the current engineState began;
/// highlightState 0 skips ahead and 1 shows the pitch. teams, squads and matchStats are keyed
/// "home" and "away".
/// The stand-in plays the match as a queue of planned engine states (cPhase). When the last
/// planned state has started, the next attack is planned from the situation it leaves: passes up
/// the pitch that may be cut out, fouled or go out, then a shot or a lost ball, each outcome drawn
/// with the RNG from the two sides' line strengths, players and tactics. A state's stats,
/// commentary and moves are applied when it starts, and SeController.liveUpdate is told then.
/// Sim time runs 30 s of walk-on before the kick-off and pauses the clock over half time.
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

    private const float WALK_ON = 30f;
    private const float HALF = 2700f;
    private const float TUNNEL_Y = -44f;
    private const float TOUCHLINE_Y = -40.5f;

    // what the last state leaves for the next plan
    private const int OPEN = 0;
    private const int KICKOFF = 1;
    private const int THROW = 2;
    private const int GOALKICK = 3;
    private const int CORNER = 4;
    private const int FREEKICK = 5;
    private const int PENALTY = 6;
    private const int KEEPER = 7;
    private const int FULLTIME = 8;

    // how the players stand during a state
    private const int PLAY = 0;
    private const int LINEUP = 1;
    private const int STILL = 2;
    private const int TUNNEL = 3;
    private const int CELEBRATE = 4;
    private const int SPOTKICK = 5;
    private const int SHOOTOUT = 6;

    private readonly RNG rng;
    private readonly SeController controller;
    private cPhase current;
    private readonly List<cPhase> planned = new List<cPhase>();
    private int period = 1;
    private float firstHalfEnd = -1f;
    private float secondHalfStart = -1f;
    private float fullTimeAt = -1f;
    private readonly float addedTime1;
    private readonly float addedTime2;
    private readonly string firstKickOff;
    private bool wantStop;
    private float shownUntil;
    private float curDt;
    private readonly Dictionary<string, int[]> aiSubMinutes = new Dictionary<string, int[]>();
    private readonly Dictionary<string, int> aiSubsPlanned = new Dictionary<string, int>();
    // kept in the debug highlight mode only: a whole match's states take some 30 MB
    private readonly List<DebugState> debugHistory = new List<DebugState>();

    public cMatch(SeFixtureInfo fixInfo, RNG rng, SeController controller)
    {
        this.rng = rng;
        this.controller = controller;
        fixtureInfo = fixInfo.fixtureInfo;
        matchStats = new cMatchStats(fixtureInfo);
        teams["home"] = new cTeam(this, "home", fixtureInfo.home, matchStats.teams["home"]);
        teams["away"] = new cTeam(this, "away", fixtureInfo.away, matchStats.teams["away"]);
        squads["home"] = teams["home"].squad;
        squads["away"] = teams["away"].squad;
        commBar = GameObject.Find("OverlayCanvasMatch/MatchOverlay/CommentryBox");

        addedTime1 = 30 + rng.GetRand(150);
        addedTime2 = 60 + rng.GetRand(240);
        firstKickOff = rng.GetRand(1) == 0 ? "home" : "away";
        foreach (string side in new[] { "home", "away" })
        {
            aiSubMinutes[side] = new[] { 55 + rng.GetRand(10), 65 + rng.GetRand(10), 75 + rng.GetRand(10) };
            aiSubsPlanned[side] = 0;
            foreach (cPlayer p in teams[side].playerCache.Values)
            {
                p.place(new v3d(rnd(-3f, 3f), TUNNEL_Y, 0f));
                if (teams[side].players.ContainsKey(p.playerNum))
                    p.form = 6f;
            }
        }
        referee.place(new v3d(0f, TUNNEL_Y, 0f));
        referee.refState = 1;
        physio.place(new v3d(-6f, TOUCHLINE_Y - 1.5f, 0f));
        medics.place(new v3d(6f, TOUCHLINE_Y - 1.5f, 0f));
        ball.place(new v3d(0f, 0f, 0f));

        cPhase walkOn = new cPhase { state = 52, duration = WALK_ON, layout = LINEUP, ball = new v3d(0f, 0f, 0f), keep = true };
        walkOn.onStart = () => commentary.add(time, null, null, null, null, null, cCommentary.TONE_NEUTRAL, false);
        after(walkOn, firstKickOff, KICKOFF, new v3d(0f, 0f, 0f), 0);
        startPhase(walkOn);
    }

    /// <summary>
    /// Plays the match on to simTime and returns the sim time reached: it stops at the start of
    /// the next highlight while skipping, so that SeController shows it. While the debug replay is
    /// on, it shows the recorded state at simTime instead and plays nothing.
    /// </summary>
    public float update(float simTime, bool live)
    {
        if (debugReplay)
        {
            loadStateFromDebugHistory(simTime);
            return simTime;
        }
        if (rollback)
        {
            rollback = false;
            dropPlanned();
        }
        while (engineState != 210)
        {
            if (planned.Count == 0)
                plan();
            if (highlightState == 0 && minorityReport.startTime > shownUntil && simTime > minorityReport.startTime)
                simTime = minorityReport.startTime + 0.05f;
            if (time + timeTaken > simTime)
                break;
            cPhase next = planned[0];
            planned.RemoveAt(0);
            startPhase(next);
        }
        shownUntil = simTime;
        curDt = simTime - time;
        return simTime;
    }

    /// <summary>
    /// Seconds on the match clock: 0 until the kick-off, 45:00 over half time, and the second half
    /// from 45:00; it stops at the final whistle.
    /// </summary>
    public float simTimeToMatchTime(float simTime)
    {
        if (fullTimeAt > 0f && simTime > fullTimeAt)
            simTime = fullTimeAt;
        if (secondHalfStart > 0f && simTime >= secondHalfStart)
            return HALF + simTime - secondHalfStart;
        if (firstHalfEnd > 0f && simTime >= firstHalfEnd)
            return HALF;
        return Mathf.Max(0f, simTime - WALK_ON);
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
        cTactics t = teams[homeAway].latestTactics();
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
        return engineState == 210 && curDt >= timeTaken;
    }

    /// <summary>
    /// Puts back the engine's state of the last engine state that began at or before simTime
    /// (the first one recorded if none did), from the debug history; commentary of later states is
    /// dropped, as they will be played again.
    /// </summary>
    public void loadStateFromDebugHistory(float simTime)
    {
        if (debugHistory.Count == 0)
            return;
        DebugState s = debugHistory.FindLast(h => h.time <= simTime) ?? debugHistory[0];
        s.restore(this);
        commentary.dropAfter(time);
        shownUntil = simTime;
        curDt = simTime - time;
    }

    /// <summary>
    /// Forgets the history after simTime, so the match is played on again from there.
    /// </summary>
    public void chopDebugHistory(float simTime)
    {
        debugHistory.RemoveAll(h => h.time > simTime);
    }

    /// <summary>
    /// The engine's state as an engine state began: its own fields, the planned states, the RNG,
    /// every mover, and each side's players on the pitch, tactics and statistics.
    /// </summary>
    private class DebugState
    {
        internal readonly float time;
        private readonly float timeTaken, prevStateTime, firstHalfEnd, secondHalfStart, fullTimeAt, reportStart, reportEnd;
        private readonly int engineState, prevEngineState, nextEngineState, playerOnBall, period, seed;
        private readonly string teamInPlay, tacticsChangeSuggested;
        private readonly bool halfTimeRun, forceSub, wantStop;
        private readonly cPhase current;
        private readonly List<cPhase> planned;
        private readonly List<v3d[]> moverPlaces = new List<v3d[]>();
        private readonly List<float[]> moverValues = new List<float[]>();
        private readonly List<bool[]> playerFlags = new List<bool[]>();
        private readonly Dictionary<string, List<int>> onPitch = new Dictionary<string, List<int>>();
        private readonly Dictionary<string, cTactics> tactics = new Dictionary<string, cTactics>();
        private readonly Dictionary<string, cTactics> pendingTactics = new Dictionary<string, cTactics>();
        private readonly Dictionary<string, cTeamStats> stats = new Dictionary<string, cTeamStats>();
        private readonly Dictionary<string, int> aiSubsPlanned;
        private readonly List<int[]> debugCounts = new List<int[]>();

        internal DebugState(cMatch m)
        {
            time = m.time;
            timeTaken = m.timeTaken;
            prevStateTime = m.prevStateTime;
            firstHalfEnd = m.firstHalfEnd;
            secondHalfStart = m.secondHalfStart;
            fullTimeAt = m.fullTimeAt;
            reportStart = m.minorityReport.startTime;
            reportEnd = m.minorityReport.endTime;
            engineState = m.engineState;
            prevEngineState = m.prevEngineState;
            nextEngineState = m.nextEngineState;
            playerOnBall = m.playerOnBall;
            period = m.period;
            seed = m.rng.GetSeed();
            teamInPlay = m.teamInPlay;
            tacticsChangeSuggested = m.tacticsChangeSuggested;
            halfTimeRun = m.halfTimeRun;
            forceSub = m.forceSub;
            wantStop = m.wantStop;
            current = m.current;
            planned = new List<cPhase>(m.planned);
            foreach (cMover mv in m.movers())
            {
                moverPlaces.Add(new[] { copy(mv.from), copy(mv.to) });
                cPlayer p = mv as cPlayer;
                moverValues.Add(new[] { mv.duration, mv.height, p != null ? p.fit : 0f, p != null ? p.form : 0f });
                playerFlags.Add(new[] { p != null && p.showNameOverride, p != null && p.subStarted });
            }
            foreach (KeyValuePair<string, cTeam> t in m.teams)
            {
                onPitch[t.Key] = new List<int>(t.Value.players.Keys);
                tactics[t.Key] = t.Value.tactics.copy();
                pendingTactics[t.Key] = t.Value.pendingTactics != null ? t.Value.pendingTactics.copy() : null;
                stats[t.Key] = new cTeamStats(t.Value.teamInfo);
                copyStats(t.Value.stats, stats[t.Key]);
            }
            aiSubsPlanned = new Dictionary<string, int>(m.aiSubsPlanned);
            foreach (int[] counts in m.debugCountArrays())
                debugCounts.Add((int[])counts.Clone());
        }

        internal void restore(cMatch m)
        {
            m.time = time;
            m.timeTaken = timeTaken;
            m.prevStateTime = prevStateTime;
            m.firstHalfEnd = firstHalfEnd;
            m.secondHalfStart = secondHalfStart;
            m.fullTimeAt = fullTimeAt;
            m.minorityReport.startTime = reportStart;
            m.minorityReport.endTime = reportEnd;
            m.minorityReport.hasChanges = true;
            m.engineState = engineState;
            m.prevEngineState = prevEngineState;
            m.nextEngineState = nextEngineState;
            m.playerOnBall = playerOnBall;
            m.period = period;
            m.rng.SetSeed(seed);
            m.teamInPlay = teamInPlay;
            m.tacticsChangeSuggested = tacticsChangeSuggested;
            m.halfTimeRun = halfTimeRun;
            m.forceSub = forceSub;
            m.wantStop = wantStop;
            m.rollback = false;
            m.current = current;
            m.planned.Clear();
            m.planned.AddRange(planned);
            m.physio.physioState = current.physio;
            m.medics.medicState = current.medic;
            List<cMover> movers = m.movers();
            for (int i = 0; i < movers.Count; i++)
            {
                cMover mv = movers[i];
                mv.from = copy(moverPlaces[i][0]);
                mv.to = copy(moverPlaces[i][1]);
                mv.duration = moverValues[i][0];
                mv.height = moverValues[i][1];
                cPlayer p = mv as cPlayer;
                if (p != null)
                {
                    p.fit = moverValues[i][2];
                    p.form = moverValues[i][3];
                    p.showNameOverride = playerFlags[i][0];
                    p.subStarted = playerFlags[i][1];
                }
            }
            foreach (KeyValuePair<string, cTeam> t in m.teams)
            {
                t.Value.players.Clear();
                foreach (int num in onPitch[t.Key])
                    t.Value.players[num] = t.Value.playerCache[num];
                t.Value.tactics = tactics[t.Key].copy();
                t.Value.pendingTactics = pendingTactics[t.Key] != null ? pendingTactics[t.Key].copy() : null;
                copyStats(stats[t.Key], t.Value.stats);
            }
            foreach (KeyValuePair<string, int> a in aiSubsPlanned)
                m.aiSubsPlanned[a.Key] = a.Value;
            List<int[]> live = m.debugCountArrays();
            for (int i = 0; i < live.Count; i++)
                Array.Copy(debugCounts[i], live[i], live[i].Length);
        }

        private static v3d copy(v3d v)
        {
            return new v3d(v.vx, v.vy, v.vz);
        }

        private static void copyStats(cTeamStats from, cTeamStats to)
        {
            to.score = from.score;
            to.shootout = from.shootout;
            to.shot = from.shot;
            to.shotot = from.shotot;
            to.corner = from.corner;
            to.yc = from.yc;
            to.rc = from.rc;
            to.poss = from.poss;
            copyList(from.ycIDs, to.ycIDs);
            copyList(from.rcIDs, to.rcIDs);
            copyList(from.injIDs, to.injIDs);
            copyList(from.sub, to.sub);
            for (int i = 0; i < from.rcInfo.Length; i++)
            {
                copyList(from.scorerInfo[i], to.scorerInfo[i]);
                copyList(from.assistInfo[i], to.assistInfo[i]);
                copyList(from.ycInfo[i], to.ycInfo[i]);
                to.rcInfo[i] = from.rcInfo[i];
                to.playerStats[i].fitness = from.playerStats[i].fitness;
                to.playerStats[i].perf = from.playerStats[i].perf;
            }
        }

        private static void copyList<T>(List<T> from, List<T> to)
        {
            to.Clear();
            to.AddRange(from);
        }
    }

    private List<cMover> movers()
    {
        List<cMover> all = new List<cMover> { ball, referee, physio, medics };
        foreach (cTeam t in teams.Values)
            all.AddRange(t.playerCache.Values);
        return all;
    }

    private List<int[]> debugCountArrays()
    {
        return new List<int[]> { debugPens, debugOwnGoals, debugPensOT, debugThrows, debugCatches, debugSaves, debugPost, debugCepts };
    }

    public void clampToPitch(v3d pos, int margin)
    {
        pos.vx = Mathf.Clamp(pos.vx, margin - 52f, 52f - margin);
        pos.vy = Mathf.Clamp(pos.vy, margin - 39f, 39f - margin);
    }

    internal float stateOffset()
    {
        return curDt;
    }

    // ---- running the planned states ----

    private void startPhase(cPhase ph)
    {
        float start = time + timeTaken;
        if (current != null)
        {
            if (period <= 2 && current.state != 52 && current.state != 212)
                tire(timeTaken);
            if (current.team != null && current.state < 100)
                matchStats.teams[current.team].poss += timeTaken;
        }
        prevStateTime = time;
        prevEngineState = engineState;
        time = start;
        engineState = ph.state;
        timeTaken = ph.duration;
        nextEngineState = planned.Count > 0 ? planned[0].state : 0;
        current = ph;
        curDt = 0f;
        if (ph.team != null)
        {
            teamInPlay = ph.team;
            playerOnBall = ph.kicker;
        }
        physio.physioState = ph.physio;
        medics.medicState = ph.medic;
        if (ph.onStart != null)
            ph.onStart();

        movePlayers(ph);
        ball.moveTo(ph.ball, ph.duration, ph.lift);
        moveOfficials(ph);
        publishStats();

        cCommentary.cSoundData sd = commentary.soundData;
        sd.prevAction = sd.action;
        sd.startTime = start;
        sd.endTime = start + ph.duration;
        sd.prevEngineState = prevEngineState;
        sd.engineState = ph.state;
        sd.action = ph.action;
        sd.engineStateInfo = ph.info;
        sd.ballStartPos = new v3d(ball.from.vx, ball.from.vy, ball.from.vz);
        sd.ballEndPos = new v3d(ball.to.vx, ball.to.vy, ball.to.vz);
        sd.ballVel = ph.kick ? ball.getVelocity(0f) : null;
        if (highlightMode == SeController.HIGHLIGHT_DEBUG)
            debugHistory.Add(new DebugState(this));

        if (controller != null)
            controller.liveUpdate(new cState { engineState = ph.state, time = start, engineStateInfo = ph.info });
    }

    private void dropPlanned()
    {
        foreach (cPhase ph in planned)
        {
            if (ph.keep)
                return;
        }
        planned.Clear();
        if (minorityReport.startTime > shownUntil)
        {
            minorityReport.startTime = 0f;
            minorityReport.endTime = 0f;
        }
    }

    private void tire(float seconds)
    {
        foreach (cTeam t in teams.Values)
        {
            cInstructions inst = t.tactics.inst;
            float rate = 0.25f * (1f + 0.15f * (orDefault(inst.pressingid, 2) - 2) + 0.1f * (orDefault(inst.tempoid, 2) - 2));
            foreach (cPlayer p in t.players.Values)
            {
                float r = t.slotOf(p.playerNum) == 1 ? rate * 0.35f : rate;
                p.fit = Mathf.Max(0f, p.fit - seconds / 60f * r);
            }
        }
    }

    private void publishStats()
    {
        foreach (cTeam t in teams.Values)
        {
            foreach (cPlayer p in t.playerCache.Values)
            {
                cPlayerStats ps = t.stats.playerStats[p.playerNum];
                ps.fitness = Mathf.Round(p.fit);
                ps.perf = p.form < 0f ? -1 : Mathf.RoundToInt(Mathf.Clamp(p.form, 1f, 10f));
            }
        }
    }

    private void movePlayers(cPhase ph)
    {
        foreach (string side in new[] { "home", "away" })
        {
            cTeam t = teams[side];
            float dir = dirOf(side);
            float bfx = ph.ball.vx * dir;
            float bfy = ph.ball.vy * dir;
            bool inPoss = ph.team == side;
            int presser = 0;
            if (ph.layout == PLAY && ph.team != null && !inPoss)
                presser = nearest(t, bfx, bfy, false, 0);

            foreach (cPlayer p in t.players.Values)
            {
                int num = p.playerNum;
                bool keeper = t.slotOf(num) == 1;
                v3d f;
                v3d target = null;
                switch (ph.layout)
                {
                    case LINEUP:
                        f = formationSpot(t, num, 0f, 0f, false);
                        f.vx = keeper ? f.vx : Mathf.Min(f.vx * 0.6f - 2f, -1.5f);
                        if (inPoss && num == ph.kicker)
                        {
                            f.vx = -0.4f;
                            f.vy = 0.6f;
                        }
                        target = world(side, f.vx, f.vy);
                        break;
                    case STILL:
                        target = p.to;
                        break;
                    case TUNNEL:
                        target = new v3d(rnd(-4f, 4f), TUNNEL_Y, 0f);
                        break;
                    case CELEBRATE:
                        if (inPoss)
                            target = world(side, rnd(40f, 47f), rnd(-31f, -24f));
                        else
                        {
                            f = formationSpot(t, num, -10f, 0f, false);
                            target = world(side, f.vx, f.vy);
                        }
                        break;
                    case SPOTKICK:
                        if (inPoss && num == ph.kicker)
                            target = world(side, 39.5f, 0f);
                        else if (!inPoss && keeper)
                            target = world(side, -51.5f, 0f);
                        else
                        {
                            f = formationSpot(t, num, inPoss ? 30f : -30f, 0f, inPoss);
                            f.vx = inPoss ? Mathf.Min(f.vx, 32f) : Mathf.Max(f.vx, -32f);
                            target = world(side, f.vx, f.vy);
                        }
                        break;
                    case SHOOTOUT:
                        if (inPoss && num == ph.kicker)
                            target = new v3d(39.5f, 0f, 0f);
                        else if (keeper)
                            target = inPoss ? new v3d(37f, -18f, 0f) : new v3d(51.5f, 0f, 0f);
                        else
                            target = new v3d(rnd(-5f, 5f), rnd(-8f, 8f), 0f);
                        break;
                    default:
                        if (ph.receiverTeam == side && num == ph.receiver)
                            target = new v3d(ph.ball.vx, ph.ball.vy, 0f);
                        else if (num == presser)
                            target = new v3d(Mathf.Clamp(ph.ball.vx - dir * 2.5f, -52f, 52f), ph.ball.vy, 0f);
                        else
                        {
                            f = formationSpot(t, num, bfx, bfy, inPoss);
                            target = world(side, f.vx, f.vy);
                        }
                        break;
                }
                if (ph.subs != null)
                {
                    foreach (int[] pair in ph.subs)
                    {
                        if (pair[0] == num && side == (string)ph.info["team"])
                            target = new v3d(rnd(-2f, 2f), TOUCHLINE_Y - 1f, 0f);
                        else if (pair[1] == num && side == (string)ph.info["team"])
                        {
                            f = formationSpot(t, num, ph.ball.vx * dir, ph.ball.vy * dir, false);
                            target = world(side, f.vx, f.vy);
                        }
                    }
                }
                p.moveTo(target, ph.duration, 0f);
            }
        }
    }

    private void moveOfficials(cPhase ph)
    {
        v3d b = ph.ball;
        v3d target;
        switch (ph.layout)
        {
            case LINEUP: target = new v3d(-2f, 8f, 0f); break;
            case STILL: target = ph.spot != null ? new v3d(ph.spot.vx + 1.5f, ph.spot.vy + 1.5f, 0f) : referee.to; break;
            case TUNNEL: target = new v3d(2f, TUNNEL_Y, 0f); break;
            case CELEBRATE: target = new v3d(0f, 6f, 0f); break;
            case SPOTKICK: target = new v3d(b.vx - 6f * Math.Sign(b.vx), -13f, 0f); break;
            case SHOOTOUT: target = new v3d(44f, -14f, 0f); break;
            default: target = new v3d(Mathf.Clamp(b.vx - 6f, -45f, 45f), Mathf.Clamp(b.vy + (b.vy > 0f ? -9f : 9f), -36f, 36f), 0f); break;
        }
        referee.moveTo(target, ph.duration, 0f);
        physio.moveTo(ph.physio != 0 && ph.spot != null ? new v3d(ph.spot.vx + 1f, ph.spot.vy + 1f, 0f) : new v3d(-6f, TOUCHLINE_Y - 1.5f, 0f), ph.duration, 0f);
        medics.moveTo(ph.medic != 0 && ph.spot != null ? new v3d(ph.spot.vx - 1.5f, ph.spot.vy + 1f, 0f) : new v3d(6f, TOUCHLINE_Y - 1.5f, 0f), ph.duration, 0f);
    }

    /// <summary>
    /// Where a player stands in his side's frame (x towards the goal attacked, y to the left):
    /// his formation cell, with the block shifted after the ball and pushed up in possession.
    /// </summary>
    private v3d formationSpot(cTeam t, int num, float bfx, float bfy, bool inPoss)
    {
        int[] cell = t.cellOf(num);
        if (cell == null)
            return new v3d(-10f, 0f, 0f);
        int col = cell[0];
        int row = cell[1];
        if (row == 0)
            return new v3d(-48f + Mathf.Clamp((bfx + 52f) * 0.06f, 0f, 6f), Mathf.Clamp(bfy * 0.1f, -3f, 3f), 0f);
        float baseY = (col - 3) * 9.5f;
        float shift = Mathf.Clamp(bfx * 0.55f + (inPoss ? 8f : -2f), -14f, 30f);
        float fx = Mathf.Clamp(-36f + (row - 1) * 6.5f + shift, -46f, 50f);
        float fy = Mathf.Clamp(baseY + (bfy - baseY) * 0.25f, -37f, 37f);
        return new v3d(fx, fy, 0f);
    }

    // ---- planning ----

    private void plan()
    {
        cPhase last = current;
        float clock = simTimeToMatchTime(time + timeTaken);
        int restart = last.afterRestart;
        if (restart == FULLTIME)
        {
            planFullTime();
            return;
        }
        if (period <= 2)
            aiThink(clock);
        bool pending = teams["home"].pendingTactics != null || teams["away"].pendingTactics != null;
        if (pending && restart != OPEN && restart != PENALTY)
        {
            planSubs();
            return;
        }
        wantStop = pending;
        if (restart != PENALTY && ((period == 1 && clock >= HALF + addedTime1) || (period == 2 && clock >= 2f * HALF + addedTime2)))
        {
            if (period == 1)
                planHalfTime();
            else
                planFullTime();
            return;
        }
        planAttack(last.afterTeam, restart, last.afterBall, last.afterCarrier);
    }

    private void planAttack(string A, int restart, v3d at, int carrier)
    {
        string D = other(A);
        cTeam ta = teams[A];
        cTeam td = teams[D];
        float seqStart = planEnd();
        float fx = at.vx * dirOf(A);
        float fy = at.vy * dirOf(A);
        int passer = 0;
        int passes = 0;
        cPhase ph;

        switch (restart)
        {
            case KICKOFF:
                fx = 0f;
                fy = 0f;
                carrier = nearest(ta, 0f, 0f, true, 0);
                ph = add(0, 4f, LINEUP, A, carrier, carrier, new v3d(0f, 0f, 0f));
                line(ph, "comm-kickoff", A, 0, 0, cCommentary.TONE_TEAM, false);
                highlight(seqStart - 2f, seqStart + 8f, 3);
                break;
            case THROW:
                fy = fy >= 0f ? 38.8f : -38.8f;
                carrier = nearest(ta, fx, fy, true, 0);
                ph = add(101, 5f, PLAY, A, carrier, carrier, world(A, fx, fy));
                line(ph, "comm-throw", A, 0, 0, cCommentary.TONE_TEAM, false);
                ph.onStart += () => debugThrows[sideIx(A)]++;
                break;
            case GOALKICK:
            case KEEPER:
                fx = restart == KEEPER ? -47f : -46.5f;
                fy = restart == KEEPER ? 0f : (fy >= 0f ? 5f : -5f);
                carrier = ta.keeperNum() != 0 ? ta.keeperNum() : nearest(ta, fx, fy, true, 0);
                ph = add(restart == KEEPER ? 1 : 101, restart == KEEPER ? 4f : 6f, PLAY, A, carrier, carrier, world(A, fx, fy));
                line(ph, restart == KEEPER ? "comm-keeper" : "comm-goalkick", A, carrier, 0, cCommentary.TONE_TEAM, false);
                if (restart == KEEPER)
                    ph.onStart += () => debugCatches[sideIx(D)]++;
                break;
            case CORNER:
                fx = 51.5f;
                fy = fy >= 0f ? 38f : -38f;
                carrier = role(ta, ta.tactics.inst.cornertaker, fx, fy);
                ph = add(101, 7f, PLAY, A, carrier, carrier, world(A, fx, fy));
                line(ph, "comm-corner", A, 0, 0, cCommentary.TONE_TEAM, false);
                ph.onStart += () => matchStats.teams[A].corner++;
                planCross(A, carrier, seqStart);
                return;
            case FREEKICK:
                carrier = role(ta, ta.tactics.inst.deadballtaker, fx, fy);
                ph = add(101, 7f, PLAY, A, carrier, carrier, world(A, fx, fy));
                line(ph, "comm-freekick", A, 0, 0, cCommentary.TONE_TEAM, false);
                if (fx > 22f && Mathf.Abs(fy) < 22f && chance(0.45f))
                {
                    planShot(A, carrier, 0, fx, fy, seqStart);
                    return;
                }
                break;
            case PENALTY:
                planPenalty(A, seqStart);
                return;
        }
        if (carrier == 0 || !ta.players.ContainsKey(carrier))
            carrier = nearest(ta, fx, fy, true, 0);

        while (true)
        {
            bool finalThird = fx > 20f;
            if (finalThird && chance(pShot(A)))
            {
                int shooter = carrier;
                int assist = passer;
                if (chance(0.55f))
                {
                    int s2 = pickShooter(ta, carrier);
                    if (s2 != 0)
                    {
                        float sfx = rnd(30f, 44f);
                        float sfy = rnd(-12f, 12f);
                        addPass(A, carrier, s2, fx, fy, sfx, sfy);
                        assist = carrier;
                        shooter = s2;
                        fx = sfx;
                        fy = sfy;
                    }
                }
                planShot(A, shooter, assist, fx, fy, seqStart);
                return;
            }
            if (finalThird && chance(0.025f))
            {
                float side = chance(0.5f) ? 1f : -1f;
                ph = add(1, 2.5f, PLAY, A, carrier, 0, world(A, 53.5f, side * rnd(6f, 25f)));
                ph.kick = true;
                ph.lift = 1f;
                line(ph, "comm-out", D, nearest(td, -fx, -fy, false, 0), 0, cCommentary.TONE_TEAM, false);
                after(ph, A, CORNER, world(A, 52f, side * 38f), 0);
                ph = add(100, 5f, STILL, null, 0, 0, null);
                after(ph, A, CORNER, world(A, 52f, side * 38f), 0);
                return;
            }
            if (finalThird && chance(0.05f))
            {
                ph = add(1, 2.5f, PLAY, A, carrier, 0, world(A, 53.5f, rnd(-20f, 20f)));
                ph.kick = true;
                ph.lift = 2f;
                line(ph, "comm-out", A, carrier, 0, cCommentary.TONE_TEAM, false);
                after(ph, D, GOALKICK, ph.ball, 0);
                ph = add(100, 5f, STILL, null, 0, 0, null);
                after(ph, D, GOALKICK, ph.ball, 0);
                return;
            }
            if (passes >= 14)
            {
                int tackler = nearest(td, -fx, -fy, false, 0);
                ph = add(1, 2.5f, PLAY, A, carrier, tackler, world(A, fx + 1.5f, fy));
                ph.receiverTeam = D;
                line(ph, "comm-tackle", D, tackler, 0, cCommentary.TONE_TEAM, false);
                after(ph, D, OPEN, ph.ball, tackler);
                return;
            }

            float mid = ta.lineStrength(2) / td.lineStrength(2);
            float keepBall = Mathf.Clamp((0.65f - 0.15f * orDefault(ta.tactics.inst.passingstyleid, 2)) * mid * mid, 0.1f, 0.7f);
            bool forward = !chance(keepBall);
            float nfx = forward
                ? Mathf.Clamp(fx + rnd(3f, 18f) * (0.7f + 0.15f * orDefault(ta.tactics.inst.tempoid, 2)), -40f, 46f)
                : Mathf.Clamp(fx + rnd(-8f, 5f), -40f, 46f);
            float nfy = Mathf.Clamp(nextY(ta, fy), -36f, 36f);
            int receiver = nearest(ta, nfx, nfy, true, carrier);

            if (wantStop || chance(0.05f))
            {
                wantStop = false;
                float outY = nfy >= 0f ? 39.5f : -39.5f;
                ph = add(1, 3f, PLAY, A, carrier, 0, world(A, nfx, outY));
                ph.kick = true;
                line(ph, "comm-out", A, carrier, 0, cCommentary.TONE_TEAM, false);
                after(ph, D, THROW, ph.ball, 0);
                ph = add(100, 4f, STILL, null, 0, 0, null);
                after(ph, D, THROW, ph.ball, 0);
                return;
            }
            if (chance(pFoul(D) * (nfx > 35.5f && Mathf.Abs(nfy) < 20f ? 0.06f : 1f)))
            {
                addPass(A, carrier, receiver, fx, fy, nfx, nfy);
                planFoul(A, receiver, nfx, nfy);
                return;
            }
            if (chance(pIntercept(A, finalThird) * (forward ? 1f : 0.4f)))
            {
                float ix = (fx + nfx) / 2f;
                float iy = (fy + nfy) / 2f;
                int cutter = nearest(td, -ix, -iy, false, 0);
                ph = addPass(A, carrier, cutter, fx, fy, ix, iy);
                ph.receiverTeam = D;
                line(ph, "comm-intercept", D, cutter, 0, cCommentary.TONE_TEAM, false);
                ph.onStart += () => debugCepts[sideIx(D)]++;
                after(ph, D, OPEN, ph.ball, cutter);
                return;
            }
            addPass(A, carrier, receiver, fx, fy, nfx, nfy);
            passer = carrier;
            carrier = receiver;
            fx = nfx;
            fy = nfy;
            passes += forward ? 2 : 1;
        }
    }

    private cPhase addPass(string A, int from, int to, float fx, float fy, float nfx, float nfy)
    {
        float dist = Mathf.Sqrt((nfx - fx) * (nfx - fx) + (nfy - fy) * (nfy - fy));
        cPhase ph = add(1, 1.2f + dist / 13f + rnd(0f, 1.5f), PLAY, A, from, to, world(A, nfx, nfy));
        ph.kick = true;
        ph.lift = dist > 28f ? dist * 0.1f : 0f;
        line(ph, "comm-pass", A, from, to, cCommentary.TONE_TEAM, false);
        return ph;
    }

    private void planCross(string A, int taker, float seqStart)
    {
        string D = other(A);
        cTeam ta = teams[A];
        int target = pickShooter(ta, taker);
        if (target == 0)
            target = nearest(ta, 44f, 0f, true, taker);
        float fx = rnd(42f, 48f);
        float fy = rnd(-8f, 8f);
        cPhase ph = add(1, 2.2f, PLAY, A, taker, target, world(A, fx, fy));
        ph.kick = true;
        ph.lift = 5f;
        line(ph, "comm-cross", A, taker, 0, cCommentary.TONE_TEAM, false);
        float r = teams[D].lineStrength(1) * defenceMod(D) / (ta.lineStrength(3) * attackMod(A));
        if (chance(Mathf.Clamp(0.55f * r, 0.3f, 0.75f)))
        {
            int header = nearest(teams[D], -fx, -fy, false, 0);
            ph.receiver = header;
            ph.receiverTeam = D;
            ph = add(1, 2f, PLAY, D, header, 0, world(A, rnd(15f, 30f), rnd(-25f, 25f)));
            ph.kick = true;
            ph.lift = 3f;
            int collector = nearest(teams[D], -((ph.ball.vx) * dirOf(A)), -(ph.ball.vy * dirOf(A)), true, header);
            ph.receiver = collector;
            line(ph, "comm-tackle", D, header, 0, cCommentary.TONE_TEAM, false);
            after(ph, D, OPEN, ph.ball, collector);
            return;
        }
        planShot(A, target, taker, fx, fy, seqStart);
    }

    private void planShot(string A, int shooter, int assist, float fx, float fy, float seqStart)
    {
        string D = other(A);
        cTeam td = teams[D];
        float sh = teams[A].eff(shooter) * attackMod(A);
        float gk = td.keeperEff() * defenceMod(D);
        float dist = Mathf.Sqrt((52f - fx) * (52f - fx) + fy * fy);
        float pOn = Mathf.Clamp(0.5f + 0.15f * (sh / gk - 1f) - dist / 120f, 0.15f, 0.8f);
        float pGoal = Mathf.Clamp(0.45f + 0.3f * (sh / gk - 1f) - dist / 100f, 0.05f, 0.7f);
        float dur = dist / 24f + 0.4f;
        float side = chance(0.5f) ? 1f : -1f;
        int keeper = td.keeperNum();
        cPhase ph;

        if (chance(pOn))
        {
            if (chance(pGoal))
            {
                ph = add(2, dur, PLAY, A, shooter, 0, world(A, 52.3f, rnd(-3.2f, 3.2f), rnd(0.2f, 2f)));
                ph.kick = true;
                ph.lift = 0.5f + dist * 0.02f;
                scoreGoal(ph, A, shooter, assist, 0, "comm-goal");
                planCelebration(ph, A, seqStart);
                return;
            }
            ph = add(3, dur, PLAY, A, shooter, keeper, world(A, 50.8f, rnd(-2.5f, 2.5f), 0.5f));
            ph.receiverTeam = D;
            ph.kick = true;
            ph.lift = 0.4f + dist * 0.015f;
            ph.onStart += () =>
            {
                matchStats.teams[A].shot++;
                matchStats.teams[A].shotot++;
                debugSaves[sideIx(D)]++;
                addForm(A, shooter, 0.15f);
                addForm(D, keeper, 0.35f);
            };
            line(ph, "comm-save", A, shooter, keeper, cCommentary.TONE_TEAM, false, D);
            highlight(Mathf.Max(seqStart, ph.start - 9f), ph.start + ph.duration + 5f, 2);
            if (chance(0.35f))
            {
                after(ph, A, CORNER, world(A, 52f, side * 38f), 0);
                ph = add(100, 5f, STILL, null, 0, 0, world(A, 55f, side * rnd(4f, 9f)));
                after(ph, A, CORNER, world(A, 52f, side * 38f), 0);
            }
            else
                after(ph, D, KEEPER, ph.ball, keeper);
            return;
        }

        bool far = chance(0.45f);
        ph = add(far ? 62 : 3, dur, PLAY, A, shooter, 0, world(A, 53.5f, side * (far ? rnd(7f, 18f) : rnd(3.9f, 5.5f)), far ? rnd(1f, 4f) : 0.8f));
        ph.kick = true;
        ph.lift = far ? 3f : 1.2f;
        ph.onStart += () =>
        {
            matchStats.teams[A].shot++;
            addForm(A, shooter, -0.1f);
        };
        line(ph, far ? "comm-shot-far" : "comm-shot-miss", A, shooter, 0, cCommentary.TONE_TEAM, false);
        highlight(Mathf.Max(seqStart, ph.start - 9f), ph.start + ph.duration + 4f, 3);
        after(ph, D, GOALKICK, ph.ball, 0);
        ph = add(100, 6f, STILL, null, 0, 0, world(A, 56f, side * rnd(4f, 14f)));
        after(ph, D, GOALKICK, ph.ball, 0);
    }

    private void scoreGoal(cPhase ph, string A, int scorer, int assist, int goalType, string key)
    {
        string D = other(A);
        cPlayerID[] ids = assist != 0
            ? new[] { new cPlayerID { playerNum = scorer, team = A }, new cPlayerID { playerNum = assist, team = A } }
            : new[] { new cPlayerID { playerNum = scorer, team = A } };
        ph.info["players"] = ids;
        ph.info["goalType"] = goalType;
        ph.onStart += () =>
        {
            cTeamStats st = matchStats.teams[A];
            float clock = simTimeToMatchTime(time);
            st.score++;
            st.shot++;
            st.shotot++;
            st.scorerInfo[scorer].Add(clock);
            if (assist != 0)
                st.assistInfo[assist].Add(clock);
            foreach (cPlayer p in teams[A].players.Values)
                addForm(A, p.playerNum, 0.1f);
            foreach (cPlayer p in teams[D].players.Values)
                addForm(D, p.playerNum, -0.1f);
            addForm(A, scorer, 0.9f);
            addForm(A, assist, 0.4f);
            addForm(D, teams[D].keeperNum(), -0.3f);
        };
        line(ph, key, A, scorer, assist, cCommentary.TONE_TEAM, true);
    }

    private void planCelebration(cPhase goal, string A, float seqStart)
    {
        string D = other(A);
        v3d centre = new v3d(0f, 0f, 0f);
        after(goal, D, KICKOFF, centre, 0);
        cPhase ph = add(205, 15f, CELEBRATE, A, goal.kicker, 0, goal.ball);
        after(ph, D, KICKOFF, centre, 0);
        highlight(Mathf.Max(seqStart, goal.start - 9f), ph.start + 8f, 1);
    }

    private void planFoul(string A, int victim, float fx, float fy)
    {
        string D = other(A);
        cTeam td = teams[D];
        int fouler = nearest(td, -fx, -fy, false, 0);
        bool inBox = fx > 35.5f && Mathf.Abs(fy) < 20f;
        v3d spot = world(A, fx, fy);
        int restart = inBox ? PENALTY : FREEKICK;
        int level = inBox ? 1 : 4;
        float foulStart = planEnd();

        cPhase ph = add(205, 4f, STILL, A, victim, 0, spot);
        ph.spot = spot;
        ph.action = D == "away" ? 8 : 0;
        ph.onStart += () => addForm(D, fouler, -0.1f);
        line(ph, "comm-foul", D, fouler, 0, cCommentary.TONE_TEAM, false);
        after(ph, A, restart, spot, victim);

        float hard = 0.6f + 0.2f * (orDefault(td.tactics.inst.tacklingstyle, 3) - 1);
        bool booked = matchStats.teams[D].ycInfo[fouler].Count > 0;
        if (chance(0.004f * hard))
        {
            planRed(A, D, fouler, spot, restart);
            level = 1;
        }
        else if (chance((booked ? 0.02f : 0.12f) * hard))
        {
            bool second = booked;
            ph = add(301, 6f, STILL, A, victim, 0, spot);
            ph.spot = spot;
            ph.info["team"] = D;
            ph.info["playerNum"] = fouler;
            ph.action = D == "home" ? 8 : 0;
            ph.onStart += () =>
            {
                cTeamStats st = matchStats.teams[D];
                st.yc++;
                st.ycIDs.Add(fouler);
                st.ycInfo[fouler].Add(simTimeToMatchTime(time));
                addForm(D, fouler, -0.5f);
            };
            line(ph, "comm-yellow", D, fouler, 0, cCommentary.TONE_YELLOW, false);
            after(ph, A, restart, spot, victim);
            level = Math.Min(level, 2);
            if (second)
            {
                planRed(A, D, fouler, spot, restart);
                level = 1;
            }
        }
        if (chance(0.015f))
        {
            planInjury(A, victim, spot, restart);
            level = Math.Min(level, 3);
        }
        highlight(foulStart - 5f, planEnd() + 2f, level);
    }

    private void planRed(string A, string D, int fouler, v3d spot, int restart)
    {
        cPhase ph = add(302, 7f, STILL, A, 0, 0, spot);
        ph.spot = spot;
        ph.info["team"] = D;
        ph.info["playerNum"] = fouler;
        ph.onStart += () =>
        {
            cTeamStats st = matchStats.teams[D];
            cTeam t = teams[D];
            st.rc++;
            st.rcIDs.Add(fouler);
            st.rcInfo[fouler] = Mathf.Max(1, (int)simTimeToMatchTime(time));
            addForm(D, fouler, -2f);
            bool keeper = t.slotOf(fouler) == 1;
            t.players.Remove(fouler);
            if (t.isUser)
                tacticsChangeSuggested = "sendingOff";
            else if (keeper)
                aiNewKeeper(t, fouler);
        };
        line(ph, "comm-red", D, fouler, 0, cCommentary.TONE_RED, true);
        after(ph, A, restart, spot, 0);
    }

    private void planInjury(string A, int victim, v3d spot, int restart)
    {
        bool serious = chance(0.3f);
        cPhase ph = add(205, 8f, STILL, A, 0, 0, spot);
        ph.spot = spot;
        ph.physio = 1;
        ph.onStart += () =>
        {
            cTeam t = teams[A];
            t.stats.injIDs.Add(victim);
            cPlayer p = t.playerCache[victim];
            p.fit = Mathf.Min(p.fit, 45f);
            if (t.isUser)
                tacticsChangeSuggested = "injury";
            else
                aiInjurySub(t, victim);
        };
        line(ph, "comm-injury", A, victim, 0, cCommentary.TONE_TEAM, false);
        after(ph, A, restart, spot, 0);
        ph = add(205, serious ? 16f : 10f, STILL, A, 0, 0, spot);
        ph.spot = spot;
        ph.physio = 1;
        ph.medic = serious ? 1 : 0;
        after(ph, A, restart, spot, 0);
    }

    private void planPenalty(string A, float seqStart)
    {
        string D = other(A);
        cTeam ta = teams[A];
        int taker = role(ta, ta.tactics.inst.penaltytaker, 40f, 0f);
        float pGoal = Mathf.Clamp(0.76f + (ta.eff(taker) - teams[D].keeperEff()) / 250f, 0.55f, 0.9f);
        v3d spot = world(A, 41f, 0f);

        cPhase ph = add(250, 9f, SPOTKICK, A, taker, 0, spot);
        ph.keep = true;
        ph.onStart += () => debugPens[sideIx(A)]++;
        line(ph, "comm-penalty", A, taker, 0, cCommentary.TONE_TEAM, false);
        ph = add(251, 2f, SPOTKICK, A, taker, 0, spot);
        ph.keep = true;

        if (chance(pGoal))
        {
            ph = add(2, 0.7f, SPOTKICK, A, taker, 0, world(A, 52.3f, rnd(-3.2f, 3.2f), rnd(0.2f, 1.8f)));
            ph.kick = true;
            ph.keep = true;
            ph.onStart += () => debugPensOT[sideIx(A)]++;
            scoreGoal(ph, A, taker, 0, 2, "comm-pen-goal");
            planCelebration(ph, A, seqStart);
            return;
        }
        bool saved = chance(0.6f);
        int keeper = teams[D].keeperNum();
        ph = add(252, 0.7f, SPOTKICK, A, taker, saved ? keeper : 0, saved ? world(A, 51f, rnd(-2f, 2f), 0.4f) : world(A, 54f, rnd(4f, 7f) * (chance(0.5f) ? 1f : -1f), 1.5f));
        ph.receiverTeam = D;
        ph.kick = true;
        ph.keep = true;
        ph.onStart += () =>
        {
            matchStats.teams[A].shot++;
            if (saved)
            {
                matchStats.teams[A].shotot++;
                addForm(D, keeper, 0.8f);
            }
            addForm(A, taker, -0.6f);
        };
        line(ph, "comm-pen-miss", A, taker, 0, cCommentary.TONE_TEAM, false);
        highlight(seqStart - 5f, ph.start + 5f, 1);
        after(ph, D, saved ? KEEPER : GOALKICK, ph.ball, keeper);
    }

    private void planSubs()
    {
        foreach (string side in new[] { "home", "away" })
        {
            if (teams[side].pendingTactics == null)
                continue;
            cPhase walk = null;
            cPhase ph = add(501, 4f, STILL, null, 0, 0, null);
            ph.keep = true;
            ph.info["team"] = side;
            ph.onStart += () =>
            {
                List<int[]> made = applyTactics(side);
                walk.subs = made;
                if (made.Count == 0)
                    commentary.add(time, "comm-tactics", side, teams[side].teamInfo.name, null, null, cCommentary.TONE_TEAM, false);
                // a line for each pair, three seconds apart, so that each is shown
                for (int k = 0; k < made.Count; k++)
                    commentary.add(time + 3f * k, "comm-sub", side, teams[side].teamInfo.name, nameOf(side, made[k][0]), nameOf(side, made[k][1]), cCommentary.TONE_TEAM, false);
            };
            keepSituation(ph);
            walk = add(504, 9f, STILL, null, 0, 0, null);
            walk.keep = true;
            walk.info["team"] = side;
            keepSituation(walk);
            ph = add(503, 2f, STILL, null, 0, 0, null);
            ph.keep = true;
            ph.info["team"] = side;
            ph.onStart += () =>
            {
                foreach (int[] pair in walk.subs)
                    teams[side].players.Remove(pair[0]);
            };
            keepSituation(ph);
            highlight(walk.start - 5f, ph.start + 2f, 3);
        }
    }

    private void planHalfTime()
    {
        string second = other(firstKickOff);
        firstHalfEnd = planEnd();
        cPhase ph = add(54, 4f, STILL, null, 0, 0, null);
        ph.keep = true;
        line(ph, "comm-halftime", null, 0, 0, cCommentary.TONE_NEUTRAL, false);
        highlight(ph.start - 2f, ph.start + 3f, 3);
        ph = add(212, 40f, TUNNEL, null, 0, 0, new v3d(0f, 0f, 0f));
        ph.keep = true;
        ph.onStart += () =>
        {
            halfTimeRun = true;
            applyTactics("home");
            applyTactics("away");
            if (teams["home"].isUser || teams["away"].isUser)
                tacticsChangeSuggested = "halfTime";
        };
        ph = add(212, 15f, TUNNEL, null, 0, 0, null);
        ph.keep = true;
        ph.onStart += () =>
        {
            applyTactics("home");
            applyTactics("away");
        };
        ph = add(6, 20f, LINEUP, null, 0, 0, null);
        ph.keep = true;
        ph.onStart += () => period = 2;
        line(ph, "comm-secondhalf", null, 0, 0, cCommentary.TONE_NEUTRAL, false);
        secondHalfStart = ph.start + ph.duration;
        after(ph, second, KICKOFF, new v3d(0f, 0f, 0f), 0);
    }

    private void planFullTime()
    {
        fullTimeAt = planEnd();
        cPhase ph = add(55, 4f, STILL, null, 0, 0, null);
        ph.keep = true;
        ph.onStart += () =>
        {
            period = 3;
            int diff = matchStats.teams["home"].score - matchStats.teams["away"].score;
            foreach (string side in new[] { "home", "away" })
            {
                float bonus = diff == 0 ? 0f : ((diff > 0) == (side == "home") ? 0.4f : -0.4f);
                foreach (cPlayer p in teams[side].playerCache.Values)
                    addForm(side, p.playerNum, bonus);
            }
        };
        line(ph, "comm-fulltime", null, 0, 0, cCommentary.TONE_NEUTRAL, false);
        highlight(ph.start - 2f, ph.start + 4f, 3);
        after(ph, null, FULLTIME, ph.ball, 0);
        if (needsWinner())
            planShootout();
        ph = add(210, 25f, TUNNEL, null, 0, 0, new v3d(0f, 0f, 0f));
        ph.keep = true;
        after(ph, null, FULLTIME, ph.ball, 0);
    }

    /// <summary>
    /// A level cup tie is settled on penalties (no extra time in the stand-in): a domestic cup
    /// match, the second leg of a tie level on aggregate and away goals, or a continental final.
    /// </summary>
    private bool needsWinner()
    {
        Fixture fix = Game.instance.g_matchday_nextfix;
        if (fix == null)
            return false;
        int h = matchStats.teams["home"].score;
        int a = matchStats.teams["away"].score;
        if (fixtureInfo.isLeg2)
            return h + fixtureInfo.leg1AwayScore == a + fixtureInfo.leg1HomeScore && a == fixtureInfo.leg1AwayScore;
        if (h != a)
            return false;
        if (fix.competitiontype == Constants.CONST_COMPETITION_TYPE_CUP)
            return true;
        ContinentalComp comp;
        if (fix.competitiontype == CompType.CT_CONTINENTAL && Game.instance.g_continentalCompetitions.TryGetValue(fix.competitionid, out comp))
            return comp.Status != ContinentalCompStatus.GroupStage && comp.cup != null && comp.cup.InCup.Count == 2;
        return false;
    }

    private void planShootout()
    {
        float shootoutStart = planEnd();
        Dictionary<string, List<int>> takers = new Dictionary<string, List<int>>();
        int[] scored = new int[2];
        int[] taken = new int[2];
        bool done = false;
        foreach (string side in new[] { "home", "away" })
        {
            cTeam t = teams[side];
            List<int> list = new List<int>(t.players.Keys);
            int first = t.onPitchInSlot(t.tactics.inst.penaltytaker);
            Func<int, float> order = n => n == first ? 1000f : t.slotOf(n) == 1 ? 0f : t.eff(n);
            list.Sort((x, y) => order(y).CompareTo(order(x)));
            takers[side] = list;
        }
        for (int round = 0; round < 30; round++)
        {
            for (int s = 0; s < 2; s++)
            {
                string side = s == 0 ? "home" : "away";
                string D = other(side);
                List<int> list = takers[side];
                int kicker = list[round % list.Count];
                float p = Mathf.Clamp(0.75f + (teams[side].eff(kicker) - teams[D].keeperEff()) / 250f, 0.55f, 0.92f);
                bool goal = chance(p);
                cPhase ph = add(600, 6f, SHOOTOUT, side, kicker, 0, new v3d(41f, 0f, 0f));
                ph.keep = true;
                line(ph, "comm-shootout", side, kicker, 0, cCommentary.TONE_TEAM, false);
                ph = add(605, 1.5f, SHOOTOUT, side, kicker, 0, goal ? new v3d(52.3f, rnd(-3.2f, 3.2f), 0.6f) : new v3d(51f, rnd(-2f, 2f), 0.4f));
                ph.keep = true;
                ph.kick = true;
                if (goal)
                    ph.onStart += () => matchStats.teams[side].shootout++;
                line(ph, goal ? "comm-shootout-goal" : "comm-shootout-miss", side, kicker, 0, cCommentary.TONE_TEAM, goal);
                taken[s]++;
                if (goal)
                    scored[s]++;
                if (round < 5 && (scored[0] > scored[1] + 5 - taken[1] || scored[1] > scored[0] + 5 - taken[0]))
                    done = true;
                if (done)
                    break;
            }
            if (done || (round >= 4 && scored[0] != scored[1]))
                break;
        }
        highlight(shootoutStart, planEnd() + 3f, 1);
    }

    // ---- tactics and substitutions ----

    /// <summary>
    /// Makes the side's pending tactics the applied ones. A player whose slot moves from the
    /// bench to the eleven comes on for the one whose slot he takes, else for another whose slot
    /// moves off it (up to the substitutions left); returns the {off, on} pairs made.
    /// </summary>
    private List<int[]> applyTactics(string side)
    {
        cTeam t = teams[side];
        List<int[]> made = new List<int[]>();
        cTactics p = t.pendingTactics;
        if (p == null)
            return made;
        List<int> offs = new List<int>();
        List<int> ons = new List<int>();
        foreach (int num in t.playerCache.Keys)
        {
            int slot = num < p.lineUp.Length ? p.lineUp[num] : num;
            bool nowOn = slot >= 1 && slot <= Constants.CONST_NUM_OUTFIELD_PLYS;
            bool wasOn = t.players.ContainsKey(num);
            if (wasOn && !nowOn)
                offs.Add(num);
            else if (!wasOn && nowOn && t.stats.rcInfo[num] == 0 && !t.wasSubbed(num))
                ons.Add(num);
        }
        // each player coming on is paired with the one going off whose slot he takes, the rest in turn
        List<int> restOff = new List<int>(offs), restOn = new List<int>(ons);
        offs.Clear();
        ons.Clear();
        foreach (int off in restOff.ToArray())
        {
            int on = restOn.Find(o => p.lineUp[o] == t.slotOf(off));
            if (on != 0)
            {
                offs.Add(off);
                ons.Add(on);
                restOff.Remove(off);
                restOn.Remove(on);
            }
        }
        offs.AddRange(restOff);
        ons.AddRange(restOn);
        int n = Math.Min(Math.Min(offs.Count, ons.Count), Constants.CONST_MAX_NUM_SUBS - t.stats.sub.Count);
        for (int i = n; i < offs.Count && i < ons.Count; i++)
        {
            int s = p.lineUp[offs[i]];
            p.lineUp[offs[i]] = p.lineUp[ons[i]];
            p.lineUp[ons[i]] = s;
        }
        float clock = simTimeToMatchTime(time);
        for (int i = 0; i < n; i++)
        {
            cPlayer off = t.playerCache[offs[i]];
            cPlayer on = t.playerCache[ons[i]];
            t.stats.sub.Add(new cSub { playerOff = off.playerNum, playerOn = on.playerNum, time = clock });
            on.place(period == 1 && halfTimeRun ? new v3d(0f, TUNNEL_Y, 0f) : new v3d(0f, TOUCHLINE_Y - 1f, 0f));
            on.form = 6f;
            off.showNameOverride = true;
            on.showNameOverride = true;
            t.players[on.playerNum] = on;
            if (halfTimeRun && period == 1)
                t.players.Remove(off.playerNum);
            made.Add(new[] { off.playerNum, on.playerNum });
        }
        p.pending = false;
        t.tactics = p;
        t.pendingTactics = null;
        forceSub = false;
        return made;
    }

    /// <summary>
    /// Substitutions of a side the computer runs: up to three, around the hour, the most tired
    /// outfield player for the best fresh one on the bench.
    /// </summary>
    private void aiThink(float clock)
    {
        foreach (string side in new[] { "home", "away" })
        {
            cTeam t = teams[side];
            int done = aiSubsPlanned[side];
            if (t.isUser || t.pendingTactics != null || done >= 3 || t.stats.sub.Count >= Constants.CONST_MAX_NUM_SUBS)
                continue;
            if (clock / 60f < aiSubMinutes[side][done])
                continue;
            aiSubsPlanned[side] = done + 1;
            int off = 0;
            foreach (cPlayer p in t.players.Values)
            {
                if (t.slotOf(p.playerNum) != 1 && !t.wasSubbed(p.playerNum) && (off == 0 || p.fit < t.playerCache[off].fit))
                    off = p.playerNum;
            }
            if (off != 0 && t.playerCache[off].fit < 88f)
                aiSwap(t, off, false);
        }
    }

    private void aiInjurySub(cTeam t, int injured)
    {
        if (t.stats.sub.Count < Constants.CONST_MAX_NUM_SUBS)
            aiSwap(t, injured, t.slotOf(injured) == 1);
    }

    private void aiSwap(cTeam t, int off, bool keeper)
    {
        cTactics p = t.latestTactics();
        int best = 0;
        foreach (cPlayer c in t.playerCache.Values)
        {
            int num = c.playerNum;
            SeFixtureInfo.SePlayerInfo info = t.teamInfo.players[num];
            if (num >= p.lineUp.Length || p.lineUp[num] <= Constants.CONST_NUM_OUTFIELD_PLYS || info == null || info.id == 0 || t.wasSubbed(num) || t.stats.rcInfo[num] != 0)
                continue;
            if ((info.pos == 1) != keeper)
                continue;
            if (best == 0 || c.rating > t.playerCache[best].rating)
                best = num;
        }
        if (best == 0)
            return;
        cTactics next = p.copy();
        int s = next.lineUp[off];
        next.lineUp[off] = next.lineUp[best];
        next.lineUp[best] = s;
        next.pending = true;
        t.pendingTactics = next;
    }

    private void aiNewKeeper(cTeam t, int sentOff)
    {
        int stand = 0;
        foreach (cPlayer p in t.players.Values)
        {
            if (stand == 0 || p.rating < t.playerCache[stand].rating)
                stand = p.playerNum;
        }
        if (stand == 0)
            return;
        foreach (cTactics tc in new[] { t.tactics, t.pendingTactics })
        {
            if (tc == null)
                continue;
            int s = tc.lineUp[sentOff];
            tc.lineUp[sentOff] = tc.lineUp[stand];
            tc.lineUp[stand] = s;
        }
    }

    // ---- odds ----

    private float attackMod(string side)
    {
        return (1f + 0.05f * (orDefault(teams[side].tactics.inst.mentality, 3) - 3)) * (side == "home" ? 1.02f : 1f);
    }

    private float defenceMod(string side)
    {
        return (1f - 0.04f * (orDefault(teams[side].tactics.inst.mentality, 3) - 3)) * (side == "home" ? 1.02f : 1f);
    }

    private float pressMod(string side)
    {
        return 1f + 0.12f * (orDefault(teams[side].tactics.inst.pressingid, 2) - 2);
    }

    private float pShot(string A)
    {
        string D = other(A);
        float r = teams[A].lineStrength(3) * attackMod(A) / (teams[D].lineStrength(1) * defenceMod(D));
        return Mathf.Clamp(0.04f * r, 0.012f, 0.2f);
    }

    private float pIntercept(string A, bool finalThird)
    {
        string D = other(A);
        float r = finalThird
            ? teams[D].lineStrength(1) * defenceMod(D) / (teams[A].lineStrength(3) * attackMod(A))
            : teams[D].lineStrength(2) * defenceMod(D) / (teams[A].lineStrength(2) * attackMod(A));
        return Mathf.Clamp(0.13f * r * r * pressMod(D), 0.04f, 0.4f);
    }

    private float pFoul(string D)
    {
        float hard = 0.6f + 0.2f * (orDefault(teams[D].tactics.inst.tacklingstyle, 3) - 1);
        return 0.035f * hard * pressMod(D);
    }

    // ---- helpers ----

    private cPhase add(int state, float duration, int layout, string team, int kicker, int receiver, v3d ballTo)
    {
        cPhase prev = planned.Count > 0 ? planned[planned.Count - 1] : current;
        cPhase ph = new cPhase();
        ph.state = state;
        ph.start = planEnd();
        ph.duration = duration;
        ph.layout = layout;
        ph.team = team;
        ph.kicker = kicker;
        ph.receiver = receiver;
        ph.receiverTeam = team;
        ph.ball = ballTo ?? (prev != null ? prev.ball : new v3d(0f, 0f, 0f));
        after(ph, team, OPEN, ph.ball, receiver);
        planned.Add(ph);
        return ph;
    }

    private void after(cPhase ph, string team, int restart, v3d at, int carrier)
    {
        ph.afterTeam = team;
        ph.afterRestart = restart;
        ph.afterBall = at;
        ph.afterCarrier = carrier;
    }

    private void keepSituation(cPhase ph)
    {
        cPhase prev = planned.Count > 1 ? planned[planned.Count - 2] : current;
        after(ph, prev.afterTeam, prev.afterRestart, prev.afterBall, prev.afterCarrier);
    }

    private float planEnd()
    {
        if (planned.Count > 0)
        {
            cPhase last = planned[planned.Count - 1];
            return last.start + last.duration;
        }
        return time + timeTaken;
    }

    private void line(cPhase ph, string key, string side, int player, int player2, int tone, bool flashing, string side2 = null)
    {
        string name = side != null ? teams[side].teamInfo.name : null;
        string p1 = side != null && player != 0 ? nameOf(side, player) : null;
        string p2 = player2 != 0 ? nameOf(side2 ?? side, player2) : null;
        ph.onStart += () => commentary.add(time, key, side, name, p1, p2, tone, flashing);
    }

    /// <summary>
    /// Sets the next highlight window; level 1 is shown in every mode, 2 in extended and full,
    /// 3 only when the whole match is shown, 4 never.
    /// </summary>
    private void highlight(float start, float end, int level)
    {
        int shown = highlightMode == SeController.HIGHLIGHT_SHORT ? 1 : highlightMode == SeController.HIGHLIGHT_EXTENDED ? 2 : 3;
        if (level > shown)
            return;
        if (minorityReport.endTime >= shownUntil && start <= minorityReport.endTime + 4f)
            minorityReport.endTime = Mathf.Max(minorityReport.endTime, end);
        else
        {
            minorityReport.startTime = Mathf.Max(start, shownUntil + 0.01f);
            minorityReport.endTime = end;
        }
        minorityReport.hasChanges = true;
    }

    private void addForm(string side, int num, float delta)
    {
        cPlayer p;
        if (num != 0 && teams[side].playerCache.TryGetValue(num, out p) && p.form >= 0f)
            p.form = Mathf.Clamp(p.form + delta, 1f, 10f);
    }

    private string nameOf(string side, int num)
    {
        SeFixtureInfo.SePlayerInfo info = teams[side].teamInfo.players[num];
        return info != null ? info.surName : string.Empty;
    }

    /// <summary>
    /// The on-pitch player (keeper only when no one else is left) whose formation spot, with the
    /// ball at (fx, fy) of the side's frame, is nearest; now and then the second nearest.
    /// </summary>
    private int nearest(cTeam t, float fx, float fy, bool inPoss, int exclude)
    {
        int best = 0, second = 0;
        float bestD = float.MaxValue, secondD = float.MaxValue;
        foreach (cPlayer p in t.players.Values)
        {
            if (p.playerNum == exclude || (t.slotOf(p.playerNum) == 1 && t.players.Count > 1))
                continue;
            v3d s = formationSpot(t, p.playerNum, fx, fy, inPoss);
            float d = (s.vx - fx) * (s.vx - fx) + (s.vy - fy) * (s.vy - fy);
            if (d < bestD)
            {
                second = best;
                secondD = bestD;
                best = p.playerNum;
                bestD = d;
            }
            else if (d < secondD)
            {
                second = p.playerNum;
                secondD = d;
            }
        }
        return second != 0 && chance(0.3f) ? second : best;
    }

    private int pickShooter(cTeam t, int exclude)
    {
        float total = 0f;
        List<int> nums = new List<int>();
        List<float> weights = new List<float>();
        foreach (cPlayer p in t.players.Values)
        {
            int[] cell = t.cellOf(p.playerNum);
            if (p.playerNum == exclude || cell == null || cell[1] == 0)
                continue;
            float w = cell[1] >= 7 ? 5f : cell[1] == 6 ? 3f : cell[1] >= 4 ? 1.5f : 0.4f;
            float e = t.eff(p.playerNum) / 70f;
            w *= e * e;
            nums.Add(p.playerNum);
            weights.Add(w);
            total += w;
        }
        float r = rnd(0f, total);
        for (int i = 0; i < nums.Count; i++)
        {
            r -= weights[i];
            if (r <= 0f)
                return nums[i];
        }
        return nums.Count > 0 ? nums[nums.Count - 1] : 0;
    }

    private int role(cTeam t, int slot, float fx, float fy)
    {
        int num = t.onPitchInSlot(slot);
        return num != 0 && slot != 1 ? num : nearest(t, fx, fy, true, 0);
    }

    private float nextY(cTeam t, float fy)
    {
        switch (t.tactics.inst.attackingstyle)
        {
            case Constants.CONST_TACTICS_ATTACKINGSTYLE_BOTHFLANKS: return (chance(0.5f) ? 1f : -1f) * rnd(15f, 34f);
            case Constants.CONST_TACTICS_ATTACKINGSTYLE_LEFTFLANK: return rnd(10f, 34f);
            case Constants.CONST_TACTICS_ATTACKINGSTYLE_RIGHTFLANK: return rnd(-34f, -10f);
            case Constants.CONST_TACTICS_ATTACKINGSTYLE_MIDDLE: return rnd(-14f, 14f);
            default: return fy * 0.5f + rnd(-22f, 22f);
        }
    }

    private float dirOf(string side)
    {
        return (side == "home") == (period != 2) ? 1f : -1f;
    }

    private v3d world(string side, float fx, float fy, float z = 0f)
    {
        float dir = dirOf(side);
        return new v3d(dir * fx, dir * fy, z);
    }

    private static string other(string side)
    {
        return side == "home" ? "away" : "home";
    }

    private static int sideIx(string side)
    {
        return side == "home" ? 0 : 1;
    }

    private static int orDefault(int value, int otherwise)
    {
        return value > 0 ? value : otherwise;
    }

    private float rnd(float min, float max)
    {
        return min + (max - min) * rng.GetRand() / 32768f;
    }

    private bool chance(float p)
    {
        return rng.GetRand() < p * 32768f;
    }
}
