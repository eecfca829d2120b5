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

    /// <summary>
    /// A domestic cup for a new season: every club of the association's leagues enters and the
    /// first round is drawn. Each round is one match.
    /// </summary>
    public static void Init(Season season, CupData cupData)
    {
        int associationID = cupData.AssociationID;
        Cup cup = season.GetCup(associationID, cupData.CompetitionID);
        if (cup == null)
        {
            cup = new Cup();
            season.Cups.Add(cup);
        }
        cup.AssocID = associationID;
        cup.CompetitionID = cupData.CompetitionID;
        cup.Name = cupData.Name;
        cup.LogoFilename = cupData.LogoFilename;
        cup.InCup = Association.GetClubList(associationID);
        cup.NumRounds = (int)Math.Ceiling(Math.Log(cup.InCup.Count) / Math.Log(2));
        cup.CurrentRound = 0;
        cup.DrawIsDue = false;
        cup.Turn = new List<Turn>();
        if (cup.NumRounds > 0)
        {
            DrawRound(season, cup, GetMainCupFirstRoundDate(associationID, cup.NumRounds));
        }
    }

    /// <summary>
    /// Draws the cup's next turn on date from the clubs still in it, in random order: as many
    /// clubs play as brings the number left down to a power of two, the others have a bye. Each
    /// tie is played at the first club drawn.
    /// </summary>
    private static void DrawRound(Season season, Cup cup, DateTime date)
    {
        cup.InCup.Shuffle();
        int roundsLeft = cup.NumRounds - cup.Turn.Count;
        int numTies = cup.InCup.Count - (1 << (roundsLeft - 1));

        Turn turn = new Turn();
        turn.Date = date;
        cup.Turn.Add(turn);
        for (int i = 0; i < numTies; i++)
        {
            Fixture fixture = new Fixture();
            fixture.countryid = cup.AssocID;
            fixture.competitiontype = CompetitionType.Cup;
            fixture.competitionid = cup.CompetitionID;
            fixture.clubid[0] = cup.InCup[2 * i];
            fixture.clubid[1] = cup.InCup[2 * i + 1];
            fixture.stadiumid = Club.GetStadiumDataID(fixture.clubid[0]);
            turn.Fixture.Add(fixture);
            season.Schedule.AddFixture(fixture, date);
        }
    }

    /// <summary>
    /// Cup rounds are Saturdays four weeks apart, counted back from the final, which falls on the
    /// Saturday that ends the top division's season when each cup round takes one weekend from it
    /// (first league round three weeks after the season start, one round a week, the winter break).
    /// The first round is at least a week after the first league round. Kick-off as on any Saturday.
    /// </summary>
    public static DateTime GetMainCupFirstRoundDate(int associationID, int numRounds)
    {
        LeagueData topDivision = Association.GetTopDivision(associationID);
        DateTime firstLeagueRound = Association.GetSeasonStartDate(associationID, Association.GetCurrentSeasonID(associationID)).AddDays(21);
        int weekends = (topDivision.NumTeams - 1) * topDivision.NumRounds + numRounds + Math.Min((int)topDivision.SeasonOneBreakLength, 8);
        DateTime final = firstLeagueRound.AddDays(7 * (weekends - 1));
        DateTime firstRound = final.AddDays(-28 * (numRounds - 1));
        if (firstRound <= firstLeagueRound)
        {
            firstRound = firstLeagueRound.AddDays(7);
        }
        return firstRound.Date.AddHours(Game.instance.g_season.Schedule.getCountryKickOffTime(associationID, firstRound.DayOfWeek));
    }

    public static DateTime GetMainCupNextRoundDate(DateTime previousRoundDate)
    {
        return previousRoundDate.AddDays(28);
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
