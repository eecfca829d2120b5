// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System;
using System.Collections.Generic;

/// <summary>
/// One planned engine state: its code and length, where the ball goes and who plays it, how the
/// players stand (layout), what happens when it starts (onStart: stats, commentary), and the
/// situation it leaves (after*), from which the next attack is planned.
/// </summary>
internal class cPhase
{
    internal int state;
    internal float start;
    internal float duration;
    internal int layout;
    internal string team;
    internal int kicker;
    internal int receiver;
    internal string receiverTeam;
    internal v3d ball;
    internal float lift;
    internal bool kick;
    internal v3d spot;
    internal int physio;
    internal int medic;
    internal int action;
    internal bool keep;
    internal List<int[]> subs;
    internal Action onStart;
    internal Dictionary<string, object> info = new Dictionary<string, object>();

    internal string afterTeam;
    internal int afterRestart;
    internal v3d afterBall;
    internal int afterCarrier;
}
