using System;
using System.Collections.Generic;

/// <summary>
/// The whole tournament: 32 clubs in 8 groups of four, then a knockout cup seeded from group
/// winners and runners-up.
/// </summary>
internal class InternationalComp
{
    public InternationalCompStatus Status;

    public string name = "World Cup";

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
    /// PopulateClubList must run before CreateGroups, which reads clubs by position. Calling this
    /// twice appends duplicate ids to clubs.
    /// </summary>
    public bool InitCompetition()
    {
        bool flag = true;
        this.PopulateClubList();
        this.CreateGroups();
        this.matchban = new Dictionary<int, int>();
        return flag;
    }

    public void PopulateClubList()
    {
        for (int i = 0; i < this.numclubs; i++)
        {
            this.clubs.Add(i);
        }
    }

    /// <summary>
    /// Clubs are dealt in order, four per group: group 0 gets clubs 0-3, group 1 gets 4-7 and so
    /// on. numclubs must be at least 4 * numgroups or clubs[num] throws.
    /// </summary>
    public void CreateGroups()
    {
        this.Status = InternationalCompStatus.GroupStage;
        List<List<int>> list = new List<List<int>>();
        for (int i = 0; i < this.numgroups; i++)
        {
            list.Add(new List<int>());
        }
        int num = 0;
        foreach (List<int> list2 in list)
        {
            int num2 = 0;
            while (num2 < 4)
            {
                list2.Add(this.clubs[num]);
                num++;
                num2++;
            }
        }
        // 32 / 8 = 4 teams per group. This must match the four clubs dealt above and the six turns
        // each InterCupGroup pre-allocates.
        int num3 = this.numclubs / this.numgroups;
        this.groups = new List<InterCupGroup>();
        for (int j = 0; j < list.Count; j++)
        {
            this.groups.Add(new InterCupGroup());
            this.groups[j].clubid = new List<int>();
            this.groups[j].clubid.AddRange(list[j]);
            DateTime startdate = new DateTime(2018, 6, 1);
            InterCupGroup.Init(this.groups[j], j, 2, num3, startdate);
        }
    }

    /// <summary>
    /// Tables are refreshed first so that clubix[0] and clubix[1] name each group's winner and
    /// runner-up after sorting.
    /// </summary>
    public void DrawCupFromGroups()
    {
        this.UpdateGroupLeagueTables();
        List<int> list = new List<int>();
        List<int> list2 = new List<int>();
        this.Status = InternationalCompStatus.CupStage;
        int count = this.groups.Count;
        for (int i = 0; i < this.numgroups; i++)
        {
            InterCupGroup interCupGroup = this.groups[i];
            list.Add(interCupGroup.clubid[interCupGroup.clubix[0]]);
            list2.Add(interCupGroup.clubid[interCupGroup.clubix[1]]);
        }
        // First knockout date: a week after the last group turn, at its hour (20:00).
        DateTime dateTime = this.groups[0].turn[this.groups[0].numturns - 1].Date.AddDays(7.0);
        this.cup = new InternationalCup();
        List<int> list3 = new List<int>();
        list3.AddRange(list);
        list3.AddRange(list2);
        this.cup.InCup = new List<int>(list3);
        this.cup.NumRounds = 2;
        List<int> clubids = new List<int>(list);
        List<int> clubids2 = new List<int>(list2);
        int num = list.Count;
        List<int> list4 = new List<int>();
        for (int j = 0; j < num; j++)
        {
            list4.Add(j);
        }
        this.cup.Turn = new List<Turn>();
        for (int num2 = 0; num2 < this.cup.NumRounds; num2++)
        {
            this.cup.Turn.Add(new Turn());
            this.cup.Turn[num2].Date = dateTime;
            List<Fixture> fixture = this.cup.Turn[num2].Fixture;
            int k = 0;
            int num3 = 0;
            while (k < num)
            {
                fixture.Add(new Fixture());
                Fixture fixture2 = fixture[k];
                // Runner-up of each group meets the winner of its paired neighbour: groups 0 and 1
                // cross, 2 and 3 cross, and so on. With 8 groups this gives 8 ties, and numgroups must
                // be even or list[num3 + 1] runs past the end.
                if (num2 == 0)
                {
                    int num4;
                    int num5;
                    if (num3 % 2 == 0)
                    {
                        num4 = list2[num3];
                        num5 = list[num3 + 1];
                    }
                    else
                    {
                        num4 = list2[num3];
                        num5 = list[num3 - 1];
                    }
                    int associationID = Club.GetAssociationID(num4);
                    int associationID2 = Club.GetAssociationID(num5);
                    int num6 = clubids2.IndexOf(num4);
                    int num7 = clubids.IndexOf(num5);
                    fixture2.clubid[0] = num4;
                    fixture2.clubid[1] = num5;
                    list4.RemoveAt(0);
                    num3++;
                }
                else
                {
                    fixture2.clubid[0] = this.cup.Turn[0].Fixture[k].clubid[1];
                    fixture2.clubid[1] = this.cup.Turn[0].Fixture[k].clubid[0];
                }
                fixture2.competitiontype = 4;
                fixture2.competitionid = 0;
                fixture2.stadiumid = Club.GetStadiumDataID(fixture2.clubid[0]);
                fixture2.Time = dateTime;
                int associationID3 = Club.GetAssociationID(fixture2.clubid[0]);
                int associationID4 = Club.GetAssociationID(fixture2.clubid[1]);
                InternationalGame.Instance.Schedule.AddFixture(fixture2, fixture2.Time);
                InternationalGame.Instance.Schedule.RescheduleLeagueFixtureIfRequired(fixture2.clubid[0], fixture2.Time);
                k++;
            }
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
        int num = currentturnid + 1;
        // Two clubs left means the final: no shuffle, played eight days after the previous round
        // at stadium 1.
        if (this.cup.InCup.Count == 2)
        {
            this.cup.Turn.Add(new Turn());
            this.cup.Turn[num].Date = this.cup.Turn[num - 1].Date.AddDays(8.0);
            this.cup.Turn[num].Fixture.Add(new Fixture());
            this.cup.Turn[num].Fixture[0].clubid[0] = this.cup.InCup[0];
            this.cup.Turn[num].Fixture[0].clubid[1] = this.cup.InCup[1];
            this.cup.Turn[num].Fixture[0].dateoffset = 0;
            this.cup.Turn[num].Fixture[0].competitiontype = 4;
            this.cup.Turn[num].Fixture[0].competitionid = 0;
            this.cup.Turn[num].Fixture[0].stadiumid = 1;
            InternationalGame.Instance.Schedule.AddFixture(this.cup.Turn[num].Fixture[0], this.cup.Turn[num].Date);
            this.Status = InternationalCompStatus.CupStage;
            this.cup.CurrentRound++;
        }
        else
        {
            // Other rounds shuffle the survivors and pair them in order, (0,1), (2,3) and so on.
            // An odd count leaves the last club unpaired.
            this.cup.InCup.Shuffle<int>();
            this.cup.Turn.Add(new Turn());
            this.cup.Turn[num].Date = this.cup.Turn[num - 1].Date.AddMonths(1);
            this.cup.Turn[num].Date = Helpers.GetNthDayOfMonth(2, DayOfWeek.Wednesday, this.cup.Turn[num].Date.Month, this.cup.Turn[num].Date.Year).AddHours(20.0).AddDays(-1.0);
            int num2 = this.cup.InCup.Count / 2;
            int i = 0;
            int num3 = 0;
            while (i < num2)
            {
                this.cup.Turn[num].Fixture.Add(new Fixture());
                this.cup.Turn[num].Fixture[i].clubid[0] = this.cup.InCup[num3++];
                this.cup.Turn[num].Fixture[i].clubid[1] = this.cup.InCup[num3];
                this.cup.Turn[num].Fixture[i].stadiumid = Club.GetStadiumDataID(this.cup.Turn[num].Fixture[i].clubid[0]);
                this.cup.Turn[num].Fixture[i].dateoffset = 0;
                this.cup.Turn[num].Fixture[i].competitiontype = 4;
                this.cup.Turn[num].Fixture[i].competitionid = 0;
                int associationID = Club.GetAssociationID(this.cup.Turn[num].Fixture[i].clubid[0]);
                int associationID2 = Club.GetAssociationID(this.cup.Turn[num].Fixture[i].clubid[1]);
                InternationalGame.Instance.Schedule.AddFixture(this.cup.Turn[num].Fixture[i], this.cup.Turn[num].Date);
                i++;
                num3++;
            }
            this.Status = InternationalCompStatus.CupStage;
            this.cup.CurrentRound++;
        }
        InternationalGame.Instance.Random.SetSeed(seed);
    }

    /// <summary>
    /// Rebuilds every table from scratch out of the played fixtures, so it can be called any number
    /// of times without double counting.
    /// </summary>
    public void UpdateGroupLeagueTables()
    {
        int count = this.groups.Count;
        for (int i = 0; i < count; i++)
        {
            InterCupGroup interCupGroup = this.groups[i];
            int num = interCupGroup.numclubs;
            interCupGroup.gamespld = new List<int>();
            interCupGroup.goalsfor = new List<int>();
            interCupGroup.goalsagainst = new List<int>();
            interCupGroup.gameswon = new List<int>();
            interCupGroup.gamesdrawn = new List<int>();
            for (int j = 0; j < num; j++)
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
            InterCupGroup interCupGroup2 = this.groups[k];
            int num2 = interCupGroup2.numclubs;
            interCupGroup2.form = new List<string>();
            for (int l = 0; l < num2; l++)
            {
                interCupGroup2.form.Add(string.Empty);
            }
            for (int m = 0; m < interCupGroup2.numturns; m++)
            {
                Turn turn = interCupGroup2.turn[m];
                for (int n = 0; n < turn.NumFixtures; n++)
                {
                    Fixture fixture = turn.Fixture[n];
                    // A non-zero possession value marks a fixture as played. Init sets it to 0 for
                    // unplayed games.
                    if (fixture.possession[0] != 0)
                    {
                        int clubID = fixture.clubid[0];
                        int clubID2 = fixture.clubid[1];
                        int num3 = fixture.score[0];
                        int num4 = fixture.score[1];
                        num2 = interCupGroup2.numclubs;
                        for (int num5 = 0; num5 < num2; num5++)
                        {
                            if (interCupGroup2.clubid[num5] == clubID)
                            {
                                interCupGroup2.gamespld[num5]++;
                                interCupGroup2.goalsfor[num5] += num3;
                                interCupGroup2.goalsagainst[num5] += num4;
                                if (num3 > num4)
                                {
                                    interCupGroup2.gameswon[num5]++;
                                    interCupGroup2.form[num5] += Translation.GetText("w");
                                }
                                else if (num4 == num3)
                                {
                                    interCupGroup2.gamesdrawn[num5]++;
                                    interCupGroup2.form[num5] += Translation.GetText("d");
                                }
                                else
                                {
                                    interCupGroup2.form[num5] += Translation.GetText("l");
                                }
                            }
                            else if (interCupGroup2.clubid[num5] == clubID2)
                            {
                                interCupGroup2.gamespld[num5]++;
                                interCupGroup2.goalsfor[num5] += num4;
                                interCupGroup2.goalsagainst[num5] += num3;
                                if (num4 > num3)
                                {
                                    interCupGroup2.gameswon[num5]++;
                                    interCupGroup2.form[num5] += Translation.GetText("w");
                                }
                                else if (num3 == num4)
                                {
                                    interCupGroup2.gamesdrawn[num5]++;
                                    interCupGroup2.form[num5] += Translation.GetText("d");
                                }
                                else
                                {
                                    interCupGroup2.form[num5] += Translation.GetText("l");
                                }
                            }
                        }
                    }
                }
            }
            // Sorting reorders clubix, which DrawCupFromGroups reads for the top two.
            Helpers.SortLeagueTables(interCupGroup2);
        }
    }
}
