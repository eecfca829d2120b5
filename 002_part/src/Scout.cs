using System;
using System.Collections.Generic;

/// <summary>
/// A scout of the managed club, kept in Game.instance.g_Scouts by id. His reports are the entries
/// of Game.instance.g_ScoutingSearch whose staffid is his id.
/// </summary>
[Serializable]
public class Scout
{
    public int id;

    public static void Init()
    {
        throw new NotImplementedException();
    }

    public static int GetNumberOfScouts()
    {
        throw new NotImplementedException();
    }

    public static int CreateScout()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The index in g_ScoutingSearch of the report with this search id, or -1.
    /// </summary>
    public static int FindScoutReportById(string searchId)
    {
        return Game.instance.g_ScoutingSearch.FindIndex(ss => ss.searchid == searchId);
    }

    /// <summary>
    /// Days a scout needs for an assignment of this type on these targets.
    /// </summary>
    public static float GetTotalAssignmentDuration(int staffId, List<int> targets, ScoutAssignmentTypes type)
    {
        throw new NotImplementedException();
    }

    public string GetName()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The index in g_ScoutingSearch of this scout's running report, or -1 when he is idle.
    /// </summary>
    public int GetCurrentAssignmentIndex()
    {
        return Game.instance.g_ScoutingSearch.FindIndex(ss => ss.staffid == id && ss.dateend == DateTime.MaxValue);
    }

    public bool RecallScout(bool sendMessage)
    {
        throw new NotImplementedException();
    }

    public int CreateScoutReport(ScoutAssignmentTypes type, List<int> countries, bool[] scoutFor, List<int> positions, List<int> attributes)
    {
        throw new NotImplementedException();
    }

    public int CreatePlayerScoutReport(int playerId)
    {
        throw new NotImplementedException();
    }

    public int[] GetAvailableSearchContinents()
    {
        throw new NotImplementedException();
    }

    public void ProcessAssignment()
    {
        throw new NotImplementedException();
    }
}
