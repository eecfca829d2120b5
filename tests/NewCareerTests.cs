/*
 * Checks the boot and the new-career flow by driving the game through GameBoot.Run, which takes
 * "wait", "click", "show", "type" and "call" steps on object paths and returns the dumps the
 * "show" steps produce. Each test calls GameBoot.Start first and then reads results back from
 * Game.instance, PlayerPrefs and those dumps, whose `Name [Button]` lines and quoted texts the
 * asserts match as substrings. The NewCareer script is also how ProgressionTests and SaveTests
 * build their careers, so changing its steps changes every career they start from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class NewCareerTests
    {
        /// <summary>
        /// Start button, Country1, then Club3, with a wait after each click so the next screen is
        /// in place before the following step runs.
        /// </summary>
        public static readonly string[] NewCareer =
        {
            "wait",
            "click GameCanvas/StartScreen/BackPanel/NewGameButton",
            "wait",
            "click GameCanvas/CountryPickerScreen/Countries/Country1",
            "wait",
            "click GameCanvas/ClubPickerScreen/Clubs/Club3",
            "wait",
        };

        [Fact]
        public void StartReachesTheMenu()
        {
            GameBoot.Start();
            string screen = GameBoot.Run("wait", "show GameCanvas/StartScreen");

            Assert.Contains("NewGameButton [Button]", screen);
            Assert.Contains("\"New Game\"", screen);
            // Club data is loaded by the time the menu shows.
            Assert.True(Game.instance.g_ClubData.Count > 0);
        }

        [Fact]
        public void OfflineStartStillReachesTheMenu()
        {
            // With online false, HasInitialAjaxFailes is set, but the boot still goes on to the
            // start menu.
            GameBoot.Start(online: false);
            string screen = GameBoot.Run("wait", "show GameCanvas/StartScreen");

            Assert.True(Game.HasInitialAjaxFailes);
            Assert.Contains("\"New Game\"", screen);
        }

        [Fact]
        public void NewCareerEndsOnTheClubsOverview()
        {
            GameBoot.Start();
            GameBoot.Run("wait", "click GameCanvas/StartScreen/BackPanel/NewGameButton", "wait",
                "click GameCanvas/CountryPickerScreen/Countries/Country1", "wait");
            string picker = GameBoot.Run("show GameCanvas/ClubPickerScreen/Clubs/Club3/Name");
            // Takes the text between the first pair of quotes in the dump, so `Name "X"` gives X;
            // this relies on the name label being the first quoted text under that path.
            string clubName = picker.Split('"')[1];

            string screen = GameBoot.Run("click GameCanvas/ClubPickerScreen/Clubs/Club3", "wait", "show GameCanvas/ClubOverviewScreen");

            // After the pick, ManagedClub[0] is the user's club, and its name must match the one
            // read on the picker.
            int clubId = Game.instance.ManagedClub[0].ClubID;
            Assert.Equal(clubName, Club.GetName(clubId));
            Assert.Contains("ClubName \"" + clubName + "\"", screen);
            Assert.Contains("Next match", screen);
            Assert.Contains("Balance", screen);
            // fixtures were built for both countries
            Assert.Equal(2, Game.instance.g_season.Leagues.Select(l => l.AssocID).Distinct().Count());
        }

        [Fact]
        public void SyncCallbackStoresTheServersAnswer()
        {
            GameBoot.Start();
            GameBoot.Run("wait");

            // One wait is enough for the server's sync answer to be stored: a non-empty client id,
            // "5" save slots, the data pack changed flag and the default name pack.
            Assert.False(string.IsNullOrEmpty(PlayerPrefs.GetString("prefservercid")));
            Assert.Equal("5", PlayerPrefs.GetString("prefserversaveslots"));
            Assert.Equal(1, PlayerPrefs.GetInt("hasdatapackchanged"));
            Assert.Equal(Constants.DEFAULT_NAME_PACK_ID, PlayerPrefs.GetInt("selectednamepackid"));
            Assert.False(Game.HasInitialAjaxFailes);
        }

        [Fact]
        public void FirstRunWaitsForTheServerBeforeLoadingTheWorld()
        {
            GameBoot.Start();
            // A single frame after Start comes before the server's answer, so no club data exists
            // yet; only the wait that follows loads it.
            EngineHost.RunFrame();
            Assert.Empty(Game.instance.g_ClubData);

            GameBoot.Run("wait");
            Assert.NotEmpty(Game.instance.g_ClubData);
        }

        [Fact]
        public void EveryLeagueClubMeetsEveryOtherHomeAndAway()
        {
            GameBoot.Start();
            GameBoot.Run(NewCareer);

            List<Fixture> fixtures = Game.instance.g_season.Schedule.schedule.Sets
                .SelectMany(s => s.Fixtures).Where(Fixture.IsLeague).ToList();
            foreach (League league in Game.instance.g_season.Leagues)
            {
                // Only the first NumClubs entries of ClubID belong to the league; they are cast to
                // int to compare with the fixtures' club ids.
                List<int> clubs = league.ClubID.Take(league.NumClubs).Select(c => (int)c).ToList();
                List<Fixture> own = fixtures.Where(f => clubs.Contains(f.clubid[0])).ToList();
                // Home and away against each other gives n*(n-1) fixtures, for example 8 clubs
                // give 8*7 = 56 games with a home side from the league.
                Assert.Equal(clubs.Count * (clubs.Count - 1), own.Count);
                // A home-away pair written as "home-away" may appear only once, so no pairing is
                // played twice at the same ground.
                Assert.Equal(own.Count, own.Select(f => f.clubid[0] + "-" + f.clubid[1]).Distinct().Count());
                Assert.All(own, f => Assert.Contains(f.clubid[1], clubs));
                // one match a club per day, and kick-offs after the start of the career
                foreach (int club in clubs)
                {
                    // IsFixtureForClub takes both the home and the away games of the club.
                    List<DateTime> days = own.Where(f => Fixture.IsFixtureForClub(f, club)).Select(f => f.Time.Date).ToList();
                    Assert.Equal(days.Count, days.Distinct().Count());
                    Assert.All(days, d => Assert.True(d > Game.instance.StartDate));
                }
            }
        }

        [Fact]
        public void UnknownNamePackKeepsTheNames()
        {
            GameBoot.Start();
            GameBoot.Run("wait");
            string before = Club.GetName(Game.instance.g_ClubData.Keys.First());

            // The "call" step invokes ChangeNamePack on the Game component of GameContainer with
            // an unknown id; names and the saved pack id must stay as they were.
            GameBoot.Run("call GameContainer Game ChangeNamePack 99 Missing", "wait");

            Assert.Equal(before, Club.GetName(Game.instance.g_ClubData.Keys.First()));
            Assert.Equal(Constants.DEFAULT_NAME_PACK_ID, PlayerPrefs.GetInt("selectednamepackid"));
        }
    }
}
