using System;
using System.Collections.Generic;

/// <summary>
/// Per player id, the start date, end date and type of each injury, at the same index in the
/// three lists.
/// </summary>
[Serializable]
public class InjuredPlayers
{
    public Dictionary<int, ListDate> InjuryStart = new Dictionary<int, ListDate>();
    public Dictionary<int, ListDate> InjuryEnd = new Dictionary<int, ListDate>();
    public Dictionary<int, ListInt> InjuryType = new Dictionary<int, ListInt>();
}
