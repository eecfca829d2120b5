using System;

/// <summary>
/// One event (goal or card) of another match played at the same time, for the live scores in the
/// match scene.
/// </summary>
[Serializable]
public class LiveScoresOutput
{
    public int homeClubID;
    public int awayClubID;
    public string homeClubName;
    public string awayClubName;
    public int homeScore;
    public int awayScore;
    public int eventTime;
    public bool goalEvent;
    public bool HomeEvent;
    public string playerName;
    public int type;
}
