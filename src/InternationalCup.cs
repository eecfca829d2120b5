/*
 * Holds a knockout stage's state (the clubs still in, their turns of fixtures and the round
 * counters) that InternationalComp builds and advances.
 */
using System;
using System.Collections.Generic;

internal class InternationalCup
{
    public int NumRounds;

    public int CurrentRound;

    public List<int> InCup = new List<int>();

    public List<Turn> Turn = new List<Turn>();

    public bool DrawIsDue;

    public DateTime HideCurrentRoundUntil;

    public int CompetitionID;

    public InternationalCup()
    {
    }
}
