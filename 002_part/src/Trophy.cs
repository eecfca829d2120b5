using System;

[Serializable]
public class Trophy
{
    public static void AddToTrophyWinList(int clubId, int year, string competitionName, int competitionId)
    {
        throw new NotImplementedException();
    }
}
