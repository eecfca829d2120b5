// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System.Collections.Generic;

/// <summary>
/// An engine state change handed to SeController.liveUpdate: the state code, the sim time it
/// happened at, and its details ("players", "goalType", "team", "playerNum").
/// </summary>
public class cState
{
    public int engineState;
    public float time;
    public Dictionary<string, object> engineStateInfo = new Dictionary<string, object>();
}
