using System;

/// <summary>
/// A side picked for a match: the club, its formation, and 18 lineup slots (11 on the pitch, then
/// the bench).
/// </summary>
[Serializable]
public class Team
{
    public int clubid;
    public int formationid;
    public int[] lineup = new int[18];

    public static void PickTeam(Team team, int formationID, DateTime date, int side, int competitionType, int competitionID, bool userPick)
    {
        throw new NotImplementedException();
    }

    public static void LoadTeam(Team team, short side, int clubID, DateTime date, bool neverSeenVideoAd, int homeFactor, int regain, int competitionType, int competitionID)
    {
        throw new NotImplementedException();
    }
}
