using System;
using System.Collections.Generic;

/// <summary>
/// A scout of the managed club, kept in Game.instance.g_Scouts by id, which is his staff id
/// (Staff). His reports are the entries of Game.instance.g_ScoutingSearch whose staffid is his id.
/// </summary>
[Serializable]
public class Scout
{
    public int id;

    /// <summary>
    /// A new career's scouting: no scouts, reports or scouted players, then as many scouts as the
    /// club may have.
    /// </summary>
    public static void Init()
    {
        Game game = Game.instance;
        foreach (int scoutId in game.g_Scouts.Keys)
        {
            game.g_staffdata.Remove(scoutId);
            game.g_staffdata_attributes.Remove(scoutId);
        }
        game.g_Scouts.Clear();
        game.g_ScoutingSearch.Clear();
        game.g_PlayersScouted.Clear();

        int numScouts = GetNumberOfScouts();
        for (int i = 0; i < numScouts; i++)
        {
            CreateScout();
        }
    }

    /// <summary>
    /// CONST_STAFF_MIN_SCOUTS plus one for each level of the "number of scouts" facility, at most
    /// CONST_STAFF_MAX_SCOUTS.
    /// </summary>
    public static int GetNumberOfScouts()
    {
        int level;
        Game.instance.FacilityLevels.TryGetValue(Constants.CONST_FACILITY_SCOUTING_NETWORK_NUMBER_SCOUTS, out level);
        return Math.Min(Constants.CONST_STAFF_MAX_SCOUTS, Constants.CONST_STAFF_MIN_SCOUTS + level);
    }

    /// <summary>
    /// Hires a new scout for the managed club (a member of staff of the scout type) and returns his id.
    /// </summary>
    public static int CreateScout()
    {
        int scoutId = Staff.CreateStaff(Constants.CONST_STAFF_TYPE_SCOUT, Staff.GetClubStaffLevel(), true);
        Scout scout = new Scout();
        scout.id = scoutId;
        Game.instance.g_Scouts[scoutId] = scout;
        return scoutId;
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
        return Staff.GetName(id);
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
