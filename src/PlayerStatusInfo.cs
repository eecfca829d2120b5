/*
 * Serializable player status, starting at fitness 100 and morale 5, with morale bounds 0 to 10.
 */
using System;

[Serializable]
public class PlayerStatusInfo
{
    public const int MIN_MORALE = 0;
    public const int MAX_MORALE = 10;

    public int fitness = 100;
    public int morale = 5;
    public bool firstTeam;
    public bool onLoan;
}
