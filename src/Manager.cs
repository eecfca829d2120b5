/*
 * Serializable record of a manager's division, club id, points and name, with no behaviour.
 */
using System;

[Serializable]
public class Manager
{
    public int division;
    public int clubID;
    public int points;
    public string managerName;
}
