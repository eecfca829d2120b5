using System;
using System.Collections.Generic;

/// <summary>
/// One group of a continental group stage. The per-club lists (gamespld, gameswon, goalsfor and
/// the rest) are indexed by position in clubid, not by club id; clubix is the table order.
/// </summary>
[Serializable]
public class CupGroup
{
    public int numclubs;
    public int numturns;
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
    /// clubid must be filled before this call. Builds a round robin of numrounds legs: turns a week
    /// apart from 20:00 on startdate, the first fixture of each turn on the turn date and the
    /// others two days later, each added to the season schedule.
    /// </summary>
    public static void Init(CupGroup group, int competitionID, int groupNum, int numrounds, int numteams, DateTime startdate)
    {
        group.clubix = Helpers.CreateRangedList(numteams);
        group.numclubs = numteams;
        group.form = new List<string>();
        group.gamespld = new List<int>();
        group.gameswon = new List<int>();
        group.gamesdrawn = new List<int>();
        group.goalsfor = new List<int>();
        group.goalsagainst = new List<int>();
        for (int i = 0; i < numteams; i++)
        {
            group.form.Add(string.Empty);
            group.gamespld.Add(0);
            group.gameswon.Add(0);
            group.gamesdrawn.Add(0);
            group.goalsfor.Add(0);
            group.goalsagainst.Add(0);
        }

        int[][][] fixtureArray = Fixture.GetFixtureArray(numteams, numrounds);
        int numTurns = (numteams - 1) * numrounds;
        int fixturesPerTurn = numteams / 2;
        DateTime dateTime = startdate.AddHours(20.0);
        group.turn = new List<Turn>();
        for (int j = 0; j < numTurns; j++)
        {
            Turn turn = new Turn();
            group.turn.Add(turn);
            turn.Date = dateTime;
            for (int k = 0; k < fixturesPerTurn; k++)
            {
                Fixture fixture = new Fixture();
                turn.Fixture.Add(fixture);
                fixture.dateoffset = 0;
                fixture.competitiontype = CompetitionType.Continental;
                fixture.competitionid = competitionID;
                fixture.clubid[0] = group.clubid[fixtureArray[j][k][0]];
                fixture.clubid[1] = group.clubid[fixtureArray[j][k][1]];
                fixture.Time = k == 0 ? dateTime : dateTime.AddDays(2.0);
                fixture.stadiumid = Club.GetStadiumDataID(fixture.clubid[0]);
                Game.instance.g_season.Schedule.AddFixture(fixture, fixture.Time);
            }
            dateTime = dateTime.AddDays(7.0);
        }
        group.numturns = numTurns;
    }
}
