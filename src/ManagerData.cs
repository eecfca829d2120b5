using System;
using System.Collections.Generic;
using System.Globalization;

[Serializable]
public class ManagerData
{
    public int ManagerDataID;
    public string Forename = string.Empty;
    public string Surname = string.Empty;
    public int ClubID;
    public List<CareerEntry> CareerHistory;

    /// <summary>
    /// Row layout: 0 manager id, 1 forename, 2 surname, 3 club id; columns 4 to 9 (birth date in
    /// epoch seconds and five further values) are not read.
    /// </summary>
    public ManagerData(string[] row)
    {
        int.TryParse(row[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out ManagerDataID);
        Forename = row[1];
        Surname = row[2];
        int.TryParse(row[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out ClubID);
    }

    public static string GetName(int managerId)
    {
        ManagerData manager;
        if (!Game.instance.g_ManagerData.TryGetValue(managerId, out manager))
        {
            return string.Empty;
        }
        return (manager.Forename + " " + manager.Surname).Trim();
    }

    public static int GetClubID(int managerId)
    {
        ManagerData manager;
        return Game.instance.g_ManagerData.TryGetValue(managerId, out manager) ? manager.ClubID : 0;
    }
}
