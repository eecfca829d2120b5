using System;
using System.Collections.Generic;

/// <summary>
/// A knockout competition: a domestic cup of an association (CompetitionID is its slot 0..3), or
/// the knockout stage of a continental competition. InCup holds the club ids still in it and Turn
/// one Turn per leg or round.
/// </summary>
[Serializable]
public class Cup
{
    public int NumRounds;
    public int CurrentRound;
    public List<int> InCup = new List<int>();
    public List<Turn> Turn = new List<Turn>();
    public bool DrawIsDue;
    public int CompetitionID;
    public int AssocID;
    public string Name;
    public string LogoFilename;

    public static bool Exists(int associationID, int competitionID)
    {
        return Game.instance.g_season.GetCup(associationID, competitionID) != null;
    }

    /// <summary>
    /// Adds the unplayed domestic-cup fixtures back to the schedule after a saved game has been
    /// loaded.
    /// </summary>
    public static void RefreshScheduleAfterGameLoad()
    {
        Schedule sch = Game.instance.g_season.Schedule;
        foreach (Cup cup in Game.instance.g_season.Cups)
        {
            foreach (Turn turn in cup.Turn)
            {
                foreach (Fixture fix in turn.Fixture)
                {
                    if (0 == fix.possession[0])
                    {
                        sch.AddFixture(fix, fix.Time, true);
                    }
                }
            }
        }
    }

    public static DateTime GetMainCupFirstRoundDate(int associationID, int numRounds)
    {
        throw new NotImplementedException();
    }

    public static DateTime GetMainCupNextRoundDate(DateTime previousRoundDate)
    {
        throw new NotImplementedException();
    }

    public static void DrawNextRound(int associationID, Season season, Cup cup)
    {
        throw new NotImplementedException();
    }

    public static void PostFixture(Fixture fixture, DateTime fixtureTime, bool replay)
    {
        throw new NotImplementedException();
    }

    public static void AwardTrophy(Fixture fixture, int place)
    {
        throw new NotImplementedException();
    }
}
