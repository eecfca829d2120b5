using System;
using System.Collections.Generic;

[Serializable]
public class ManagerProfile
{
    public int clubID;
    public string managerName;
    public int resultsConfidence;
    public Dictionary<int, CareerEntry> CareerHistory = new Dictionary<int, CareerEntry>();

    public void UpdateAllConfidence()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The stored career history of a manager in g_ManagerData, or null when none was recorded.
    /// </summary>
    public static List<CareerEntry> GetCareerHistory(int managerId)
    {
        ManagerData manager;
        if (Game.instance.g_ManagerData.TryGetValue(managerId, out manager))
        {
            return manager.CareerHistory;
        }
        return null;
    }
}
