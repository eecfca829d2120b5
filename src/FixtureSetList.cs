using System;
using System.Collections.Generic;

/// <summary>
/// The fixture sets of a schedule, kept in date order.
/// </summary>
[Serializable]
public class FixtureSetList
{
    public List<FixtureSet> Sets = new List<FixtureSet>();

    public FixtureSet this[int index]
    {
        get { return Sets[index]; }
    }

    public int Count()
    {
        return Sets.Count;
    }
}
