using System;
using System.Collections.Generic;

/// <summary>
/// Every fixture of the season, grouped into fixture sets by kick-off time, in date order.
/// </summary>
[Serializable]
public class Schedule
{
    public FixtureSetList schedule = new FixtureSetList();

    public void AddFixture(Fixture fixture, DateTime time)
    {
        AddFixture(fixture, time, false);
    }

    /// <summary>
    /// Puts the fixture in the set for time, creating the set in date order when there is none.
    /// Unless keepFixtureTime, the fixture's Time is set to time.
    /// </summary>
    public void AddFixture(Fixture fixture, DateTime time, bool keepFixtureTime)
    {
        if (!keepFixtureTime)
        {
            fixture.Time = time;
        }

        List<FixtureSet> sets = schedule.Sets;
        int ix = sets.Count;
        while (ix > 0 && sets[ix - 1].Date > time)
        {
            ix--;
        }

        FixtureSet set;
        if (ix > 0 && sets[ix - 1].Date == time)
        {
            set = sets[ix - 1];
        }
        else
        {
            set = new FixtureSet();
            set.Date = time;
            sets.Insert(ix, set);
        }
        set.Fixtures.Add(fixture);
    }

    /// <summary>
    /// Default kick-off hour for a day: Saturday 15:00, Sunday 16:00, otherwise 20:00.
    /// </summary>
    public int getCountryKickOffTime(int countryID, DayOfWeek day)
    {
        switch (day)
        {
            case DayOfWeek.Saturday:
                return 15;
            case DayOfWeek.Sunday:
                return 16;
            default:
                return 20;
        }
    }

    public DateTime GetLastMatchDateForCountry(int associationID)
    {
        List<FixtureSet> sets = schedule.Sets;
        for (int i = sets.Count - 1; i >= 0; i--)
        {
            for (int j = 0; j < sets[i].Fixtures.Count; j++)
            {
                if (sets[i].Fixtures[j].countryid == associationID)
                {
                    return sets[i].Date;
                }
            }
        }
        return DateTime.MinValue;
    }

    /// <summary>
    /// Drops the unplayed domestic-cup and continental fixtures (and sets left empty); after a load
    /// the competitions put their own fixture objects back.
    /// </summary>
    public void RemoveUnplayedCupGames()
    {
        List<FixtureSet> sets = schedule.Sets;
        for (int i = sets.Count - 1; i >= 0; i--)
        {
            sets[i].Fixtures.RemoveAll(f => f.possession[0] == 0
                && (f.competitiontype == CompetitionType.Cup || f.competitiontype == CompetitionType.Continental));
            if (sets[i].Fixtures.Count == 0)
            {
                sets.RemoveAt(i);
            }
        }
    }

    public void RescheduleLeagueFixtureIfRequired(int clubID, DateTime time)
    {
        throw new NotImplementedException();
    }

    public void MoveMondayLeagueGames(List<int> clubs)
    {
        throw new NotImplementedException();
    }
}
