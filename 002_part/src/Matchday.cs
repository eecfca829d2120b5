using System;
using System.Collections.Generic;

public static class Matchday
{
    /// <summary>
    /// Plays every fixture that is due (kick-off at or before the current hour, not played yet),
    /// in kick-off order: Game.PreFixture, the quick engine, Game.PostFixture; then the league
    /// tables are brought up to date. True stops Continue.
    /// </summary>
    public static bool Process()
    {
        Game game = Game.instance;
        if (game.g_injuredPlayers == null)
        {
            game.g_injuredPlayers = new InjuredPlayers();
        }

        bool leagueFixturePlayed = false;
        List<FixtureSet> sets = game.g_season.Schedule.schedule.Sets;
        for (int i = 0; i < sets.Count && sets[i].Date <= game.CurrentDate; i++)
        {
            List<Fixture> fixtures = sets[i].Fixtures;
            for (int j = 0; j < fixtures.Count; j++)
            {
                Fixture fixture = fixtures[j];
                if (fixture.possession[0] == 0)
                {
                    Game.PreFixture(fixture, sets[i].Date, false);
                    EngineQuick_TmStats.Play(fixture);
                    Game.PostFixture(fixture, sets[i].Date, false);
                    Season.ProcessEndOfSeason(fixture.countryid);
                    leagueFixturePlayed |= Fixture.IsLeague(fixture);
                }
            }
        }
        if (leagueFixturePlayed)
        {
            Helpers.calculateTableEntries();
        }
        return false;
    }

    /// <summary>
    /// On the user's matchday, his fixture of the day becomes the next fixture (the match preview
    /// and the tactics screen's auto pick read it). True stops Continue.
    /// </summary>
    public static bool BuildUpProcess()
    {
        Fixture fixture = Game.ClubHasUnplayedMatchToday(Game.GetCurrentUserClubID());
        if (fixture != null)
        {
            Game.instance.g_matchday_nextfix = fixture;
        }
        return false;
    }

    /// <summary>
    /// Back from the match scene: the other fixtures that were due are played and posted.
    /// </summary>
    public static void ProcessAfterMatchDay()
    {
        Process();
    }
}
