/*
 * A serializable wrapper around a list of best-team player entries; Add appends with no checks.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerForBestTeamList
{
    public List<PlayerForBestTeam> List = new List<PlayerForBestTeam>();

    public void Add(PlayerForBestTeam player)
    {
        List.Add(player);
    }
}
