using System;
using System.Collections.Generic;

/// <summary>
/// A team of the month or season: its picked players by group ("gk", "def", "mid", "forward").
/// </summary>
[Serializable]
public class BestTeamDictionary
{
    public Dictionary<string, PlayerForBestTeamList> List = new Dictionary<string, PlayerForBestTeamList>();

    public PlayerForBestTeamList this[string group]
    {
        get { return List[group]; }
    }

    public void Add(string group, PlayerForBestTeamList players)
    {
        List.Add(group, players);
    }
}
