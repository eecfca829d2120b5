using System;

/// <summary>
/// A player whose attributes a scout has revealed, and the date of the report that revealed them.
/// </summary>
[Serializable]
public class ScoutedAttributesPlayer
{
    public DateTime date;
}
