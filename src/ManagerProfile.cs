using System;
using System.Collections.Generic;

[Serializable]
public class ManagerProfile
{
    public const int MIN_CONFIDENCE = 0;
    public const int MAX_CONFIDENCE = 100;

    public int clubID;
    public string managerName;
    public int resultsConfidence = 50;
    public Dictionary<int, CareerEntry> CareerHistory = new Dictionary<int, CareerEntry>();

    /// <summary>
    /// The board's confidence in the results: its confidence from the matches
    /// (g_boardConfidencePercentage), raised or lowered by how far the club stands above or below
    /// the place its squad was expected to reach (one place is worth a hundredth of the table's
    /// size); from MIN_CONFIDENCE to MAX_CONFIDENCE.
    /// </summary>
    public void UpdateAllConfidence()
    {
        Game game = Game.instance;
        int clubId = game.ManagedClub[game.g_currUser].ClubID;
        League league = Helpers.GetLeagueFromSeason(Club.GetLeagueDataId(clubId));
        int position = Club.GetLeaguePosition(clubId);
        if (league == null || position == 0)
        {
            return;
        }
        int expected = 1;
        int rating = Club.GetTopFifteenTeamRating(clubId);
        for (int i = 0; i < league.NumClubs; i++)
        {
            if (league.ClubID[i] != clubId && Club.GetTopFifteenTeamRating(league.ClubID[i]) > rating)
            {
                expected++;
            }
        }
        int confidence = game.g_boardConfidencePercentage + (expected - position) * MAX_CONFIDENCE / league.NumClubs;
        resultsConfidence = Math.Max(MIN_CONFIDENCE, Math.Min(MAX_CONFIDENCE, confidence));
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
