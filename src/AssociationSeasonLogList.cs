using System;
using System.Collections.Generic;

/// <summary>
/// An association's season logs, oldest first.
/// </summary>
[Serializable]
public class AssociationSeasonLogList
{
    public List<SeasonLog> SeasonLogs = new List<SeasonLog>();

    public SeasonLog this[int index]
    {
        get { return SeasonLogs[index]; }
    }

    public int Count()
    {
        return SeasonLogs.Count;
    }
}
