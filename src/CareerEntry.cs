/*
 * Records one spell at a club: ClubID, StartDate, an EndDate left at DateTime.MinValue until set,
 * and season history keyed by season id.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CareerEntry
{
    public int ClubID;
    public DateTime StartDate;
    public DateTime EndDate = DateTime.MinValue;
    public Dictionary<string, SeasonHistory> seasonHistory = new Dictionary<string, SeasonHistory>();

    public CareerEntry()
    {
    }

    public CareerEntry(int clubId, DateTime startDate, string seasonId)
    {
        ClubID = clubId;
        StartDate = startDate;
        // A null seasonId adds nothing, since Dictionary.Add rejects null keys.
        if (seasonId != null)
        {
            seasonHistory.Add(seasonId, new SeasonHistory());
        }
    }
}
