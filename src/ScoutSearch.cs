using System;
using System.Collections.Generic;

/// <summary>
/// A scout report (assignment). type is a ScoutAssignmentTypes value; id holds the targets (the
/// player id for a player report, the countries for a country report); staffid is the scout;
/// dateend is DateTime.MaxValue while the report is running. A country report also keeps what it
/// looks for: scoutfor (indexed by CONST_SCOUT_FOR_*), positions (bits of the position mask) and
/// attributes (Player.ATTRIBUTE_NAMES).
/// </summary>
[Serializable]
public class ScoutSearch
{
    public string searchid;
    public int type;
    public int staffid;
    public List<int> id = new List<int>();
    public DateTime datestart;
    public DateTime dateend = DateTime.MaxValue;
    public List<bool> scoutfor = new List<bool>();
    public List<int> positions = new List<int>();
    public List<int> attributes = new List<int>();
    public List<ScoutSearchPlayer> results = new List<ScoutSearchPlayer>();
    public bool viewed;
}
