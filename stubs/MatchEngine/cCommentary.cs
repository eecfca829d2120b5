// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Writes the commentary lines and keeps the sound data of the latest event for SeController.
/// A line is a translation key ("comm-..."), filled with {team}, {player} and {player2}; a key
/// missing from the translations falls back to the English text below. Lines take the colour of
/// the side they are about.
/// </summary>
public class cCommentary
{
    public cSoundData soundData = new cSoundData();

    private Color homeColour = Color.red;
    private Color awayColour = Color.blue;

    private readonly List<float> times = new List<float>();
    private readonly List<cCommentaryRes> lines = new List<cCommentaryRes>();

    internal const int TONE_TEAM = 0;
    internal const int TONE_NEUTRAL = 1;
    internal const int TONE_YELLOW = 2;
    internal const int TONE_RED = 3;

    private static readonly Dictionary<string, string> english = new Dictionary<string, string>
    {
        { "comm-kickoff", "{team} kick off" },
        { "comm-pass", "{player} finds {player2}" },
        { "comm-throw", "Throw-in to {team}" },
        { "comm-goalkick", "Goal kick to {team}" },
        { "comm-keeper", "{player} gathers the ball" },
        { "comm-corner", "Corner to {team}" },
        { "comm-cross", "{player} swings it into the box" },
        { "comm-freekick", "Free kick to {team}" },
        { "comm-intercept", "{player} cuts out the pass" },
        { "comm-tackle", "{player} wins the ball" },
        { "comm-out", "{player} puts it out of play" },
        { "comm-shot-miss", "{player} shoots... just wide!" },
        { "comm-shot-far", "{player} shoots well wide" },
        { "comm-save", "Saved! {player2} denies {player}" },
        { "comm-goal", "GOAL! {player} scores for {team}!" },
        { "comm-foul", "Foul by {player}" },
        { "comm-yellow", "Yellow card for {player}" },
        { "comm-red", "{player} is sent off!" },
        { "comm-injury", "{player} is down injured" },
        { "comm-penalty", "Penalty to {team}!" },
        { "comm-pen-goal", "GOAL! {player} scores the penalty!" },
        { "comm-pen-miss", "{player} misses the penalty!" },
        { "comm-sub", "{team} substitution: {player2} replaces {player}" },
        { "comm-tactics", "{team} change their tactics" },
        { "comm-halftime", "Half time" },
        { "comm-secondhalf", "The second half is under way" },
        { "comm-fulltime", "Full time" },
        { "comm-shootout", "{player} steps up for {team}" },
        { "comm-shootout-goal", "{player} scores!" },
        { "comm-shootout-miss", "{player} misses!" },
    };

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

    /// <summary>
    /// The newest line due by time when it has not been returned yet, else null (the bar keeps
    /// its line).
    /// </summary>
    public cCommentaryRes updateCommentary(float time)
    {
        int due = -1;
        while (due + 1 < times.Count && times[due + 1] <= time)
            due++;
        if (due < 0)
            return null;
        cCommentaryRes res = lines[due];
        times.RemoveRange(0, due + 1);
        lines.RemoveRange(0, due + 1);
        return res;
    }

    /// <summary>
    /// Drops the lines due after time (the debug replay plays those states again).
    /// </summary>
    internal void dropAfter(float time)
    {
        int keep = times.FindLastIndex(t => t <= time) + 1;
        times.RemoveRange(keep, times.Count - keep);
        lines.RemoveRange(keep, lines.Count - keep);
    }

    /// <summary>
    /// Adds a line at sim time. key null gives the empty line that hides the bar.
    /// </summary>
    internal void add(float time, string key, string side, string teamName, string player, string player2, int tone, bool flashing)
    {
        string text = string.Empty;
        if (key != null)
        {
            text = Translation.GetText(key);
            if (text == key && english.ContainsKey(key))
                text = english[key];
            text = Translation.TemplateReplace(text, new Dictionary<string, string>
            {
                { "team", teamName ?? string.Empty },
                { "player", player ?? string.Empty },
                { "player2", player2 ?? string.Empty }
            });
        }

        Color bg;
        switch (tone)
        {
            case TONE_YELLOW: bg = Color.yellow; break;
            case TONE_RED: bg = Color.red; break;
            case TONE_TEAM: bg = side == "away" ? awayColour : homeColour; break;
            default: bg = new Color(0.15f, 0.15f, 0.15f); break;
        }
        float lum = 0.299f * bg.r + 0.587f * bg.g + 0.114f * bg.b;
        cCommentaryRes res = new cCommentaryRes { text = text, flashing = flashing };
        res.colours[0] = bg;
        res.colours[1] = lum > 0.55f ? Color.black : Color.white;
        times.Add(time);
        lines.Add(res);
    }
}
