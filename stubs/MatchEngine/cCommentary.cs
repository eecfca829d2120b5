// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Writes the commentary lines and keeps the sound data of the latest event for SeController.
/// </summary>
public class cCommentary
{
    public cSoundData soundData = new cSoundData();

    private Color homeColour;
    private Color awayColour;

    /// <summary>
    /// The latest event for the sound: a new event is told by a new startTime. The ball vectors
    /// stay null while the event has no ball movement.
    /// </summary>
    public class cSoundData
    {
        public float startTime;
        public float endTime;
        public int engineState;
        public int prevEngineState;
        public int action;
        public int prevAction;
        public Dictionary<string, object> engineStateInfo = new Dictionary<string, object>();
        public v3d ballStartPos;
        public v3d ballEndPos;
        public v3d ballVel;
    }

    public void SetupHomeAwayColours(Color home, Color away)
    {
        homeColour = home;
        awayColour = away;
    }

    public cCommentaryRes updateCommentary(float time)
    {
        throw new NotImplementedException();
    }
}
