/*
 * Runs an international tournament mode on top of the main game's static data. InitGame has to run
 * before Init, because Init reads the squad that PopulateStaticData builds in g_ClubPlayer for the
 * managed team. Init then seeds the shared RNG, sets up the single managed team, the injury list,
 * the start date and the competition. Continue is a coroutine that moves CurrentDate forward hour
 * by hour, sends fixture hours to Matchday.Process, and runs daily, player and competition jobs at
 * fixed hours until something asks it to stop. PreFixture reseeds Random for each fixture, loads
 * both teams, counts down match bans and sets attendance.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CielaSpike;

class InternationalGame : MonoBehaviour
{
    /// <summary>
    /// Set by Init and read by the static fixture lookups below, which dereference it and so fail
    /// until Init has run.
    /// </summary>
    public static InternationalGame Instance;
    public static bool isDesktop;

    /// <summary>
    /// Base seed drawn in Init from 0 to 999; PreFixture folds it into every fixture's seed.
    /// </summary>
    public int Seed;
    public int g_currUser;

    public string NamePackPlayerImageURL, NamePackClubImageURL, NamePackLeagueImageURL, NamePackCupImageURL;

    public DateTime CurrentDate;
    public DateTime StartDate;
    public bool timeLocked;

    /// <summary>
    /// Matchday flow position read in Continue: 0 moves to 1 and 13 moves to 0, both asking for
    /// screen 4, and 12 shifts the local hour counter by two.
    /// </summary>
    public int g_matchday_flowpos;
    public Fixture g_matchday_nextfix;
    public bool ReturningFromMatchday;
    public int g_matchday_saveseed;

    public DateTime g_fixtureTime;

    public ManagedClub[] ManagedClub;

    public InjuredPlayers g_injuredPlayers;

    public RNG Random = new RNG();

    public Dictionary<int, CountryData> g_CountryData = new Dictionary<int, CountryData>();
    public Dictionary<int, PlayerData> g_PlayerData = new Dictionary<int, PlayerData>();
    public Dictionary<int, StadiumData> g_StadiumData = new Dictionary<int, StadiumData>();

    public Schedule Schedule = new Schedule();
    public InternationalComp Competition = new InternationalComp();

    public int CurrentNamePackID = 16;
    public int DatabaseNamePackID = -1;
    public string CustomerCountryCode = string.Empty;
    public string CurrentNamePackName = "Ultra World Pack";

    /// <summary>
    /// Two match-side teams: PreFixture loads slot 0 with the fixture's first club and slot 1 with
    /// the second, and Init hands slot 0 to ManagedClub.Init.
    /// </summary>
    public Team[] g_tm = new Team[] { new Team(), new Team() };
    /// <summary>
    /// Squad lists keyed by international team ID, filled by PopulateStaticData.
    /// </summary>
    public Dictionary<int, ClubPlayer> g_ClubPlayer = new Dictionary<int, ClubPlayer>();

    public void InitGame()
    {
        PopulateStaticData();
    }

    public void Init(int managedTeamID)
    {
        Instance = this;
        System.Random random = new System.Random();
        Seed = random.Next(1000);
        Random.SetSeed(Seed);

        // The array holds one entry, so g_currUser has to be 0 here and in PreFixture.
        this.ManagedClub = new ManagedClub[1];

        this.ManagedClub[g_currUser] = new ManagedClub();
        // Throws KeyNotFoundException unless InitGame has already built a squad for managedTeamID.
        global::ManagedClub.Init(this.ManagedClub[g_currUser], (short)managedTeamID, g_ClubPlayer[managedTeamID].GetPlayersNonStatic(), g_tm[0]);

        g_injuredPlayers = new InjuredPlayers();

        StartDate = new DateTime(2018, 6, 1);
        CurrentDate = StartDate;

        Competition.InitCompetition();
    }

    void PopulateStaticData()
    {
        // These assign the main game's dictionary references, so both objects share the same data
        // rather than copies.
        g_CountryData = Game.instance.g_CountryData;
        g_PlayerData = Game.instance.g_PlayerData;
        g_StadiumData = Game.instance.g_StadiumData;

        foreach (PlayerData ply in g_PlayerData.Values)
        {
            // Players whose country maps to -1 have no international team and are skipped.
            int clubid = InternationalTeam.GetTeamID(ply.CountryDataID);
            int pleyerid = ply.PlayerDataID;
            if (clubid == -1)
                continue;

            // A squad is created when the first player for that team is seen.
            if (!g_ClubPlayer.ContainsKey(clubid))
                g_ClubPlayer.Add(clubid, new ClubPlayer());

            g_ClubPlayer[clubid].AddPlayerNonStatic(clubid, pleyerid, DateTime.MinValue);
        }
    }

    public IEnumerator Continue()
    {
        // Thread Ninja call that resumes the coroutine on the Unity main thread before game state
        // is touched.
        yield return Ninja.JumpToUnity;

        bool stopLooping = false;
        int hourOfDay = CurrentDate.Hour;
        int counter = 0;

        int nextScreen = -1;

        do
        {
            // Caps one call at 71 simulated hours: the counter reaches 72 on the 72nd pass, and
            // the loop exits before doing any work for it.
            if (++counter == 24 * 3)
            {
                stopLooping = true;
                break;
            }

            // While time is locked the clock stays put, and every pass goes to Matchday.Process.
            if (!timeLocked)
            {
                CurrentDate = CurrentDate.AddHours(1);
                AppInterface.UpdateSpinnerDate(CurrentDate);

                // hourOfDay follows CurrentDate.Hour and wraps from 23 back to 0.
                if (hourOfDay == 23)
                    hourOfDay = 0;
                else ++hourOfDay;
            }

            bool processMatchDay = false;
            if (Array.IndexOf(Constants.CONST_FIXTURE_HOURS, hourOfDay) != -1 || timeLocked)
                processMatchDay = true;

            yield return Ninja.JumpToUnity;
            stopLooping = processMatchDay && Matchday.Process();

            if (stopLooping)
            {
                if (g_matchday_flowpos == 0)
                {
                    nextScreen = 4;
                    g_matchday_flowpos = 1;
                }

                if (g_matchday_flowpos == 13)
                {
                    nextScreen = 4;
                    g_matchday_flowpos = 0;
                }

                // This moves only the local hour counter by two, not CurrentDate.
                if (g_matchday_flowpos == 12)
                    hourOfDay += 2;
            }

            // Fixed-hour jobs run after the matchday step in the same pass; at hour 7 stopLooping
            // is replaced by the result of Player.Process.
            switch (hourOfDay)
            {
                case 0:
                    UI.GetInstance().UpdateLoadingSpinnerText();
                    Messages.CleanupInbox();
                    break;

                case 7:
                    // Morale is processed once a month, at 07:00 on the 1st.
                    if (CurrentDate.Day == 1)
                        Player.ProcessMorale();

                    stopLooping = Player.Process();
                    if (stopLooping)
                        nextScreen = 4;
                    break;

                // At 20:00 the competition is moved one step through its states; any other state
                // does nothing here.
                case 20:
                    switch (Competition.Status)
                    {
                        case InternationalCompStatus.NotInitialised:
                            Competition.InitCompetition();
                            break;

                        case InternationalCompStatus.GroupStageComplete:
                            Competition.DrawCupFromGroups();
                            break;

                        case InternationalCompStatus.AwaitingCupDraw:
                            Competition.DrawNextRound(Competition.cup.Turn.Count - 1);
                            break;
                    }
                    break;
            }
        }
        while (!stopLooping);


        yield return Ninja.JumpToUnity;
    }

    public static Fixture ClubHasUnplayedMatchToday(int clubid)
    {
        return ClubHasUnplayedMatchOnDate(clubid, Instance.CurrentDate);
    }

    public static Fixture ClubHasUnplayedMatchOnDate(int clubid, DateTime thedate)
    {
        // The search window runs from the truncated date to one day later; for example, 14:30 on a
        // day gives that midnight to the next midnight.
        DateTime compDate = Helpers.TruncateDate(thedate);
        DateTime endDate = compDate.AddDays(1);
        endDate.AddSeconds(-60);
        FixtureSetList theSchedule = Instance.Schedule.schedule;
        int fixsetcount = theSchedule.Count();
        for (int i = 0; i < fixsetcount; ++i)
        {
            // The schedule is treated as date-ordered, so the first set at or past the window's
            // end stops the search; this also makes the upper bound exclusive.
            if (theSchedule[i].Date >= endDate)
                return null;

            if (theSchedule[i].Date >= compDate && theSchedule[i].Date <= endDate)
            {
                List<Fixture> fixList = theSchedule[i].Fixtures;
                var iMax = fixList.Count;
                for (int j = 0; j < iMax; j++)
                {
                    Fixture fix = fixList[j];
                    // A first-side possession of 0 marks a fixture as unplayed; League.Init
                    // creates fixtures with it set to 0.
                    if (fix.possession[0] == 0)
                    {
                        if (fix.clubid[0] == clubid
                            || fix.clubid[1] == clubid)
                        {
                            // Returns the first such fixture in schedule order, whichever side the
                            // club is on.
                            return fix;
                        }
                    }
                }
            }
        }

        return null;
    }

    public void PreFixture(Fixture fixture, DateTime fixturetime)
    {
        PreFixture(fixture, fixturetime, false);
    }


    public void PreFixture(Fixture fixture, DateTime fixturetime, bool replay)
    {
        // The seed depends only on the base seed, kick-off time and both club IDs, so replaying
        // the same fixture reproduces the same random sequence.
        int seed = ((this.Seed + fixturetime.GetEpochSeconds() + fixture.clubid[0] + fixture.clubid[1])*1234) % 32768;
        this.Random.SetSeed(seed);

        if (!replay)
        {
            bool neverSeenVideoAd = false;
            int[] hf = new int[2];
            int[] regain = new int[2];
            hf[0] = 1;
            regain[0] = 1;
            hf[1] = 1;
            regain[1] = 1;

            // neverSeenVideoAd is true only for fixtures that don't involve the managed team.
            if (fixture.clubid[0] == this.ManagedClub[g_currUser].ClubID || fixture.clubid[1] == this.ManagedClub[g_currUser].ClubID)
            {
                neverSeenVideoAd = false;
            }
            else
            {
                neverSeenVideoAd = true;
            }

            // Both sides load with hf 0 and regain 1, whatever was set above.
            regain[0] = 1;
            hf[0] = 0;

            regain[1] = 1;
            hf[1] = 0;

            Team.LoadTeam(g_tm[0], (short)0, fixture.clubid[0], fixturetime, neverSeenVideoAd, hf[0], regain[0], fixture.competitiontype, fixture.competitionid);
            Team.LoadTeam(g_tm[1], (short)1, fixture.clubid[1], fixturetime, neverSeenVideoAd, hf[1], regain[1], fixture.competitiontype, fixture.competitionid);
        }

        // Each fixture either club plays counts its players' match bans down by one, replays
        // included, and a ban is removed when it reaches zero.
        for (int j = 0; j < 2; j++)
        {
            int clubID = fixture.clubid[j];

            int[] players = ClubPlayer.GetPlayers(clubID).ToArray();
            int iMax1 = players.Length;
            for (int k = 0; k < iMax1; k++)
            {
                int playerid = players[k];
                if (Competition.matchban.ContainsKey(playerid))
                {
                    if (Competition.matchban[playerid] > 0)
                        Competition.matchban[playerid]--;

                    if (Competition.matchban[playerid] == 0)
                        Competition.matchban.Remove(playerid);
                }
            }
        }

        int iStadiumSize = 0;

        // Attendance starts at 1.4 times the home draw, gains a quarter of the away draw when that
        // is larger, then gets 750 minus a roll of 0 to 1500. For example, a home draw of 10000
        // gives 14000, an away draw of 20000 adds 5000 for 19000, adding 750 gives 19750, and a
        // roll of 300 leaves 19450.
        fixture.attendance = (int)(Club.GetAttendance(fixture.clubid[0], fixturetime) * 1.4);

        iStadiumSize = StadiumData.GetSize(fixture.stadiumid);

        if (Club.GetAttendance(fixture.clubid[1], fixturetime) > fixture.attendance)
        {
            int iAwayDrawInc = (Club.GetAttendance(fixture.clubid[1], fixturetime) / 4);
            fixture.attendance = fixture.attendance + iAwayDrawInc;
        }

        fixture.attendance = fixture.attendance + 750;
        fixture.attendance = fixture.attendance - Random.GetRand() % 1501;

        // A full ground is set to capacity less 0 to 50; for example, 19450 at an 18000-seat
        // stadium becomes 18000 minus up to 50.
        if (fixture.attendance >= iStadiumSize)
        {
            fixture.attendance = iStadiumSize;
            fixture.attendance = fixture.attendance - Random.GetRand() % 51;
        }

        // This runs after the cap, so a ground smaller than 500 still reports a crowd from
        // GetRand(500, 600).
        if (fixture.attendance < 500)
        {
            fixture.attendance = Random.GetRand(500, 600);
        }
    }
}
