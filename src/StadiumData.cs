/*
 * Serializable stadium record with a name and a capacity. Static helpers look stadiums up by id in
 * Game.instance.g_StadiumData.
 */
using System;
using System.Globalization;

[Serializable]
public class StadiumData
{
    public string Name = string.Empty;
    public int Capacity;

    /// <summary>
    /// Row layout: 0 stadium id, 1 capacity. The name pack gives Name.
    /// </summary>
    public StadiumData(string[] row)
    {
        // Parsed with the invariant culture, so reading the data doesn't depend on the device's
        // locale; a bad number throws. Name is left at its empty default.
        Capacity = int.Parse(row[1], CultureInfo.InvariantCulture);
    }

    public static string GetName(int stadiumId)
    {
        // An unknown id gives an empty name rather than throwing.
        return Game.instance.g_StadiumData.ContainsKey(stadiumId) ? Game.instance.g_StadiumData[stadiumId].Name : string.Empty;
    }

    public static int GetSize(int stadiumId)
    {
        // An unknown id gives capacity 0.
        return Game.instance.g_StadiumData.ContainsKey(stadiumId) ? Game.instance.g_StadiumData[stadiumId].Capacity : 0;
    }
}
