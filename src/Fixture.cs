/*
 * One match record: two-slot arrays for the clubs, possession, score and penalties, 18-slot arrays
 * of player ids and performances for each team, and lists of match events. The static helpers test
 * a fixture's competition type, whether a club plays in it, and whether the clubs are rivals.
 * GetFixtureArray builds a round-robin schedule of slot indexes, which callers map to real clubs.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Fixture
{
    public int[] clubid = new int[2];
    public int[] possession = new int[2];
    public int[] score = new int[2];
    public int[] pen = new int[2];
    public int countryid;
    public int dateoffset;
    public int competitiontype;
    public int competitionid;
    public int stadiumid;
    public int attendance;
    public DateTime Time;
    public int[] tm1_playerid = new int[18];
    public int[] tm2_playerid = new int[18];
    public int[] tm1_performance = new int[18];
    public int[] tm2_performance = new int[18];
    public List<Injury> injury = new List<Injury>();
    public List<GameEvent> red = new List<GameEvent>();
    public List<GameEvent> yellow = new List<GameEvent>();
    public List<Sub> sub = new List<Sub>();
    public List<Assist> assist = new List<Assist>();
    public List<Goal> goal = new List<Goal>();

    public static bool IsLeague(Fixture fixture)
    {
        return fixture.competitiontype == CompetitionType.League;
    }

    public static bool IsFixtureForClub(Fixture fixture, int clubID)
    {
        return fixture.clubid[0] == clubID || fixture.clubid[1] == clubID;
    }

    public static bool IsBigMatch(Fixture fixture)
    {
        // The club ids are narrowed to short for the rivalry check.
        return Club.AreRivals((short)fixture.clubid[0], (short)fixture.clubid[1]);
    }

    /// <summary>
    /// Round robin by the circle method: [turn][match][0 = home slot, 1 = away slot]. Each leg has
    /// numTeams - 1 turns of numTeams / 2 matches; every other leg swaps home and away.
    /// </summary>
    public static int[][][] GetFixtureArray(int numTeams, int numRounds)
    {
        // The pairing takes numTeams as even: slot numTeams - 1 stays fixed while the others
        // rotate. With 4 teams there are 3 turns of 2 matches per leg: [3,0] [2,1], then [1,3]
        // [0,2], then [3,2] [1,0], which covers all six pairs once.
        int turnsPerLeg = numTeams - 1;
        int matchesPerTurn = numTeams / 2;
        int[][][] fixtures = new int[turnsPerLeg * numRounds][][];

        for (int leg = 0; leg < numRounds; leg++)
        {
            for (int t = 0; t < turnsPerLeg; t++)
            {
                int[][] turn = new int[matchesPerTurn][];
                for (int m = 0; m < matchesPerTurn; m++)
                {
                    int home;
                    int away;
                    bool swap;
                    if (m == 0)
                    {
                        home = turnsPerLeg;
                        away = t;
                        // The fixed slot plays at home on even turns and away on odd ones, which
                        // spreads its home games.
                        swap = t % 2 == 1;
                    }
                    else
                    {
                        home = (t + m) % turnsPerLeg;
                        away = (t + turnsPerLeg - m) % turnsPerLeg;
                        swap = m % 2 == 1;
                    }
                    // Odd-numbered legs flip every pairing, so [3,0] in leg 0 becomes [0,3] in leg
                    // 1.
                    if (leg % 2 == 1)
                    {
                        swap = !swap;
                    }
                    turn[m] = swap ? new int[] { away, home } : new int[] { home, away };
                }
                // Legs are stored back to back, so leg 1, turn 0 sits at index turnsPerLeg.
                fixtures[leg * turnsPerLeg + t] = turn;
            }
        }

        return fixtures;
    }
}
