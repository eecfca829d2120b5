using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public static class Matchday
{
    public const string MATCH_SCENE = "Match";

    /// <summary>
    /// Plays every fixture that is due (kick-off at or before the current hour, not played yet),
    /// in kick-off order: Game.PreFixture, the quick engine, Game.PostFixture; then the league
    /// tables are brought up to date. True stops Continue. While the international tournament runs,
    /// its own schedule is played instead.
    /// When the user's fixture is due, the fixtures before its kick-off are played, time is locked
    /// and Continue stops; each Continue then takes the next flow position: the day's fixtures,
    /// the match preview, the tactics screen, then the kick-off. After the match report the lock
    /// is lifted.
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

        switch (game.g_matchday_flowpos)
        {
            case Game.MatchdayFlowPos.Fixtures:
                game.g_matchday_flowpos = Game.MatchdayFlowPos.Preview;
                UI.GetInstance().ChangeScreen(Constants.SCREEN_ID_MATCHDAY_FIXTURES, new MatchdayResultsFixturesScreenStackOpts());
                return true;
            case Game.MatchdayFlowPos.Preview:
                game.g_matchday_flowpos = Game.MatchdayFlowPos.Tactics;
                LoadTeams(game.g_matchday_nextfix);
                UI.GetInstance().ChangeScreen(Constants.SCREEN_ID_MATCH_PREVIEW, new MatchPreviewScreenStackOpts());
                return true;
            case Game.MatchdayFlowPos.Tactics:
                game.g_matchday_flowpos = Game.MatchdayFlowPos.Matchday;
                UI.GetInstance().ChangeScreen(Constants.SCREEN_ID_TACTICS);
                return true;
            case Game.MatchdayFlowPos.Matchday:
                game.g_matchday_flowpos = Game.MatchdayFlowPos.Play;
                KickOff(game.g_matchday_nextfix);
                return true;
            case Game.MatchdayFlowPos.Play:
                return true;
            case Game.MatchdayFlowPos.PostMatchday:
                game.timeLocked = false;
                return true;
        }

        Fixture userFixture = Game.ClubHasUnplayedMatchToday(Game.GetCurrentUserClubID());
        bool userFixtureDue = userFixture != null && userFixture.Time <= game.CurrentDate;
        PlayDueFixtures(userFixtureDue ? userFixture.Time.AddHours(-1) : game.CurrentDate, null);
        if (userFixtureDue)
        {
            game.g_matchday_nextfix = userFixture;
            game.timeLocked = true;
        }
        return userFixtureDue;
    }

    /// <summary>
    /// Plays and posts the unplayed fixtures that kick off by the given time, except one; true when
    /// a league fixture was among them. With live set, each one that belongs to the same round of
    /// the same competition as it goes to the match scene's other games and live scores.
    /// </summary>
    private static bool PlayDueFixtures(DateTime until, Fixture live)
    {
        bool leagueFixturePlayed = false;
        List<FixtureSet> sets = Game.instance.g_season.Schedule.schedule.Sets;
        for (int i = 0; i < sets.Count && sets[i].Date <= until; i++)
        {
            List<Fixture> fixtures = sets[i].Fixtures;
            for (int j = 0; j < fixtures.Count; j++)
            {
                Fixture fixture = fixtures[j];
                if (fixture.possession[0] == 0 && fixture != live)
                {
                    Game.PreFixture(fixture, sets[i].Date, false);
                    EngineQuick_TmStats.Play(fixture);
                    Game.PostFixture(fixture, sets[i].Date, false);
                    Season.ProcessEndOfSeason(fixture.countryid);
                    leagueFixturePlayed |= Fixture.IsLeague(fixture);
                    if (live != null && fixture.Time == live.Time && fixture.competitiontype == live.competitiontype
                        && fixture.competitionid == live.competitionid && fixture.countryid == live.countryid)
                    {
                        AddLiveGame(fixture);
                    }
                }
            }
        }
        if (leagueFixturePlayed)
        {
            Helpers.calculateTableEntries();
        }
        return leagueFixturePlayed;
    }

    /// <summary>
    /// Both sides of the fixture as they would line up now, for the match preview; the user's
    /// side becomes the managed club's line-up, which the tactics screen edits and kick-off keeps.
    /// A user's side with an empty slot first gets the players that the tactics screen's auto
    /// pick would give it (Game.MatchClubsSquadHealthCheck).
    /// </summary>
    private static void LoadTeams(Fixture fixture)
    {
        int clubID = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
        for (int side = 0; side < 2; side++)
        {
            Team.LoadTeam(Game.instance.g_tm[side], (short)side, fixture.clubid[side], fixture.Time, false, 0, 1, fixture.competitiontype, fixture.competitionid);
            if (fixture.clubid[side] == clubID && Array.IndexOf(Game.instance.g_tm[side].lineup, 0) != -1)
            {
                Game.instance.MatchClubsSquadHealthCheck(new int[] { clubID }, Club.GetAssociationID(clubID), -1, -1);
                Team.LoadTeam(Game.instance.g_tm[side], (short)side, clubID, fixture.Time, false, 0, 1, fixture.competitiontype, fixture.competitionid);
            }
        }
        KeepOwnSide(fixture);
    }

    /// <summary>
    /// The user's side of the fixture copied into the managed club's line-up (in place: the
    /// tactics screen holds that array) and formation.
    /// </summary>
    private static void KeepOwnSide(Fixture fixture)
    {
        ManagedClub managedClub = Game.instance.ManagedClub[Game.instance.g_currUser];
        Team own = Game.instance.g_tm[fixture.clubid[0] == managedClub.ClubID ? 0 : 1];
        Array.Copy(own.lineup, managedClub.Lineup, Team.NUM_LINEUP_SLOTS);
        managedClub.FormationID = own.formationid;
        // each role's slot follows its player to where the pick put him
        Func<int, int, int> slot = (id, was) => { int i = Array.IndexOf(managedClub.Lineup, id, 0, Team.NUM_STARTERS); return i < 0 ? was : i; };
        managedClub.Captain = slot(managedClub.CaptainID, managedClub.Captain);
        managedClub.PenaltyTaker = slot(managedClub.PenaltyTakerID, managedClub.PenaltyTaker);
        managedClub.DeadballTaker = slot(managedClub.DeadballTakerID, managedClub.DeadballTaker);
        managedClub.CornerTaker = slot(managedClub.CornerTakerID, managedClub.CornerTaker);
        managedClub.Playmaker = slot(managedClub.PlaymakerID, managedClub.Playmaker);
    }

    /// <summary>
    /// The kick-off: the live table as it stands, the other fixtures of the hour played at once
    /// (their goals and red cards are revealed minute by minute in the match scene), the fixture
    /// readied (the user's line-up kept as picked), the match inputs filled, then the match scene.
    /// </summary>
    private static void KickOff(Fixture fixture)
    {
        Game game = Game.instance;
        game.g_LiveTable = GetLiveTable(fixture);
        game.g_LiveScores = new List<LiveScoresOutput>();
        game.g_allGames = new List<LiveScoresOutput>();
        PlayDueFixtures(game.CurrentDate, fixture);
        game.g_LiveScores.Sort((a, b) => a.eventTime.CompareTo(b.eventTime));

        Game.PreFixture(fixture, fixture.Time, false);
        KeepOwnSide(fixture);

        game.g_fixInfo = new SeFixtureInfo();
        game.g_fixInfo.fixtureInfo.home = GetTeamInfo(game.g_tm[0], fixture.Time);
        game.g_fixInfo.fixtureInfo.away = GetTeamInfo(game.g_tm[1], fixture.Time);
        Fixture firstLeg = GetFirstLeg(fixture);
        if (firstLeg != null)
        {
            game.g_fixInfo.fixtureInfo.isLeg2 = true;
            game.g_fixInfo.fixtureInfo.leg1HomeScore = firstLeg.score[0];
            game.g_fixInfo.fixtureInfo.leg1AwayScore = firstLeg.score[1];
        }
        game.ReturningFromMatchday = true;
        SceneManager.LoadSceneAsync(MATCH_SCENE);
    }

    /// <summary>
    /// The side for the match scene: players[0] unused, then the line-up slots in order.
    /// </summary>
    private static SeFixtureInfo.TeamInfo GetTeamInfo(Team team, DateTime date)
    {
        SeFixtureInfo.TeamInfo info = new SeFixtureInfo.TeamInfo { clubDataID = team.clubid, name = Club.GetName(team.clubid), formationID = team.formationid };
        info.players = new SeFixtureInfo.SePlayerInfo[Team.NUM_LINEUP_SLOTS + 1];
        for (int slot = 0; slot < Team.NUM_LINEUP_SLOTS; slot++)
        {
            int id = team.lineup[slot];
            info.players[slot + 1] = id == 0 ? new SeFixtureInfo.SePlayerInfo()
                : new SeFixtureInfo.SePlayerInfo { id = id, surName = Player.GetSurname(id), pos = PlayerData.GetPosition(id), fitness = Player.GetFitness(id, date) };
        }
        return info;
    }

    /// <summary>
    /// The first leg of a continental knockout tie whose second leg this is, else null.
    /// </summary>
    private static Fixture GetFirstLeg(Fixture fixture)
    {
        ContinentalComp comp;
        if (fixture.competitiontype != CompetitionType.Continental || !Game.instance.g_continentalCompetitions.TryGetValue(fixture.competitionid, out comp)
            || comp.Status == ContinentalCompStatus.GroupStage || comp.cup == null)
        {
            return null;
        }
        int turn = comp.cup.Turn.FindIndex(t => t.Fixture.Contains(fixture));
        return turn % 2 == 1 ? comp.cup.Turn[turn - 1].Fixture.Find(f => f.clubid[0] == fixture.clubid[1] && f.clubid[1] == fixture.clubid[0]) : null;
    }

    /// <summary>
    /// The table the fixture counts in, in order, before the round: its league, or its
    /// continental group; empty for other competitions.
    /// </summary>
    private static List<LiveTableOutput> GetLiveTable(Fixture fixture)
    {
        List<LiveTableOutput> table = new List<LiveTableOutput>();
        if (fixture.competitiontype == CompetitionType.League)
        {
            League league = Helpers.GetLeagueFromSeason(fixture.competitionid);
            for (int pos = 0; pos < league.NumClubs; pos++)
            {
                int ix = league.ClubIX[pos];
                table.Add(GetLiveTableRow(fixture.competitionid, league.ClubID[ix], pos, league.GamesPld[ix], league.GamesWon[ix], league.GamesDrawn[ix], league.GoalsFor[ix] - league.GoalsAgainst[ix]));
            }
        }
        else if (fixture.competitiontype == CompetitionType.Continental && Game.instance.g_continentalCompetitions[fixture.competitionid].Status == ContinentalCompStatus.GroupStage)
        {
            CupGroup group = Game.instance.g_continentalCompetitions[fixture.competitionid].groups.Find(g => g.clubid.Contains(fixture.clubid[0]));
            for (int pos = 0; pos < group.clubix.Count; pos++)
            {
                int ix = group.clubix[pos];
                table.Add(GetLiveTableRow(fixture.competitionid, group.clubid[ix], pos, group.gamespld[ix], group.gameswon[ix], group.gamesdrawn[ix], group.goalsfor[ix] - group.goalsagainst[ix]));
            }
        }
        return table;
    }

    private static LiveTableOutput GetLiveTableRow(int leagueID, int clubID, int pos, int played, int won, int drawn, int goalDifference)
    {
        return new LiveTableOutput
        {
            leagueID = leagueID, clubID = clubID, clubName = Club.GetName(clubID), StartPosition = pos + 1, currentPosition = pos + 1,
            startingPoints = won * 3 + drawn, currentPoints = won * 3 + drawn, StartingGD = goalDifference, currentGoalDifference = goalDifference, played = played
        };
    }

    /// <summary>
    /// One more game of the round for the match scene: the card of the game, and a live-score
    /// event (with the score after it) for each goal and sending-off at its match minute (the
    /// clock's minute, counted from 0).
    /// </summary>
    private static void AddLiveGame(Fixture fixture)
    {
        LiveScoresOutput game = new LiveScoresOutput { homeClubID = fixture.clubid[0], awayClubID = fixture.clubid[1], homeClubName = Club.GetName(fixture.clubid[0]), awayClubName = Club.GetName(fixture.clubid[1]) };
        Game.instance.g_allGames.Add(game);

        List<LiveScoresOutput> events = new List<LiveScoresOutput>();
        foreach (Goal goal in fixture.goal)
        {
            events.Add(GetLiveEvent(game, fixture, goal.playerid, goal.time, true));
        }
        foreach (GameEvent red in fixture.red)
        {
            events.Add(GetLiveEvent(game, fixture, red.playerid, red.time, false));
        }
        events.Sort((a, b) => a.eventTime.CompareTo(b.eventTime) != 0 ? a.eventTime.CompareTo(b.eventTime) : b.goalEvent.CompareTo(a.goalEvent));
        int[] score = new int[2];
        foreach (LiveScoresOutput e in events)
        {
            if (e.goalEvent)
            {
                score[e.HomeEvent ? 0 : 1]++;
            }
            e.homeScore = score[0];
            e.awayScore = score[1];
        }
        Game.instance.g_LiveScores.AddRange(events);
    }

    private static LiveScoresOutput GetLiveEvent(LiveScoresOutput game, Fixture fixture, int playerID, int minute, bool goal)
    {
        return new LiveScoresOutput
        {
            homeClubID = game.homeClubID, awayClubID = game.awayClubID, homeClubName = game.homeClubName, awayClubName = game.awayClubName,
            eventTime = minute - 1, goalEvent = goal, HomeEvent = Array.IndexOf(fixture.tm1_playerid, playerID) != -1, playerName = Player.GetSurname(playerID)
        };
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
    /// The knockout turn of the international tournament that the fixture is in (-1 in the group
    /// stage) and, for a second leg of a two-legged first round, its first leg (else null).
    /// </summary>
    internal static int GetInternationalTie(InternationalComp comp, Fixture fixture, out Fixture firstLeg)
    {
        int turn = comp.Status == InternationalCompStatus.GroupStage ? -1 : comp.cup.Turn.FindIndex(t => t.Fixture.Contains(fixture));
        firstLeg = turn == 1 && comp.cup.NumRounds > 1 ? comp.cup.Turn[0].Fixture.Find(f => f.clubid[0] == fixture.clubid[1] && f.clubid[1] == fixture.clubid[0]) : null;
        return turn;
    }

    /// <summary>
    /// A group result refreshes the tables; the last one completes the group stage (its tables go
    /// to the log). In the knockout a first-round first leg decides nothing; a second leg is won on
    /// aggregate, then away goals, any other tie on the score; then on penalties, else by lot. The
    /// loser leaves the cup (the tie goes to the log); once a round is played the next is awaited, or the last team left is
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
        Fixture firstLeg;
        int turn = GetInternationalTie(comp, fixture, out firstLeg);
        if (turn == 0 && comp.cup.NumRounds > 1)
        {
            return;
        }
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
        UnityEngine.Debug.Log(comp.name + ": " + InternationalTeam.GetName(fixture.clubid[0]) + " " + fixture.score[0] + "-" + fixture.score[1] + " " + InternationalTeam.GetName(fixture.clubid[1])
            + (fixture.pen[0] + fixture.pen[1] > 0 ? " (pens " + fixture.pen[0] + "-" + fixture.pen[1] + ")" : "") + ", " + InternationalTeam.GetName(fixture.clubid[home > away ? 0 : 1]) + " through");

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
    /// Back from the match scene: the user's fixture (written back by Game.SaveFixtureFromSE) is
    /// posted with any others still due, the tables brought up to date and the match report
    /// shown; the next Continue saves and leaves the matchday.
    /// </summary>
    public static void ProcessAfterMatchDay()
    {
        Game game = Game.instance;
        Fixture fixture = game.g_matchday_nextfix;
        Game.PostFixture(fixture, fixture.Time, false);
        Season.ProcessEndOfSeason(fixture.countryid);
        if (!PlayDueFixtures(game.CurrentDate, null) && Fixture.IsLeague(fixture))
        {
            Helpers.calculateTableEntries();
        }
        game.g_matchday_flowpos = Game.MatchdayFlowPos.PostMatchday;
        Game.SaveNextContinue = true;
        UI.GetInstance().ChangeScreen(Constants.SCREEN_ID_MATCH_REPORT, new MatchReportScreenStackOpts { fixture = fixture });
    }
}
