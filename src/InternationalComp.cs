/*
 * Runs an international tournament from its group stage to the knockout draws. InitCompetition
 * fills clubs with ids 0 to numclubs - 1, deals them into groups of four, and has each group
 * schedule its matches. DrawCupFromGroups rebuilds the group tables, takes two clubs from each
 * group and sets up a two-leg round of crossed ties. DrawNextRound later adds one turn at a time,
 * drawn from the clubs in cup.InCup. Status becomes GroupStage in CreateGroups and CupStage once
 * any cup turn is drawn.
 */
using System;
using System.Collections.Generic;

internal class InternationalComp
{
    public InternationalCompStatus Status;

    public string name = "World Cup";

    /// <summary>
    /// numclubs / numgroups gives the teams per group. The defaults, 32 and 8, give 4, which
    /// matches the four clubs CreateGroups deals to each group.
    /// </summary>
    public int numclubs = 32;

    public List<int> clubs = new List<int>();

    public List<int> stadiums = new List<int>();

    public List<InterCupGroup> groups = new List<InterCupGroup>();

    public int numgroups = 8;

    public InternationalCup cup = new InternationalCup();

    public Dictionary<int, int> matchban = new Dictionary<int, int>();

    public InternationalComp()
    {
    }

    /// <summary>
    /// Order matters here: CreateGroups reads clubs, so PopulateClubList has to run first. The
    /// method always returns true.
    /// </summary>
    public bool InitCompetition()
    {
        bool success = true;
        this.PopulateClubList();
        this.CreateGroups();
        this.matchban = new Dictionary<int, int>();
        return success;
    }

    /// <summary>
    /// Appends without clearing the list, so a second call leaves 2 * numclubs ids. CreateGroups
    /// would still deal only the first 4 * numgroups of them.
    /// </summary>
    public void PopulateClubList()
    {
        for (int i = 0; i < this.numclubs; i++)
        {
            this.clubs.Add(i);
        }
    }

    /// <summary>
    /// Clubs are dealt in order, four per group: group 0 gets clubs 0-3, group 1 gets 4-7 and so
    /// on. numclubs must be at least 4 * numgroups or clubs[clubIndex] throws.
    /// </summary>
    public void CreateGroups()
    {
        this.Status = InternationalCompStatus.GroupStage;
        List<List<int>> groupClubLists = new List<List<int>>();
        for (int i = 0; i < this.numgroups; i++)
        {
            groupClubLists.Add(new List<int>());
        }
        int clubIndex = 0;
        foreach (List<int> groupClubList in groupClubLists)
        {
            int slotInGroup = 0;
            while (slotInGroup < 4)
            {
                groupClubList.Add(this.clubs[clubIndex]);
                clubIndex++;
                slotInGroup++;
            }
        }
        // With 32 clubs and 8 groups this is 4. Init with 2 rounds then needs 6 turns, which is
        // exactly the six that InterCupGroup preallocates.
        int teamsPerGroup = this.numclubs / this.numgroups;
        this.groups = new List<InterCupGroup>();
        for (int j = 0; j < groupClubLists.Count; j++)
        {
            this.groups.Add(new InterCupGroup());
            this.groups[j].clubid = new List<int>();
            this.groups[j].clubid.AddRange(groupClubLists[j]);
            // Every group gets the same start date, so turns with the same number fall on the same
            // days in every group.
            DateTime startdate = new DateTime(2018, 6, 1);
            InterCupGroup.Init(this.groups[j], j, 2, teamsPerGroup, startdate);
        }
    }

    public void DrawCupFromGroups()
    {
        // The tables are rebuilt and sorted first. Each group's winner and runner-up are then read
        // through clubix[0] and clubix[1].
        this.UpdateGroupLeagueTables();
        List<int> groupWinners = new List<int>();
        List<int> runnersUp = new List<int>();
        this.Status = InternationalCompStatus.CupStage;
        for (int i = 0; i < this.numgroups; i++)
        {
            InterCupGroup interCupGroup = this.groups[i];
            groupWinners.Add(interCupGroup.clubid[interCupGroup.clubix[0]]);
            runnersUp.Add(interCupGroup.clubid[interCupGroup.clubix[1]]);
        }
        // First knockout date: a week after the last group turn, at its hour (20:00).
        DateTime dateTime = this.groups[0].turn[this.groups[0].numturns - 1].Date.AddDays(7.0);
        this.cup = new InternationalCup();
        List<int> cupClubs = new List<int>();
        // InCup lists the group winners first and the runners-up after them, which is 16 clubs
        // with the defaults.
        cupClubs.AddRange(groupWinners);
        cupClubs.AddRange(runnersUp);
        this.cup.InCup = new List<int>(cupClubs);
        // The two rounds here are the two legs of the same ties, not two separate knockout rounds.
        this.cup.NumRounds = 2;
        int tieCount = groupWinners.Count;
        List<int> slotsToDraw = new List<int>();
        for (int j = 0; j < tieCount; j++)
        {
            slotsToDraw.Add(j);
        }
        this.cup.Turn = new List<Turn>();
        for (int round = 0; round < this.cup.NumRounds; round++)
        {
            this.cup.Turn.Add(new Turn());
            this.cup.Turn[round].Date = dateTime;
            List<Fixture> turnFixtures = this.cup.Turn[round].Fixture;
            int k = 0;
            int groupIndex = 0;
            while (k < tieCount)
            {
                turnFixtures.Add(new Fixture());
                Fixture cupFixture = turnFixtures[k];
                // Runner-up of each group meets the winner of its paired neighbour: groups 0 and 1
                // cross, 2 and 3 cross, and so on. With 8 groups this gives 8 ties, and numgroups must
                // be even or groupWinners[groupIndex + 1] runs past the end.
                if (round == 0)
                {
                    int homeClubId;
                    int awayClubId;
                    if (groupIndex % 2 == 0)
                    {
                        homeClubId = runnersUp[groupIndex];
                        awayClubId = groupWinners[groupIndex + 1];
                    }
                    else
                    {
                        homeClubId = runnersUp[groupIndex];
                        awayClubId = groupWinners[groupIndex - 1];
                    }
                    cupFixture.clubid[0] = homeClubId;
                    cupFixture.clubid[1] = awayClubId;
                    slotsToDraw.RemoveAt(0);
                    groupIndex++;
                }
                else
                {
                    // The second leg reverses the venue: fixture k's home and away clubs are the
                    // first leg's away and home clubs. Because the stadium is taken from
                    // clubid[0], the stadium changes too.
                    cupFixture.clubid[0] = this.cup.Turn[0].Fixture[k].clubid[1];
                    cupFixture.clubid[1] = this.cup.Turn[0].Fixture[k].clubid[0];
                }
                cupFixture.competitiontype = Constants.CONST_COMPETITION_TYPE_WORLD_CUP;
                cupFixture.competitionid = 0;
                cupFixture.stadiumid = Club.GetStadiumDataID(cupFixture.clubid[0]);
                cupFixture.Time = dateTime;
                InternationalGame.Instance.Schedule.AddFixture(cupFixture, cupFixture.Time);
                // Only the home club id is passed on for rescheduling at this fixture's time.
                InternationalGame.Instance.Schedule.RescheduleLeagueFixtureIfRequired(cupFixture.clubid[0], cupFixture.Time);
                k++;
            }
            // The second leg falls 14 days after the first, and all ties within a leg share one
            // kickoff time.
            dateTime = dateTime.AddDays(14.0);
        }
    }

    /// <summary>
    /// The shared random generator is reseeded with the turn id, so the same turn always draws the
    /// same way, and its seed is restored at the end.
    /// </summary>
    public void DrawNextRound(int currentturnid)
    {
        int seed = InternationalGame.Instance.Random.GetSeed();
        InternationalGame.Instance.Random.SetSeed(currentturnid);
        // cup.Turn[nextTurnId] below refers to the turn appended just before it. That only works
        // if cup.Turn holds exactly currentturnid + 1 turns when this method is called.
        int nextTurnId = currentturnid + 1;
        // Two clubs left means a single fixture eight days after the previous turn. InCup[0] is
        // the home side and the stadium id is fixed at 1.
        if (this.cup.InCup.Count == 2)
        {
            this.cup.Turn.Add(new Turn());
            this.cup.Turn[nextTurnId].Date = this.cup.Turn[nextTurnId - 1].Date.AddDays(8.0);
            this.cup.Turn[nextTurnId].Fixture.Add(new Fixture());
            this.cup.Turn[nextTurnId].Fixture[0].clubid[0] = this.cup.InCup[0];
            this.cup.Turn[nextTurnId].Fixture[0].clubid[1] = this.cup.InCup[1];
            this.cup.Turn[nextTurnId].Fixture[0].dateoffset = 0;
            this.cup.Turn[nextTurnId].Fixture[0].competitiontype = Constants.CONST_COMPETITION_TYPE_WORLD_CUP;
            this.cup.Turn[nextTurnId].Fixture[0].competitionid = 0;
            this.cup.Turn[nextTurnId].Fixture[0].stadiumid = 1;
            InternationalGame.Instance.Schedule.AddFixture(this.cup.Turn[nextTurnId].Fixture[0], this.cup.Turn[nextTurnId].Date);
            this.Status = InternationalCompStatus.CupStage;
            this.cup.CurrentRound++;
        }
        else
        {
            // Shuffle draws from the reseeded generator, so the pairings depend only on the turn
            // id and the order InCup had before the call.
            this.cup.InCup.Shuffle<int>();
            this.cup.Turn.Add(new Turn());
            this.cup.Turn[nextTurnId].Date = this.cup.Turn[nextTurnId - 1].Date.AddMonths(1);
            // The date is built from the month after the previous turn: the second Wednesday of
            // that month, moved to 20:00, then one day earlier.
            this.cup.Turn[nextTurnId].Date = Helpers.GetNthDayOfMonth(2, DayOfWeek.Wednesday, this.cup.Turn[nextTurnId].Date.Month, this.cup.Turn[nextTurnId].Date.Year).AddHours(20.0).AddDays(-1.0);
            // Consecutive clubs from the shuffled list are paired, so with 8 clubs the fixtures
            // are InCup pairs (0,1), (2,3), (4,5) and (6,7). With an odd count, integer division
            // leaves the last club without a fixture; 7 clubs give 3 fixtures and InCup[6] is
            // unused.
            int fixtureCount = this.cup.InCup.Count / 2;
            int i = 0;
            int inCupIndex = 0;
            while (i < fixtureCount)
            {
                this.cup.Turn[nextTurnId].Fixture.Add(new Fixture());
                this.cup.Turn[nextTurnId].Fixture[i].clubid[0] = this.cup.InCup[inCupIndex++];
                this.cup.Turn[nextTurnId].Fixture[i].clubid[1] = this.cup.InCup[inCupIndex];
                this.cup.Turn[nextTurnId].Fixture[i].stadiumid = Club.GetStadiumDataID(this.cup.Turn[nextTurnId].Fixture[i].clubid[0]);
                this.cup.Turn[nextTurnId].Fixture[i].dateoffset = 0;
                this.cup.Turn[nextTurnId].Fixture[i].competitiontype = Constants.CONST_COMPETITION_TYPE_WORLD_CUP;
                this.cup.Turn[nextTurnId].Fixture[i].competitionid = 0;
                InternationalGame.Instance.Schedule.AddFixture(this.cup.Turn[nextTurnId].Fixture[i], this.cup.Turn[nextTurnId].Date);
                i++;
                inCupIndex++;
            }
            this.Status = InternationalCompStatus.CupStage;
            this.cup.CurrentRound++;
        }
        InternationalGame.Instance.Random.SetSeed(seed);
    }

    /// <summary>
    /// Rebuilds every group's table from its fixtures and then sorts it. Each call recreates
    /// played, goals, won, drawn and form as fresh lists of numclubs entries, so calling it again
    /// never counts a match twice.
    /// </summary>
    public void UpdateGroupLeagueTables()
    {
        int count = this.groups.Count;
        for (int i = 0; i < count; i++)
        {
            InterCupGroup interCupGroup = this.groups[i];
            int clubCount = interCupGroup.numclubs;
            interCupGroup.gamespld = new List<int>();
            interCupGroup.goalsfor = new List<int>();
            interCupGroup.goalsagainst = new List<int>();
            interCupGroup.gameswon = new List<int>();
            interCupGroup.gamesdrawn = new List<int>();
            for (int j = 0; j < clubCount; j++)
            {
                interCupGroup.gamespld.Add(0);
                interCupGroup.goalsfor.Add(0);
                interCupGroup.goalsagainst.Add(0);
                interCupGroup.gameswon.Add(0);
                interCupGroup.gamesdrawn.Add(0);
            }
        }
        for (int k = 0; k < count; k++)
        {
            InterCupGroup interCupGroup = this.groups[k];
            int clubCount = interCupGroup.numclubs;
            interCupGroup.form = new List<string>();
            for (int l = 0; l < clubCount; l++)
            {
                interCupGroup.form.Add(string.Empty);
            }
            for (int m = 0; m < interCupGroup.numturns; m++)
            {
                Turn turn = interCupGroup.turn[m];
                for (int n = 0; n < turn.NumFixtures; n++)
                {
                    Fixture fixture = turn.Fixture[n];
                    // Only fixtures whose possession[0] is nonzero are counted. Init sets it to 0,
                    // so a fixture stays out of the table until something else changes that value.
                    if (fixture.possession[0] != 0)
                    {
                        int homeClubId = fixture.clubid[0];
                        int awayClubId = fixture.clubid[1];
                        int homeGoals = fixture.score[0];
                        int awayGoals = fixture.score[1];
                        clubCount = interCupGroup.numclubs;
                        // Rows are found by scanning clubid for the fixture's two club ids, and an
                        // id that is not in this group adds nothing.
                        for (int clubIndex = 0; clubIndex < clubCount; clubIndex++)
                        {
                            if (interCupGroup.clubid[clubIndex] == homeClubId)
                            {
                                interCupGroup.gamespld[clubIndex]++;
                                interCupGroup.goalsfor[clubIndex] += homeGoals;
                                interCupGroup.goalsagainst[clubIndex] += awayGoals;
                                // Example: a home win of 2-1 gives the home row one win, 2 goals
                                // for and 1 against, plus the translated w. The away row below
                                // gets 1 for, 2 against and l. Losses are not stored; they follow
                                // from played minus won minus drawn.
                                if (homeGoals > awayGoals)
                                {
                                    interCupGroup.gameswon[clubIndex]++;
                                    // Form grows by one translated letter per counted match, in
                                    // turn and fixture order.
                                    interCupGroup.form[clubIndex] += Translation.GetText("w");
                                }
                                else if (awayGoals == homeGoals)
                                {
                                    interCupGroup.gamesdrawn[clubIndex]++;
                                    interCupGroup.form[clubIndex] += Translation.GetText("d");
                                }
                                else
                                {
                                    interCupGroup.form[clubIndex] += Translation.GetText("l");
                                }
                            }
                            else if (interCupGroup.clubid[clubIndex] == awayClubId)
                            {
                                interCupGroup.gamespld[clubIndex]++;
                                interCupGroup.goalsfor[clubIndex] += awayGoals;
                                interCupGroup.goalsagainst[clubIndex] += homeGoals;
                                if (awayGoals > homeGoals)
                                {
                                    interCupGroup.gameswon[clubIndex]++;
                                    interCupGroup.form[clubIndex] += Translation.GetText("w");
                                }
                                else if (homeGoals == awayGoals)
                                {
                                    interCupGroup.gamesdrawn[clubIndex]++;
                                    interCupGroup.form[clubIndex] += Translation.GetText("d");
                                }
                                else
                                {
                                    interCupGroup.form[clubIndex] += Translation.GetText("l");
                                }
                            }
                        }
                    }
                }
            }
            // Sorting runs only after all of this group's fixtures have been counted.
            Helpers.SortLeagueTables(interCupGroup);
        }
    }
}
