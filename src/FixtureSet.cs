/*
 * Holds the fixtures listed under one date in the season schedule.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class FixtureSet
{
    public DateTime Date;
    public List<Fixture> Fixtures = new List<Fixture>();
}
