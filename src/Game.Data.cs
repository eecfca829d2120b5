using System;
using UnityEngine;

public partial class Game : MonoBehaviour
{
    public static class MatchdayFlowPos
    {
        public const int PreMatchday = Constants.CONST_MATCHDAY_FLOW_POS_OFF;
        public const int Fixtures = Constants.CONST_MATCHDAY_FLOW_POS_FIXTURES;
        public const int Preview = Constants.CONST_MATCHDAY_FLOW_POS_PREVIEW;
        public const int Tactics = Constants.CONST_MATCHDAY_FLOW_POS_TACTICS;
        public const int Matchday = Constants.CONST_MATCHDAY_FLOW_POS_MATCHDAY;
        public const int Play = Constants.CONST_MATCHDAY_FLOW_POS_PLAY;
        public const int Cup = Constants.CONST_MATCHDAY_FLOW_POS_BRINGUPTODATE;
        public const int PostMatchday = Constants.CONST_MATCHDAY_FLOW_POS_BREAKOUT;
    }

    /// <summary>
    /// Fills the world's tables from the data file in Resources (names come after, from the name
    /// pack): countries, leagues, stadiums, clubs and their squads, players, managers, domestic
    /// cups and continental competitions (with last season's holder in g_continental_seasonlog),
    /// with the id lookups.
    /// </summary>
    public void PopulateStaticData(object data)
    {
        g_CountryData = new System.Collections.Generic.Dictionary<int, CountryData>();
        foreach (string[] row in DataFile.ReadTable("Countries"))
        {
            g_CountryData[int.Parse(row[0])] = new CountryData(row);
        }

        g_LeagueData = new System.Collections.Generic.Dictionary<int, LeagueData>();
        foreach (string[] row in DataFile.ReadTable("Leagues"))
        {
            LeagueData league = new LeagueData(row);
            g_LeagueData[league.LeagueID] = league;
        }

        g_StadiumData = new System.Collections.Generic.Dictionary<int, StadiumData>();
        g_StadiumDataIDLookup = new System.Collections.Generic.Dictionary<int, int>();
        foreach (string[] row in DataFile.ReadTable("Stadiums"))
        {
            int stadiumID = int.Parse(row[0]);
            g_StadiumData[stadiumID] = new StadiumData(row);
            g_StadiumDataIDLookup[stadiumID] = stadiumID;
        }

        g_ClubData = new System.Collections.Generic.Dictionary<int, Club>();
        g_ClubDataIDLookup = new System.Collections.Generic.Dictionary<int, int>();
        g_ClubPlayer = new System.Collections.Generic.Dictionary<int, ClubPlayer>();
        foreach (string[] row in DataFile.ReadTable("Clubs"))
        {
            Club club = new Club(row);
            g_ClubData[club.ClubDataID] = club;
            g_ClubDataIDLookup[club.ClubDataID] = club.ClubDataID;
            g_ClubDataLastClubIndex = Math.Max(g_ClubDataLastClubIndex, club.ClubDataID);
            g_ClubPlayer[club.ClubDataID] = new ClubPlayer();
            g_LeagueData[int.Parse(row[2])].ClubIDs.Add((short)club.ClubDataID);
        }

        g_PlayerData = new System.Collections.Generic.Dictionary<int, PlayerData>();
        g_playerDataIDLookup = new System.Collections.Generic.Dictionary<int, int>();
        g_playerclub = new System.Collections.Generic.Dictionary<int, int>();
        foreach (string[] row in DataFile.ReadTable("Players"))
        {
            PlayerData player = new PlayerData(row);
            int clubID = int.Parse(row[17]);
            g_PlayerData[player.PlayerDataID] = player;
            g_playerDataIDLookup[player.PlayerDataID] = player.PlayerDataID;
            g_PlayerData_NextPlayerID = Math.Max(g_PlayerData_NextPlayerID, player.PlayerDataID + 1);
            g_ClubPlayer[clubID].AddPlayerNonStatic(clubID, player.PlayerDataID, DateTime.MinValue);
            g_playerclub[player.PlayerDataID] = clubID;
        }

        g_ManagerData = new System.Collections.Generic.Dictionary<int, ManagerData>();
        foreach (string[] row in DataFile.ReadTable("Managers"))
        {
            ManagerData manager = new ManagerData(row);
            g_ManagerData[manager.ManagerDataID] = manager;
        }

        g_CupData = new System.Collections.Generic.Dictionary<string, CupData[]>();
        foreach (string[] row in DataFile.ReadTable("Cups"))
        {
            CupData cup = new CupData(row);
            string code = CountryData.GetCode(cup.AssociationID);
            CupData[] cups;
            if (!g_CupData.TryGetValue(code, out cups) || cups.Length <= cup.CompetitionID)
            {
                CupData[] grown = new CupData[cup.CompetitionID + 1];
                if (cups != null)
                {
                    Array.Copy(cups, grown, cups.Length);
                }
                cups = grown;
                g_CupData[code] = cups;
            }
            cups[cup.CompetitionID] = cup;
        }

        g_continentalCompetitions = new System.Collections.Generic.Dictionary<int, ContinentalComp>();
        g_continental_seasonlog = new System.Collections.Generic.List<ContinentalSeasonLogDictionary>();
        foreach (string[] row in DataFile.ReadTable("ContinentalComps"))
        {
            ContinentalComp comp = new ContinentalComp();
            comp.competitionid = int.Parse(row[0]);
            foreach (string continent in row[1].Split(';'))
            {
                comp.continents.Add(int.Parse(continent));
            }
            comp.startmonth = int.Parse(row[2]);
            comp.numclubs = int.Parse(row[3]);
            comp.numgroups = int.Parse(row[4]);
            foreach (string entry in row[5].Split(';'))
            {
                string[] assoc = entry.Split(':');
                ContinentalCompAssocInfo info = new ContinentalCompAssocInfo();
                info.associd = int.Parse(assoc[0]);
                info.minteams = int.Parse(assoc[1]);
                comp.associations.Add(info);
            }
            g_continentalCompetitions[comp.competitionid] = comp;
            while (g_continental_seasonlog.Count <= comp.competitionid)
            {
                g_continental_seasonlog.Add(new ContinentalSeasonLogDictionary());
            }
            g_continental_seasonlog[comp.competitionid][row[6]] = int.Parse(row[7]);
        }

        g_InternationalTeamData = new System.Collections.Generic.Dictionary<int, InternationalTeam>();
        foreach (string[] row in DataFile.ReadTable("InternationalTeams"))
        {
            InternationalTeam team = new InternationalTeam(row);
            g_InternationalTeamData[team.InternationalTeamID] = team;
        }
    }

    /// <summary>
    /// Names the world from the built-in name pack, the default pack.
    /// </summary>
    public void LoadNamePackFromResources()
    {
        DataFile.ApplyNamePack(Resources.Load<TextAsset>(Constants.NAME_PACK_FILE_NAME).text);
        CurrentNamePackID = Constants.DEFAULT_NAME_PACK_ID;
        CurrentNamePackName = Constants.DEFAULT_NAME_PACK_NAME;
    }

    /// <summary>
    /// Downloads name pack packID from the server and names the world from it, over the built-in
    /// names (a pack may name only part of the world). The choice is kept in the prefs and closes
    /// the data-pack modal. A pack that cannot be downloaded changes nothing.
    /// </summary>
    public void ChangeNamePack(int packID, string packName = null)
    {
        System.Collections.Generic.Dictionary<string, string> headers = new System.Collections.Generic.Dictionary<string, string>();
        if (PlayerPrefs.HasKey(Constants.PREFS_SESSION_ID))
        {
            headers.Add("Cookie", PlayerPrefs.GetString(Constants.PREFS_SESSION_ID));
        }
        WWW www = new WWW(Constants.AJAX_NAME_PACK_DOWNLOAD + packID, null, headers);
        while (!www.isDone)
        {
        }

        if (!Helpers.WebRequestSuccessful(www))
        {
            Debug.LogWarning("Name pack " + packID + " could not be loaded: " + www.error);
            Helpers.ShowToast(Translation.GetText("dialog-error"));
            return;
        }

        UnloadDataPack();
        DataFile.ApplyNamePack(www.text);
        CurrentNamePackID = packID;
        DatabaseNamePackID = packID;
        if (packName != null)
        {
            CurrentNamePackName = packName;
        }
        else if (PlayerPrefs.HasKey(Constants.PREFS_NAME_PACK_NAME))
        {
            CurrentNamePackName = PlayerPrefs.GetString(Constants.PREFS_NAME_PACK_NAME);
        }
        PlayerPrefs.SetInt(Constants.PREFS_SELECTED_NAME_PACK_ID, packID);
        PlayerPrefs.SetString(Constants.PREFS_NAME_PACK_NAME, CurrentNamePackName);
        PlayerPrefs.SetInt(Constants.PREFS_HAS_DATAPACK_CHANGED, 1);

        Transform modals = ModalController.Instance().transform;
        for (int i = 0; i < modals.childCount; i++)
        {
            if (modals.GetChild(i).name == "DataPackModal(Clone)")
            {
                ModalController.Instance().CloseModal();
                break;
            }
        }

        // In a career the top bar, the competition tabs, the messages and the screen shown are drawn
        // again with the new names.
        UI ui = UI.GetInstance();
        if (ui.topBar != null && ui.topBar.activeInHierarchy && screenStack.Count > 0 && screenStack[screenStack.Count - 1] == ui.g_currentscreen)
        {
            Messages.RefreshMessageContent();
            ui.ChangeCompMenuToMatchCountry(Club.GetCountryDataID(GetCurrentUserClubID()), Club.GetLeagueDataId((short)GetCurrentUserClubID()));
            ui.UpdateTopBar();
            ui.ScreenSpecifics(ui.g_currentscreen, screenStackOpts[screenStackOpts.Count - 1]);
        }
    }

    /// <summary>
    /// Back to the built-in names.
    /// </summary>
    public void UnloadDataPack()
    {
        LoadNamePackFromResources();
    }

    public void AddTrophies()
    {
        int associationID = Club.GetAssociationID(GetCurrentUserClubID());
        foreach (System.Collections.Generic.KeyValuePair<int, LeagueData> pair in g_LeagueData)
        {
            if (pair.Value.AssociationID == associationID)
            {
                foreach (System.Collections.Generic.KeyValuePair<short, int> honour in pair.Value.Honours)
                {
                    Trophy.AddToTrophyWinList(honour.Value, honour.Key, pair.Value.Name, pair.Key);
                }
            }
        }
    }

    /// <summary>
    /// After a save is loaded: stadiums of the data file that the save lacks are added, and
    /// stadiums without a name are named from the built-in pack.
    /// </summary>
    public void LoadStadiumsFromNamePack()
    {
        foreach (string[] row in DataFile.ReadTable("Stadiums"))
        {
            int stadiumID = int.Parse(row[0]);
            if (!g_StadiumData.ContainsKey(stadiumID))
            {
                g_StadiumData[stadiumID] = new StadiumData(row);
            }
        }
        DataFile.ApplyStadiumNames(DataFile.ReadBuiltInNamePack(), true);
    }

    /// <summary>
    /// After a save is loaded: managers of the data file that the save lacks are added and named
    /// from the built-in pack, and the user (manager 0) manages the loaded club.
    /// </summary>
    public void PopulateManagerDataAfterLoad()
    {
        foreach (string[] row in DataFile.ReadTable("Managers"))
        {
            ManagerData manager = new ManagerData(row);
            if (!g_ManagerData.ContainsKey(manager.ManagerDataID))
            {
                g_ManagerData[manager.ManagerDataID] = manager;
            }
        }
        DataFile.ApplyManagerNames(DataFile.ReadBuiltInNamePack(), true);
        if (g_ManagerData.ContainsKey(0))
        {
            g_ManagerData[0].ClubID = GetCurrentUserClubID();
        }
    }

    /// <summary>
    /// The 6:00 look at the manager's job: the season's games so far are counted into his season
    /// history, and once more than 8 are played with the results confidence run out, the chairman
    /// sacks him (message 5) and the job offers are shown. True when he was sacked.
    /// </summary>
    public bool checkedManagerSackng()
    {
        ManagedClub managedClub = ManagedClub[g_currUser];
        CareerEntry career;
        if (managedClub.sacked || managedClub.ClubID == 0 || !ManagedProfile.CareerHistory.TryGetValue(managedClub.ClubID, out career))
        {
            return false;
        }
        string seasonId = g_season.SeasonID;
        if (!career.seasonHistory.ContainsKey(seasonId))
        {
            career.seasonHistory.Add(seasonId, new SeasonHistory());
        }
        DateTime seasonStart = Association.GetSeasonStartDate(managedClub.AssociationID, Association.GetCurrentSeasonID(managedClub.AssociationID));
        int gamesPlayed = Club.GetNumberOfGames(managedClub.ClubID, seasonStart > career.StartDate ? seasonStart : career.StartDate, CurrentDate);
        career.seasonHistory[seasonId].gamesPlayed = gamesPlayed;
        if (gamesPlayed <= 8 || ManagedProfile.resultsConfidence > ManagerProfile.MIN_CONFIDENCE)
        {
            return false;
        }
        managedClub.sacked = true;
        Messages.Add(Constants.CONST_MESSAGE_TYPE_MANAGER_SACKED, managedClub.ClubID, 0, 1, null);
        ModalController.Instance().showSackedJobOffersModal();
        return true;
    }

    /// <summary>
    /// Readies a fixture for its match: the RNG seeded from the fixture, both sides loaded into
    /// g_tm (kept on a replay), one match taken off the bans of both squads in the fixture's
    /// competition, and the crowd.
    /// </summary>
    public static void PreFixture(Fixture fixture, DateTime fixturetime, bool replay)
    {
        int seed = ((instance.Seed + fixturetime.GetEpochSeconds() + fixture.clubid[0] + fixture.clubid[1]) * 1234) % 32768;
        instance.Random.SetSeed(seed);

        if (!replay)
        {
            bool neverSeenVideoAd = !Fixture.IsFixtureForClub(fixture, GetCurrentUserClubID());
            Team.LoadTeam(instance.g_tm[0], (short)0, fixture.clubid[0], fixturetime, neverSeenVideoAd, 0, 1, fixture.competitiontype, fixture.competitionid);
            Team.LoadTeam(instance.g_tm[1], (short)1, fixture.clubid[1], fixturetime, neverSeenVideoAd, 0, 1, fixture.competitiontype, fixture.competitionid);
        }

        System.Collections.Generic.Dictionary<int, int> bans = null;
        if (fixture.competitiontype == CompetitionType.Continental)
        {
            bans = instance.g_continentalCompetitions[fixture.competitionid].matchban;
        }
        else if (fixture.competitiontype != Constants.CONST_COMPETITION_TYPE_FRIENDLY && instance.g_association.ContainsKey(fixture.countryid))
        {
            bans = instance.g_association[fixture.countryid].MatchBan;
        }
        for (int j = 0; j < 2 && bans != null; j++)
        {
            foreach (int playerid in ClubPlayer.GetPlayers(fixture.clubid[j]))
            {
                if (bans.ContainsKey(playerid))
                {
                    if (bans[playerid] > 0)
                        bans[playerid]--;

                    if (bans[playerid] == 0)
                        bans.Remove(playerid);
                }
            }
        }

        fixture.attendance = (int)(Club.GetAttendance(fixture.clubid[0], fixturetime) * 1.4);
        int iStadiumSize = StadiumData.GetSize(fixture.stadiumid);
        if (fixture.stadiumid == Club.GetStadiumDataID(GetCurrentUserClubID()))
        {
            iStadiumSize += instance.g_AddedStadiumSeats;
        }
        int awayAttendance = Club.GetAttendance(fixture.clubid[1], fixturetime);
        if (awayAttendance > fixture.attendance)
        {
            fixture.attendance += awayAttendance / 4;
        }
        fixture.attendance = fixture.attendance + 750 - instance.Random.GetRand() % 1501;
        if (fixture.attendance >= iStadiumSize)
        {
            fixture.attendance = iStadiumSize - instance.Random.GetRand() % 51;
        }
        if (fixture.attendance < 500)
        {
            fixture.attendance = instance.Random.GetRand(500, 600);
        }
    }

    /// <summary>
    /// Writes the match scene's result into the fixture as PostFixture reads it: score, shoot-out,
    /// possession as each side's share of the time on the ball, goals, assists, bookings,
    /// sendings-off, injuries (the engine gives no length, so one is drawn as the quick engine
    /// does), substitutions, and every player's performance by line-up slot (fixture player n is
    /// slot n-1; 0 for one who did not play). The engine's clock seconds become match minutes
    /// counted from 1.
    /// </summary>
    public static void SaveFixtureFromSE(ref Fixture fixture, cMatchStats matchStats, cMatchSetup matchSetup)
    {
        Fixture fix = fixture;
        SeFixtureInfo.TeamInfo[] teams = { instance.g_fixInfo.fixtureInfo.home, instance.g_fixInfo.fixtureInfo.away };
        cTeamStats[] stats = { matchStats.teams["home"], matchStats.teams["away"] };
        fix.possession[0] = Mathf.Clamp(Mathf.RoundToInt(100f * stats[0].poss / Mathf.Max(1f, stats[0].poss + stats[1].poss)), 1, 99);
        fix.possession[1] = 100 - fix.possession[0];
        fix.goal = new System.Collections.Generic.List<Goal>();
        fix.assist = new System.Collections.Generic.List<Assist>();
        fix.yellow = new System.Collections.Generic.List<GameEvent>();
        fix.red = new System.Collections.Generic.List<GameEvent>();
        fix.injury = new System.Collections.Generic.List<Injury>();
        fix.sub = new System.Collections.Generic.List<Sub>();
        for (int s = 0; s < 2; s++)
        {
            fix.score[s] = stats[s].score;
            fix.pen[s] = stats[s].shootout;
            int[] ids = s == 0 ? fix.tm1_playerid : fix.tm2_playerid;
            int[] performance = s == 0 ? fix.tm1_performance : fix.tm2_performance;
            for (int n = 1; n < teams[s].players.Length && n <= ids.Length; n++)
            {
                int id = teams[s].players[n].id;
                ids[n - 1] = id;
                performance[n - 1] = Math.Max(0, stats[s].playerStats[n].perf);
                stats[s].scorerInfo[n].ForEach(clock => fix.goal.Add(new Goal { playerid = id, time = (int)(clock / 60) + 1 }));
                stats[s].assistInfo[n].ForEach(clock => fix.assist.Add(new Assist { playerid = id, time = (int)(clock / 60) + 1 }));
                stats[s].ycInfo[n].ForEach(clock => fix.yellow.Add(new GameEvent { playerid = id, time = (int)(clock / 60) + 1 }));
                if (stats[s].rcInfo[n] != 0)
                {
                    fix.red.Add(new GameEvent { playerid = id, time = stats[s].rcInfo[n] / 60 + 1 });
                }
            }
            foreach (int n in stats[s].injIDs)
            {
                int chance = instance.Random.GetRand(99);
                int length = chance < 55 ? instance.Random.GetRand(1, 7) : (chance < 80 ? instance.Random.GetRand(8, 21) : (chance < 95 ? instance.Random.GetRand(22, 60) : instance.Random.GetRand(61, 84)));
                System.Collections.Generic.List<int> types = InjuriesData.GetInjuryIDsFromLength(length);
                fix.injury.Add(new Injury { playerid = teams[s].players[n].id, length = length, type = types[instance.Random.GetRand(types.Count - 1)] });
            }
            foreach (cSub sub in stats[s].sub)
            {
                fix.sub.Add(new Sub { playerOff = teams[s].players[sub.playerOff].id, playerOn = teams[s].players[sub.playerOn].id, time = (int)(sub.time / 60) + 1 });
            }
        }
        fix.goal.Sort((a, b) => a.time.CompareTo(b.time));
        fix.assist.Sort((a, b) => a.time.CompareTo(b.time));
    }
}
