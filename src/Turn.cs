/*
 * A serializable date paired with a list of fixtures, plus a count of them.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Turn
{
    public DateTime Date;
    public List<Fixture> Fixture = new List<Fixture>();

    public int NumFixtures
    {
        get { return Fixture.Count; }
    }
}
