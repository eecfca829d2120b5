using System;
using System.Collections.Generic;

/// <summary>
/// A competition's roll of honour (Game.g_trophies, keyed by the competition's name): the winner
/// of each year, the year a season ends.
/// </summary>
[Serializable]
public class Trophy
{
    public int CompetitionID;
    public Dictionary<int, int> WinList = new Dictionary<int, int>();

    public static void AddToTrophyWinList(int clubId, int year, string competitionName, int competitionId)
    {
        Trophy trophy;
        if (!Game.instance.g_trophies.TryGetValue(competitionName, out trophy))
        {
            trophy = new Trophy();
            trophy.CompetitionID = competitionId;
            Game.instance.g_trophies.Add(competitionName, trophy);
        }
        trophy.WinList[year] = clubId;
    }
}
