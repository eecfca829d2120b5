using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class InternationalTests
    {
        const string Call = "call InternationalGame InternationalGame ";

        // The start with --international: the first scene, the tournament's scene beside it, then
        // InitGame and Init as the scene's buttons would; matches reseeded for repeatable results.
        static InternationalGame StartTournament(int team)
        {
            GameBoot.Start(online: false);
            SceneManager.LoadScene(Boot.INTERNATIONAL_SCENE, LoadSceneMode.Additive);
            GameBoot.Run("wait", Call + "InitGame", Call + "Init " + team);
            InternationalGame.Instance.Seed = 7;
            return InternationalGame.Instance;
        }

        static List<Fixture> GroupFixtures(InterCupGroup group)
        {
            return group.turn.Take(group.numturns).SelectMany(t => t.Fixture).ToList();
        }

        static void Result(Fixture fixture, int homeGoals, int awayGoals)
        {
            fixture.score = new[] { homeGoals, awayGoals };
            fixture.possession = new[] { 50, 50 };
        }

        static void Result(InterCupGroup group, int home, int away, int homeGoals, int awayGoals)
        {
            Result(GroupFixtures(group).First(f => f.clubid[0] == home && f.clubid[1] == away), homeGoals, awayGoals);
        }

        // Every group game won 1-0 by the lower team id: each group's first team wins it, its second
        // is runner-up.
        static void PlayGroupsByTeamId(InternationalGame game)
        {
            foreach (Fixture fixture in game.Competition.groups.SelectMany(GroupFixtures))
            {
                Result(fixture, fixture.clubid[0] < fixture.clubid[1] ? 1 : 0, fixture.clubid[0] < fixture.clubid[1] ? 0 : 1);
            }
            game.Competition.Status = InternationalCompStatus.GroupStageComplete;
        }

        [Fact]
        public void TournamentPlaysFromTheStartToAWinner()
        {
            InternationalGame game = StartTournament(0);
            InternationalComp comp = game.Competition;

            Assert.Equal(new DateTime(2018, 6, 1), game.CurrentDate);
            Assert.NotNull(InternationalGame.ClubHasUnplayedMatchToday(0));
            Assert.Equal(32, comp.groups.SelectMany(g => g.clubid).Distinct().Count());
            Assert.All(game.g_ClubPlayer[0].GetPlayersNonStatic(), p => Assert.Equal(1, PlayerData.GetCountryDataID(p)));
            Assert.Equal(0, game.ManagedClub[0].ClubID);

            for (int i = 0; i < 60 && comp.cup.InCup.Count != 1; i++)
            {
                GameBoot.Run(Call + "Continue", "wait 150");
                if (comp.Status == InternationalCompStatus.GroupStage)
                {
                    Assert.All(comp.groups, g => Assert.Equal(g.gamespld.Sum(), 2 * GroupFixtures(g).Count(f => f.possession[0] != 0)));
                }
            }

            Assert.All(comp.groups, g => Assert.All(g.gamespld, p => Assert.Equal(6, p)));
            Assert.Equal(5, comp.cup.Turn.Count);
            Assert.Equal(new[] { 8, 8, 4, 2, 1 }, comp.cup.Turn.Select(t => t.NumFixtures));
            Assert.All(comp.cup.Turn.SelectMany(t => t.Fixture), f => Assert.NotEqual(0, f.possession[0]));
            Assert.Single(comp.cup.InCup);
            Fixture final = comp.cup.Turn[4].Fixture[0];
            Assert.Contains(comp.cup.InCup[0], final.clubid);
            Assert.True(game.CurrentDate < new DateTime(2018, 10, 1));
        }

        // Played games only, rebuilt on every call (no double counting); points, then goal
        // difference, then goals scored.
        [Fact]
        public void GroupTableCountsPlayedGamesAndRanksByPointsGoalDifferenceAndGoals()
        {
            InternationalComp comp = StartTournament(0).Competition;
            InterCupGroup group = comp.groups[0];
            Assert.Equal(new[] { 0, 1, 2, 3 }, group.clubid);

            Result(group, 3, 2, 2, 0);
            Result(group, 1, 0, 1, 0);
            Result(group, 0, 3, 1, 1);
            Result(group, 2, 1, 0, 0);
            comp.UpdateGroupLeagueTables();
            comp.UpdateGroupLeagueTables();

            Assert.Equal(new[] { 3, 1, 0, 2 }, group.clubix.Select(ix => group.clubid[ix]));
            Assert.Equal(new[] { 2, 2, 2, 2 }, group.gamespld);
            Assert.Equal(new[] { 0, 1, 0, 1 }, group.gameswon);
            Assert.Equal(new[] { 1, 1, 1, 1 }, group.gamesdrawn);
            Assert.Equal(new[] { 1, 1, 0, 3 }, group.goalsfor);
            Assert.Equal(new[] { 2, 0, 2, 1 }, group.goalsagainst);

            // 3 and 1 level on points and difference: more goals scored ranks higher
            Result(group, 2, 3, 2, 1);
            comp.UpdateGroupLeagueTables();
            Assert.Equal(new[] { 3, 1, 2, 0 }, group.clubix.Select(ix => group.clubid[ix]));
        }

        // The first knockout round: each group's runner-up hosts the winner of its paired group
        // (A-B, C-D, ...), the return legs reverse the venues two weeks later, a week after the
        // last group turn; the sixteen are in the cup and both legs are in the schedule.
        [Fact]
        public void CupIsDrawnFromTheGroupsInTwoLegs()
        {
            InternationalGame game = StartTournament(0);
            InternationalComp comp = game.Competition;
            PlayGroupsByTeamId(game);

            comp.DrawCupFromGroups();

            Assert.Equal(InternationalCompStatus.CupStage, comp.Status);
            Assert.Equal(2, comp.cup.Turn.Count);
            for (int g = 0; g < 8; g++)
            {
                Fixture first = comp.cup.Turn[0].Fixture[g];
                Fixture second = comp.cup.Turn[1].Fixture[g];
                Assert.Equal(new[] { 4 * g + 1, 4 * (g ^ 1) }, first.clubid);
                Assert.Equal(new[] { first.clubid[1], first.clubid[0] }, second.clubid);
            }
            InterCupGroup lastGroup = comp.groups[0];
            Assert.Equal(lastGroup.turn[lastGroup.numturns - 1].Date.AddDays(7), comp.cup.Turn[0].Date);
            Assert.Equal(comp.cup.Turn[0].Date.AddDays(14), comp.cup.Turn[1].Date);
            Assert.Equal(Enumerable.Range(0, 32).Where(t => t % 4 < 2).OrderBy(t => t), comp.cup.InCup.OrderBy(t => t));
            List<Fixture> scheduled = game.Schedule.schedule.Sets.SelectMany(s => s.Fixtures).ToList();
            Assert.All(comp.cup.Turn.SelectMany(t => t.Fixture), f => Assert.Contains(f, scheduled));
        }

        // A later round pairs every team left once, on the tournament's own RNG seeded by the turn
        // (the same turn draws the same way) and gives that RNG its seed back without touching the
        // game's; with two left, the final comes eight days later.
        [Fact]
        public void NextRoundPairsTheTeamsLeftAndRestoresTheSeed()
        {
            InternationalGame game = StartTournament(0);
            InternationalComp comp = game.Competition;
            PlayGroupsByTeamId(game);
            comp.DrawCupFromGroups();
            comp.cup.InCup = comp.cup.InCup.Where(t => t % 4 == 0).ToList();
            List<int> left = new List<int>(comp.cup.InCup);
            game.Random.SetSeed(1234);
            Game.instance.Random.SetSeed(99);

            comp.DrawNextRound(1);

            Assert.Equal(1234, game.Random.GetSeed());
            Assert.Equal(99, Game.instance.Random.GetSeed());
            List<Fixture> round = comp.cup.Turn[2].Fixture;
            Assert.Equal(4, round.Count);
            Assert.Equal(left.OrderBy(t => t), round.SelectMany(f => f.clubid).OrderBy(t => t));
            List<string> pairs = round.Select(f => f.clubid[0] + "-" + f.clubid[1]).ToList();

            comp.cup.Turn.RemoveAt(2);
            comp.cup.InCup = new List<int>(left);
            comp.DrawNextRound(1);
            Assert.Equal(pairs, comp.cup.Turn[2].Fixture.Select(f => f.clubid[0] + "-" + f.clubid[1]));

            comp.cup.InCup = new List<int> { left[0], left[1] };
            comp.DrawNextRound(2);
            Assert.Single(comp.cup.Turn[3].Fixture);
            Assert.Equal(new[] { left[0], left[1] }, comp.cup.Turn[3].Fixture[0].clubid);
            Assert.Equal(comp.cup.Turn[2].Date.AddDays(8), comp.cup.Turn[3].Date);
        }

        // Through the matchday: a first leg decides nothing; after the return legs each tie keeps
        // the team ahead on aggregate, then on away goals, then on penalties, and the next draw is
        // awaited.
        [Fact]
        public void TwoLeggedTiesGoToAggregateThenAwayGoals()
        {
            InternationalGame game = StartTournament(0);
            InternationalComp comp = game.Competition;
            PlayGroupsByTeamId(game);
            comp.DrawCupFromGroups();

            game.CurrentDate = comp.cup.Turn[0].Date;
            Matchday.Process();
            Assert.Equal(16, comp.cup.InCup.Count);
            Assert.Equal(InternationalCompStatus.CupStage, comp.Status);

            game.CurrentDate = comp.cup.Turn[1].Date;
            Matchday.Process();
            Assert.Equal(InternationalCompStatus.AwaitingCupDraw, comp.Status);
            Assert.Equal(8, comp.cup.InCup.Count);
            for (int g = 0; g < 8; g++)
            {
                Fixture first = comp.cup.Turn[0].Fixture[g];
                Fixture second = comp.cup.Turn[1].Fixture[g];
                int[] total = { first.score[0] + second.score[1], first.score[1] + second.score[0] };
                int[] away = { second.score[1], first.score[1] };
                int[] pens = { second.pen[1], second.pen[0] };
                int through = comp.cup.InCup.Contains(first.clubid[0]) ? 0 : 1;
                Assert.DoesNotContain(first.clubid[1 - through], comp.cup.InCup);
                Assert.Contains(first.clubid[through], comp.cup.InCup);
                int[] decider = total[0] != total[1] ? total : away[0] != away[1] ? away : pens;
                if (decider[0] != decider[1])
                {
                    Assert.True(decider[through] > decider[1 - through]);
                }
            }
        }
    }
}
