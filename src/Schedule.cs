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

    /// <summary>
    /// Drops every league and domestic-cup fixture of the association, played or not (a new
    /// season's tables start from nothing), and the played continental fixtures of its clubs (the
    /// season before's; a new continental season's are still to play).
    /// </summary>
    public void RemoveAssociationFixtures(int associationID)
    {
        List<FixtureSet> sets = schedule.Sets;
        for (int i = sets.Count - 1; i >= 0; i--)
        {
            sets[i].Fixtures.RemoveAll(f => (f.countryid == associationID
                && (f.competitiontype == CompetitionType.League || f.competitiontype == CompetitionType.Cup))
                || (f.competitiontype == CompetitionType.Continental && f.possession[0] != 0
                && (Club.GetAssociationID(f.clubid[0]) == associationID || Club.GetAssociationID(f.clubid[1]) == associationID)));
            if (sets[i].Fixtures.Count == 0)
            {
                sets.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// The club plays another match at time: an unplayed league fixture of the club on the day
    /// before, the same day or the day after moves to two days before or after that match, at that
    /// day's kick-off hour.
    /// </summary>
    public void RescheduleLeagueFixtureIfRequired(int clubID, DateTime time)
    {
        List<Fixture> clashes = FindUnplayedLeagueFixtures(f => Fixture.IsFixtureForClub(f, clubID)
            && Math.Abs((f.Time.Date - time.Date).TotalDays) <= 1.0);
        foreach (Fixture fixture in clashes)
        {
            DateTime day = fixture.Time.Date < time.Date ? time.Date.AddDays(-2) : time.Date.AddDays(2);
            MoveFixture(fixture, day.AddHours(getCountryKickOffTime(fixture.countryid, day.DayOfWeek)));
        }
    }

    /// <summary>
    /// Monday league fixtures of these clubs (continental entrants, who play on Tuesdays) move to
    /// the Sunday before, at the Sunday kick-off hour, after the fixtures already set for then.
    /// </summary>
    public void MoveMondayLeagueGames(List<int> clubs)
    {
        List<Fixture> mondayGames = FindUnplayedLeagueFixtures(f => f.Time.DayOfWeek == DayOfWeek.Monday
            && (clubs.Contains(f.clubid[0]) || clubs.Contains(f.clubid[1])));
        foreach (Fixture fixture in mondayGames)
        {
            DateTime sunday = fixture.Time.Date.AddDays(-1);
            MoveFixture(fixture, sunday.AddHours(getCountryKickOffTime(fixture.countryid, DayOfWeek.Sunday)));
        }
    }

    private List<Fixture> FindUnplayedLeagueFixtures(Predicate<Fixture> match)
    {
        List<Fixture> found = new List<Fixture>();
        foreach (FixtureSet set in schedule.Sets)
        {
            foreach (Fixture fixture in set.Fixtures)
            {
                if (Fixture.IsLeague(fixture) && fixture.possession[0] == 0 && fixture.Time > Game.instance.CurrentDate && match(fixture))
                {
                    found.Add(fixture);
                }
            }
        }
        return found;
    }

    private void MoveFixture(Fixture fixture, DateTime time)
    {
        List<FixtureSet> sets = schedule.Sets;
        for (int i = 0; i < sets.Count; i++)
        {
            if (sets[i].Fixtures.Remove(fixture))
            {
                if (sets[i].Fixtures.Count == 0)
                {
                    sets.RemoveAt(i);
                }
                break;
            }
        }
        AddFixture(fixture, time);
    }
}
