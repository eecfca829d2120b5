using System;
using System.Collections.Generic;

/// <summary>
/// A continental competition's winners by season ID. A season with no entry reads as 0 (no winner).
/// </summary>
[Serializable]
public class ContinentalSeasonLogDictionary
{
    public Dictionary<string, int> Winners = new Dictionary<string, int>();

    public int this[string seasonID]
    {
        get
        {
            int winner;
            return Winners.TryGetValue(seasonID, out winner) ? winner : 0;
        }
        set { Winners[seasonID] = value; }
    }

    public void Add(string seasonID, int winner)
    {
        Winners.Add(seasonID, winner);
    }

    public bool ContainsKey(string seasonID)
    {
        return Winners.ContainsKey(seasonID);
    }

    public int Count()
    {
        return Winners.Count;
    }

    public List<string> Keys()
    {
        return new List<string>(Winners.Keys);
    }
}
