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
    /// tie is played at the first club drawn. The user's club hears of its tie or its bye.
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

        int userClubID = Game.GetCurrentUserClubID();
        int userIndex = cup.InCup.IndexOf(userClubID);
        if (userClubID == 0 || userIndex == -1)
        {
            return;
        }
        int round = cup.Turn.Count;
        if (userIndex < 2 * numTies)
        {
            Fixture fixture = turn.Fixture[userIndex / 2];
            Messages.Add(Constants.CONST_MESSAGE_TYPE_CUP_DRAWN, fixture.clubid[0], cup.AssocID, cup.CompetitionID, round, fixture.clubid[1], cup.NumRounds);
        }
        else
        {
            Messages.Add(Constants.CONST_MESSAGE_TYPE_CUP_BYE_RECEIVED, userClubID, cup.AssocID, cup.CompetitionID, round + 1);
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

    /// <summary>
    /// The round after the last one is drawn (its date GetMainCupNextRoundDate of the last one's)
    /// from the clubs still in the cup.
    /// </summary>
    public static void DrawNextRound(int associationID, Season season, Cup cup)
    {
        cup.DrawIsDue = false;
        if (cup.InCup.Count < 2 || cup.Turn.Count >= cup.NumRounds)
        {
            return;
        }
        cup.CurrentRound++;
        DrawRound(season, cup, GetMainCupNextRoundDate(cup.Turn[cup.Turn.Count - 1].Date));
    }

    /// <summary>
    /// A tie is won on goals, then on penalties; a tie still level (no shoot-out recorded) goes to
    /// the user's club if it played, else to either side at random. The loser leaves the cup. When
    /// the round's last tie is in, the next draw is due; after the final the winner goes on the
    /// roll of honour. The user's club hears how it did; the final's result reaches the user's
    /// association.
    /// </summary>
    public static void PostFixture(Fixture fixture, DateTime fixtureTime, bool replay)
    {
        Cup cup = Game.instance.g_season.GetCup(fixture.countryid, fixture.competitionid);
        if (cup == null || !cup.InCup.Contains(fixture.clubid[0]) || !cup.InCup.Contains(fixture.clubid[1]))
        {
            return;
        }

        int userClubID = Game.GetCurrentUserClubID();
        int winner;
        if (fixture.score[0] != fixture.score[1])
        {
            winner = fixture.score[0] > fixture.score[1] ? 0 : 1;
        }
        else if (fixture.pen[0] != fixture.pen[1])
        {
            winner = fixture.pen[0] > fixture.pen[1] ? 0 : 1;
        }
        else if (Fixture.IsFixtureForClub(fixture, userClubID))
        {
            winner = fixture.clubid[0] == userClubID ? 0 : 1;
        }
        else
        {
            winner = Game.instance.Random.GetRand(0, 1);
        }
        int winnerID = fixture.clubid[winner];
        int loserID = fixture.clubid[1 - winner];
        cup.InCup.Remove(loserID);
        bool final = cup.InCup.Count == 1;

        if (userClubID != 0 && !Game.instance.g_loadingSaveGame)
        {
            if (winnerID == userClubID && final)
            {
                Messages.Add(Constants.CONST_MESSAGE_TYPE_CUP_FINAL_WON, userClubID, cup.AssocID, cup.CompetitionID, loserID, AwardPrizeMoney(userClubID, GetPrizeMoney()));
                AwardTrophy(fixture, 1);
            }
            else if (winnerID == userClubID)
            {
                Messages.Add(Constants.CONST_MESSAGE_TYPE_CUP_PROGRESS, userClubID, cup.AssocID, cup.CompetitionID, cup.CurrentRound + 2, cup.NumRounds, loserID);
            }
            else if (loserID == userClubID && final)
            {
                Messages.Add(Constants.CONST_MESSAGE_TYPE_CUP_FINAL_LOST, userClubID, cup.AssocID, cup.CompetitionID);
                AwardTrophy(fixture, 2);
            }
            else if (loserID == userClubID)
            {
                Messages.Add(Constants.CONST_MESSAGE_TYPE_CUP_KNOCKED_OUT, userClubID, cup.AssocID, cup.CompetitionID, winnerID);
            }
            else if (final && cup.AssocID == Club.GetAssociationID(userClubID))
            {
                Messages.Add(Constants.CONST_MESSAGE_TYPE_CUP_FINAL_RESULT, winnerID, loserID, cup.AssocID, cup.CompetitionID, fixture.stadiumid);
            }
        }

        if (final)
        {
            Trophy.AddToTrophyWinList(winnerID, Season.GetEndYear(Association.GetCurrentSeasonID(cup.AssocID)), Helpers.getCompetitionName(CompetitionType.Cup, cup.CompetitionID, cup.AssocID), cup.CompetitionID);
        }
        else if (cup.Turn[cup.Turn.Count - 1].Fixture.TrueForAll(f => f.possession[0] != 0))
        {
            cup.DrawIsDue = true;
        }
    }

    /// <summary>
    /// The user's club finished a final in place 1 (winners) or 2 (runners-up): a win is worth the
    /// manager a trophy's points.
    /// </summary>
    public static void AwardTrophy(Fixture fixture, int place)
    {
        if (place == 1)
        {
            Game.instance.AddManagerPoints(Constants.CONST_MANAGER_REWARD_WON_TROPHY);
        }
    }

    /// <summary>
    /// The prize for winning a domestic cup: PRIZEMONEY_PERC percent of the first continental
    /// prize.
    /// </summary>
    public static int GetPrizeMoney()
    {
        return Constants.CONST_CONTINENTAL_CUP_PRIZE_MONEY[0] / 100 * Constants.PRIZEMONEY_PERC;
    }

    /// <summary>
    /// Pays amount into the managed club's balance as other income when clubID is the managed club.
    /// </summary>
    public static int AwardPrizeMoney(int clubID, int amount)
    {
        ManagedClub managedClub = Game.GetCurrentUserClub(Game.instance.g_currUser);
        if (managedClub != null && managedClub.ClubID == clubID)
        {
            managedClub.Balance += amount;
            managedClub.BalanceSheet[managedClub.CurrentBalanceSheet].OtherIncome += amount;
        }
        return amount;
    }
}
