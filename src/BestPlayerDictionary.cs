/*
 * Forwards to the public List dictionary. Reading a missing key or adding an existing one throws,
 * while the indexer's setter adds or overwrites.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A month's best players, keyed by league.
/// </summary>
[Serializable]
public class BestPlayerDictionary
{
    public Dictionary<int, BestPlayer> List = new Dictionary<int, BestPlayer>();

    public BestPlayer this[int key]
    {
        get { return List[key]; }
        set { List[key] = value; }
    }

    public void Add(int key, BestPlayer player)
    {
        List.Add(key, player);
    }

    public bool ContainsKey(int key)
    {
        return List.ContainsKey(key);
    }

    /// <summary>
    /// A method, not a property like Dictionary.Count, so callers need parentheses.
    /// </summary>
    public int Count()
    {
        return List.Count;
    }
}
