/*
 * Holds one tournament group's clubs, table columns and turns of fixtures, and builds the group's
 * round-robin schedule. Init expects clubid to be filled in first. It maps fixture-array slots to
 * club ids, creates each turn's fixtures from Fixture.GetFixtureArray, and registers each fixture
 * with the international schedule.
 */
using System;
using System.Collections.Generic;

public class InterCupGroup
{
    public int numclubs;

    public int numturns;

    public int groupNum;

    public int round = 1;

    public List<int> clubid = new List<int>();

    public List<int> clubix = new List<int>();

    public List<int> gamespld = new List<int>();

    public List<int> gameswon = new List<int>();

    public List<int> gamesdrawn = new List<int>();

    public List<int> goalsfor = new List<int>();

    public List<int> goalsagainst = new List<int>();

    public List<string> form = new List<string>();

    public List<Turn> turn = new List<Turn>();

    /// <summary>
    /// Pre-sizes form to four entries and turn to six slots. Init writes into turn[j] instead of
    /// adding, so (numteams - 1) * numrounds must not exceed six; four teams over two rounds meets
    /// that exactly.
    /// </summary>
    public InterCupGroup()
    {
        for (int i = 0; i < 4; i++)
        {
            this.form.Add(string.Empty);
        }
        for (int j = 0; j < 6; j++)
        {
            this.turn.Add(new Turn());
        }
    }

    public static void Init(InterCupGroup group, int groupNum, int numrounds, int numteams, DateTime startdate)
    {
        List<int> slotOrder = Helpers.CreateRangedList(numteams);
        group.clubix = new List<int>(slotOrder);
        group.numclubs = numteams;
        List<int> slotClubIds = new List<int>(new int[numteams]);
        for (int i = 0; i < numteams; i++)
        {
            // clubix is the identity range here, so slotClubIds ends up a copy of clubid, mapping
            // fixture-array slot numbers to club ids.
            slotClubIds[group.clubix[i]] = group.clubid[i];
        }
        int[][][] fixtureArray = Fixture.GetFixtureArray(numteams, numrounds);
        // Four teams and two rounds give 3 * 2 = 6 turns, each holding 4 / 2 = 2 fixtures.
        int turnCount = (numteams - 1) * numrounds;
        int fixturesPerTurn = numteams / 2;
        DateTime dateTime = startdate.AddHours(20.0);
        for (int j = 0; j < turnCount; j++)
        {
            Turn turn = group.turn[j];
            turn.Date = dateTime;
            turn.Fixture = new List<Fixture>();
            for (int k = 0; k < fixturesPerTurn; k++)
            {
                Fixture fixture = new Fixture();
                turn.Fixture.Add(fixture);
                fixture.possession[0] = 0;
                fixture.possession[1] = 0;
                fixture.dateoffset = 0;
                fixture.competitiontype = Constants.CONST_COMPETITION_TYPE_WORLD_CUP;
                fixture.competitionid = 0;
                fixture.clubid[0] = slotClubIds[fixtureArray[j][k][0]];
                fixture.clubid[1] = slotClubIds[fixtureArray[j][k][1]];
                // The first fixture of each turn plays at the turn's date and the others two days
                // later. The first turn sits at startdate plus 20 hours, and each later turn is a
                // week after the one before.
                if (k == 0)
                {
                    fixture.Time = dateTime;
                }
                else
                {
                    fixture.Time = dateTime.AddDays(2.0);
                }
                fixture.stadiumid = Club.GetStadiumDataID(fixture.clubid[0]);
                InternationalGame.Instance.Schedule.AddFixture(fixture, fixture.Time);
            }
            dateTime = dateTime.AddDays(7.0);
        }
        group.numturns = turnCount;
        group.groupNum = groupNum;
    }
}
