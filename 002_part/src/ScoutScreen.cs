using System;
using UnityEngine;

/// <summary>
/// The scouting screen: the scouts, their reports and the scouting network.
/// </summary>
public class ScoutScreen : MonoBehaviour
{
    public enum screens
    {
        agenda = Constants.CONST_FACILITY_ACTIVITY_SCREEN
    }

    public static string GetLink(string searchId)
    {
        throw new NotImplementedException();
    }

    public static void ViewCountryScoutReport(string searchId)
    {
        throw new NotImplementedException();
    }

    public void switchScreens(int screen)
    {
        throw new NotImplementedException();
    }

    public void AddScout(int scoutId)
    {
        throw new NotImplementedException();
    }

    public void RemoveScouts()
    {
        throw new NotImplementedException();
    }

    public void SetScoutAvailable(int scoutId)
    {
        throw new NotImplementedException();
    }

    public void SetScoutOnAssignment(int scoutId, int reportId)
    {
        throw new NotImplementedException();
    }

    public void AddScoutReport(int reportId, ScoutAssignmentTypes type)
    {
        throw new NotImplementedException();
    }

    public void CompleteScoutReport(string searchId, ScoutAssignmentTypes type)
    {
        throw new NotImplementedException();
    }

    public void RemoveScoutReport(string searchId, ScoutAssignmentTypes type)
    {
        throw new NotImplementedException();
    }

    public void RemoveScoutReports()
    {
        throw new NotImplementedException();
    }

    public void RefreshScoutReportDurations()
    {
        throw new NotImplementedException();
    }

    public void DisplayError(ScoutAssignmentError error)
    {
        throw new NotImplementedException();
    }

    public void UpdateScoutBlobs()
    {
        throw new NotImplementedException();
    }
}
