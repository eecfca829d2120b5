using System;
using System.Collections.Generic;

public static class Matchday
{
    /// <summary>
    /// Plays every fixture that is due (kick-off at or before the current hour, not played yet),
    /// in kick-off order: Game.PreFixture, the quick engine, Game.PostFixture; then the league
    /// tables are brought up to date. True stops Continue. While the international tournament runs,
    /// its own schedule is played instead.
    /// </summary>
    public static bool Process()
    {
        if (InternationalGame.Instance != null)
        {
            return ProcessInternational(InternationalGame.Instance);
        }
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
    /// The international tournament's matchday: every due fixture of its schedule, in kick-off
    /// order, through InternationalGame.PreFixture, the quick engine and PostInternationalFixture.
    /// </summary>
    private static bool ProcessInternational(InternationalGame international)
    {
        List<FixtureSet> sets = international.Schedule.schedule.Sets;
        for (int i = 0; i < sets.Count && sets[i].Date <= international.CurrentDate; i++)
        {
            List<Fixture> fixtures = sets[i].Fixtures;
            for (int j = 0; j < fixtures.Count; j++)
            {
                if (fixtures[j].possession[0] == 0)
                {
                    international.PreFixture(fixtures[j], sets[i].Date);
                    EngineQuick_TmStats.Play(fixtures[j]);
                    PostInternationalFixture(international, fixtures[j]);
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A group result refreshes the tables; the last one completes the group stage (its tables go
    /// to the log). In the knockout a first-round first leg decides nothing; a second leg is won on
    /// aggregate, then away goals, any other tie on the score; then on penalties, else by lot. The
    /// loser leaves the cup; once a round is played the next is awaited, or the last team left is
    /// the winner.
    /// </summary>
    private static void PostInternationalFixture(InternationalGame international, Fixture fixture)
    {
        InternationalComp comp = international.Competition;
        if (comp.Status == InternationalCompStatus.GroupStage)
        {
            comp.UpdateGroupLeagueTables();
            if (comp.groups.TrueForAll(g => g.turn.TrueForAll(t => t.Fixture.TrueForAll(f => f.possession[0] != 0))))
            {
                comp.Status = InternationalCompStatus.GroupStageComplete;
                foreach (InterCupGroup group in comp.groups)
                {
                    string table = comp.name + " group " + (char)('A' + group.groupNum) + ":";
                    foreach (int ix in group.clubix)
                    {
                        table += " " + InternationalTeam.GetName(group.clubid[ix]) + " " + group.gamespld[ix] + " " + group.gameswon[ix] + " " + group.gamesdrawn[ix]
                            + " " + (group.gamespld[ix] - group.gameswon[ix] - group.gamesdrawn[ix]) + " " + group.goalsfor[ix] + "-" + group.goalsagainst[ix]
                            + " " + (group.gameswon[ix] * 3 + group.gamesdrawn[ix]) + ";";
                    }
                    UnityEngine.Debug.Log(table);
                }
            }
            return;
        }

        List<Turn> turns = comp.cup.Turn;
        int turn = turns.FindIndex(t => t.Fixture.Contains(fixture));
        if (turn == 0 && comp.cup.NumRounds > 1)
        {
            return;
        }
        Fixture firstLeg = turn == 1 && comp.cup.NumRounds > 1 ? turns[0].Fixture.Find(f => f.clubid[0] == fixture.clubid[1] && f.clubid[1] == fixture.clubid[0]) : null;
        int home = fixture.score[0] + (firstLeg != null ? firstLeg.score[1] : 0);
        int away = fixture.score[1] + (firstLeg != null ? firstLeg.score[0] : 0);
        if (home == away && firstLeg != null)
        {
            home = firstLeg.score[1];
            away = fixture.score[1];
        }
        if (home == away)
        {
            home = fixture.pen[0];
            away = fixture.pen[1];
        }
        if (home == away)
        {
            home = international.Random.GetRand(1);
            away = 1 - home;
        }
        comp.cup.InCup.Remove(fixture.clubid[home > away ? 1 : 0]);

        if (comp.cup.InCup.Count == 1)
        {
            UnityEngine.Debug.Log(comp.name + " winner: " + InternationalTeam.GetName(comp.cup.InCup[0]));
        }
        else if (turns[turn].Fixture.TrueForAll(f => f.possession[0] != 0))
        {
            comp.Status = InternationalCompStatus.AwaitingCupDraw;
        }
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
