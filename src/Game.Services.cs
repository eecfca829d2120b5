/*
 * Runs the monthly awards, squad and season repairs, manager levelling, shop pricing, the return
 * from a match, special offer checks and platform sign-in for the Game class, plus a helper that
 * records a coroutine's yielded values. The award methods read league, club and player statistics
 * for a date window and store winners in per-month dictionaries keyed by month number. They also
 * queue a message carrying the winners. The health checks walk club squads and call the Transfers
 * respawn helpers to top up goalkeepers and squad sizes. Many methods read and write shared state
 * on the Game instance, such as CurrentDate, g_season and ManagedClub[g_currUser].
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs an enumerator as a Unity coroutine on the given owner and keeps the last value it yielded
/// in result, so a caller can yield on coroutine and then read result.
/// </summary>
public class CoroutineWithData
{
    public Coroutine coroutine { get; private set; }
    public object result;
    private IEnumerator target;
    /// <summary>
    /// The coroutine is started inside the constructor, so the target begins running at once;
    /// result stays null if the target never yields.
    /// </summary>
    public CoroutineWithData(MonoBehaviour owner, IEnumerator target)
    {
        this.target = target;
        this.coroutine = owner.StartCoroutine(Run());
    }

    /// <summary>
    /// Steps the wrapped enumerator by hand and stores each Current before handing it to Unity, so
    /// yielded instructions such as WaitForSeconds still pause the wrapper; when the target ends,
    /// result holds its final yielded value.
    /// </summary>
    private IEnumerator Run()
    {
        while (target.MoveNext())
        {
            result = target.Current;
            yield return result;
        }
    }
}

public partial class Game : MonoBehaviour {
    public static string latestVersion = string.Empty;
    private static bool runAuthenticate = true;
    public static string CurrencySymbol = "£";

    public struct PlayedGameInfo
    {
        public int homeScore;
        public int awayScore;
    }

    #region NotificationService.cs
    /// <summary>
    /// Builds a 1-4-4-2 team of the month from division 1 of the managed club's association.
    /// Players are grouped by position and kept only if they made enough appearances in the window.
    /// Each group is ranked by average, and slots are filled from the top of each ranking. The
    /// result replaces the month's entry in g_TeamOfTheMonth and is queued as an award message.
    /// </summary>
    void TeamOfTheMonth(bool isSeason = false)
    {
        // The month 28 days before the current date keys the award, so a run early in a month
        // files it under the previous month.
        DateTime previousMonth = CurrentDate.AddSeconds(-DateTimeExt.SECONDS_IN_28_DAYS);
        int key = previousMonth.Month;

        // The window start comes from getTeamAwardMinDate, which receives isSeason.
        DateTime startDate = getTeamAwardMinDate(isSeason);

        DateTime endDate = CurrentDate;
        endDate = endDate.AddDays(1);
        // Moves to the last day of the month before CurrentDate plus one day: on the 15th this
        // gives the last day of the previous month, but on the last day of a month it gives
        // CurrentDate itself.
        endDate = endDate.AddDays(-endDate.Day);

        // The month's entry is reset to an empty team first, so an early return below leaves it
        // empty rather than keeping an older team.
        if (!g_TeamOfTheMonth.ContainsKey(key))
        {
            g_TeamOfTheMonth.Add(key, new BestTeamDictionary());
        }
        else
        {
            g_TeamOfTheMonth[key] = new BestTeamDictionary();
        }

        //Get Tier 1 leagues
        int managedClubID = GetCurrentUserClubID();
        int topDiv = Club.GetDivision((short)managedClubID);
        int assocId = Club.GetAssociationID(managedClubID);

        League topDivision = null;
        // This code looks for division 1 for managed clubs association
        foreach (League l in g_season.Leagues)
        {
            if (l.AssocID == assocId && l.Division == 1)
            {
                topDivision = l;
                break;
            }
        }

        int numTeams = topDivision.NumClubs;
        Dictionary<string,Dictionary<int,float>> bestTeam = new Dictionary<string, Dictionary<int, float>>();

        for (int j = 0; j < numTeams; j++)
        {
            // ClubIX gives the index into ClubID for slot j.
            int clubID = topDivision.ClubID[topDivision.ClubIX[j]];
            List<int> players = Club.GetPlayers(clubID);

            Dictionary<int, PlayerStats> teamStats = Club.GetCurrentSeasonStats(clubID, startDate, endDate);

            int numGamesPlayed = Club.GetNumberOfGames(clubID, startDate, endDate);

            for(int i = 0; i < players.Count; i++) {
            	int playerID = players[i];
            	float playerAvg = 0f;
            	// Grouping tests the Position bitmask against 1, 14, 8176 and 57344 in turn and
            	// takes the first match; a position matching none leaves posString empty.
            	int playerPos = PlayerData.GetPosition(playerID);
            	string posString = string.Empty;
            	if((playerPos & 1) != 0) { posString = "gk"; }
            	else if((playerPos & 14) != 0) { posString = "def"; }
            	else if((playerPos & 8176) != 0) { posString = "mid"; }
            	else if((playerPos & 57344) != 0) { posString = "forward"; }
            	
            	// Appearance rule: with 8 club games a player needs 6 appearances, and with 7
            	// games, 0.75 × 7 = 5.25, so 6 are needed again.
            	if (teamStats.ContainsKey(playerID) && teamStats[playerID].App >= (0.75 * numGamesPlayed))
            	{
            		playerAvg = teamStats[playerID].AvP;            		
            	}
            	
            	// Only positive averages enter the ranking; a repeated player ID overwrites its
            	// earlier average.
            	if (playerAvg > 0)
	            {
		            if(!bestTeam.ContainsKey(posString)) { bestTeam.Add(posString, new Dictionary<int, float>()); }
	            	if(!bestTeam[posString].ContainsKey(playerID)) {
		                bestTeam[posString].Add(playerID, playerAvg);
	            	} else {
		            	bestTeam[posString][playerID] = playerAvg;
	            	}
				}
            }
        }

        // With fewer than four groups, at least one of the four groups indexed below is missing,
        // so the method returns and leaves the month's entry empty.
        if(bestTeam.Count < 4) { return; }

        //Sort
        bestTeam["gk"] = bestTeam["gk"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
        bestTeam["def"] = bestTeam["def"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
        bestTeam["mid"] = bestTeam["mid"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
        bestTeam["forward"] = bestTeam["forward"].OrderByDescending(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value);
        
        BestTeamDictionary finalBestTeam = new BestTeamDictionary();
        
        // Slot filling runs per group, with slot counters that reset for each group.
        foreach(string key2 in bestTeam.Keys) {
        	finalBestTeam.Add(key2, new PlayerForBestTeamList());
        	int numCentre = 0;
        	int numRight = 0;
        	int numLeft = 0;
        	int numPlayers = 0;
            foreach(int playerID in bestTeam[key2].Keys) {
               	// The side is decided by the preferred position, not by the position used for
               	// grouping above.
               	int playerPos = PlayerData.GetPreferredPosition(playerID);
           	    float playerAvg = bestTeam[key2][playerID];
           	    int clubID = Player.GetClubID(playerID);
           	    if(key2 == "def" || key2 == "mid") {
	           	    // Slots are tried left, then right, then centre, so a player whose preferred
	           	    // position matches several masks takes the first open one; each group allows
	           	    // one left, one right and two centre.
	           	    if (((playerPos & 9362) != 0) && numLeft == 0)
	                {
	                	PlayerForBestTeam playera = new PlayerForBestTeam();
	                	playera.playerID = playerID;
	                	playera.playerPosition = playerPos;
	                	playera.posString = key2 + "-left";
	                	playera.playerAvg = playerAvg;
	                	playera.clubID = clubID;
	                	finalBestTeam[key2].Add(playera);
	                	numPlayers++;
	                	numLeft++;
	                }
	                else if (((playerPos & 37448) != 0) && numRight == 0)
	                {
	                	PlayerForBestTeam playerb = new PlayerForBestTeam();
	                	playerb.playerID = playerID;
	                	playerb.playerPosition = playerPos;
	                	playerb.posString = key2 + "-right";
	                	playerb.playerAvg = playerAvg;
	                	playerb.clubID = clubID;
	                	finalBestTeam[key2].Add(playerb);
	                	numPlayers++;
	                	numRight++;
	                }
	                else if (((playerPos & 18724) != 0) && numCentre < 2)
	                {
	                	PlayerForBestTeam playerc = new PlayerForBestTeam();
	                	playerc.playerID = playerID;
	                	playerc.playerPosition = playerPos;
	                	// Centre slots are named centre-0 and centre-1 from the running count.
	                	playerc.posString = key2 + "-centre-" + numCentre; 
	                	playerc.playerAvg = playerAvg;
	                	playerc.clubID = clubID;
	                	finalBestTeam[key2].Add(playerc);
	                	numPlayers++;
	                	numCentre++;
	                }
	                else if (numPlayers == 4) {
	            		break;
	            	}
	            } else {
	            	// Only the top-ranked goalkeeper is taken before the loop ends.
	            	if(key2 == "gk") {
	            		PlayerForBestTeam playera = new PlayerForBestTeam();
	                	playera.playerID = playerID;
	                	playera.playerPosition = playerPos;
	                	playera.posString = key2;
	                	playera.playerAvg = playerAvg;
	                	playera.clubID = clubID;
	                	finalBestTeam[key2].Add(playera);
	            		break;
	            	}
	            	else if(key2 == "forward") {
	            		// The first two forwards in the ranking become forward-0 and forward-1;
	            		// later ones are skipped without leaving the loop.
	            		if(numCentre < 2) {
							PlayerForBestTeam playerc = new PlayerForBestTeam();
		                	playerc.playerID = playerID;
		                	playerc.playerPosition = playerPos;
		                	playerc.posString = key2 + "-" + numCentre;
		                	playerc.playerAvg = playerAvg;
		                	playerc.clubID = clubID;
		                	finalBestTeam[key2].Add(playerc);
		                	numCentre++;
	                	}
	            	} else if (numPlayers == 2) {
	            		break;
	            	}
	            }
	        }
	    }

        g_TeamOfTheMonth[key] = finalBestTeam;

	    // The award message carries the whole team as its single payload item.
	    Messages.Add((int)Message.AWARD_TEAMOFTHEMONTH, new object[] {finalBestTeam});
    }

    /// <summary>
    /// For each league in the season, picks the player older than 23 with the highest average of
    /// form values over the previous calendar month. It stores one winner per league, keyed by
    /// LeagueDataID, and queues an award message. It runs once for each month key.
    /// </summary>
    void BestPlayerOfTheMonth()
    {
           
        DateTime previousMonth = CurrentDate.AddSeconds(-DateTimeExt.SECONDS_IN_28_DAYS);
        int key = previousMonth.Month;

        DateTime startDate = previousMonth;
        // Example: on the 1st of a month, previousMonth falls in the prior month, and subtracting
        // Day - 1 days moves to that month's 1st.
        startDate = startDate.AddDays(-(startDate.Day - 1));

        DateTime endDate = CurrentDate;
        endDate = endDate.AddDays(1);
        endDate = endDate.AddDays(-endDate.Day);

        BestPlayerDictionary bestPlayers = new BestPlayerDictionary();

        // A month that already has an entry is skipped entirely; otherwise an empty entry is added
        // first and stays empty if no one wins.
        if (!g_playersOfTheMonth.ContainsKey(key))
        {
            g_playersOfTheMonth.Add(key, new BestPlayerDictionary());
        }
        else
        {
            return;
        }

        for (int i = 0; i < g_season.Leagues.Count; i++)
        {
            League thisLeague = g_season.Leagues[i];
            string leagueName = LeagueData.GetName(thisLeague.LeagueDataID);
            int numTeams = thisLeague.NumClubs;
            // The bests start at 0 for each league, so a winner needs an average of at least 1.
            int bestOldPoints = 0;
            int bestYoungPoints = 0;

            for (int j = 0; j < numTeams; j++)
            {
            	int clubID = thisLeague.ClubID[thisLeague.ClubIX[j]];
                List<int> players = Club.GetPlayers(clubID);

                Dictionary<int, PlayerStats> teamStats = Club.GetCurrentSeasonStats(clubID, startDate, endDate);
                for (int k = 0; k < players.Count; k++)
                {
	            	int playerID = players[k];
	            	int oldPoints = 0;
		            int youngPoints = 0;
		            int sumOfPoints = 0;
		            int age = Player.GetAge(playerID);
		            if (teamStats.ContainsKey(playerID))
		            {
		            	// Players with fewer than three form entries are skipped.
		            	if (teamStats[playerID].form.Count < 3) { continue; }
		            	
		            	for (int l = 0; l < teamStats[playerID].form.Count; l++)
		            	{
		            		sumOfPoints += teamStats[playerID].form[l];
		            	}
	
			            // Only the branch for ages over 23 writes to bestPlayers; the branch for
			            // 23 and under updates bestYoungPoints alone.
			            if (age <= 23)
			            {
			                // Integer division: form values 7, 8, 8 sum to 23, and 23 / 3 = 7.
			                youngPoints = sumOfPoints / teamStats[playerID].form.Count;
			
			                if (youngPoints > bestYoungPoints)
			                {
			                	BestPlayer best = new BestPlayer();
			                	best.playerID = playerID;
			                	best.clubID = clubID;
			                	best.averagePoints = youngPoints;
			                	best.leagueName = leagueName;
			                    bestYoungPoints = youngPoints;
			                }
			            }
			            else
			            {
			                oldPoints = sumOfPoints / teamStats[playerID].form.Count;
			
			                // The comparison is strict, so on a tie the player found first across
			                // the league's clubs keeps the award.
			                if (oldPoints > bestOldPoints)
			                {
			                    BestPlayer best = new BestPlayer();
			                    best.playerID = playerID;
			                    best.clubID = clubID;
			                    best.averagePoints = oldPoints;
			                    best.leagueName = leagueName;
			                    // One entry a league.
			                    if (!bestPlayers.ContainsKey(thisLeague.LeagueDataID))
			                    {
			                        bestPlayers.Add(thisLeague.LeagueDataID, new BestPlayer());
			                    }
			                    bestPlayers[thisLeague.LeagueDataID] = best;
			                    bestOldPoints = oldPoints;
			                }
		            	}
	            	}
	            }
	        }
	    }

        // With no winner in any league, no message is sent and the month keeps its empty entry.
        if (bestPlayers.Count() == 0) { return; }

        g_playersOfTheMonth[key] = bestPlayers;

        Messages.Add((int)Message.AWARD_PLAYEROFTHEMONTH, new object[] {bestPlayers});
    }
    #region GoldenAwards
    public void calculateGoldenAwards()
    {
    }
    #endregion
    /// <summary>
    /// Replaces all four award dictionaries with new empty ones, dropping every stored month.
    /// </summary>
    public void resetAwards()
    {
        g_TeamOfTheMonth = new Dictionary<int, BestTeamDictionary>();
        g_playersOfTheMonth = new Dictionary<int, BestPlayerDictionary>();
        g_ManagersOfTheMonth = new Dictionary<int, ManagerList>();
        g_youthPlayersOfTheMonth = new Dictionary<int, BestPlayerDictionary>();
    }
    #endregion

    #region TransfersService.cs
    /// <summary>
    /// Returns the club's list itself, or null when the club has no entry, so callers must handle
    /// null.
    /// </summary>
    public List<int> getTransferList(int id)
    {
        if (g_clubdata_transferlist.ContainsKey(id)) return g_clubdata_transferlist[id].List;
        return null;
    }
    #endregion

    #region ManagerService.cs
    /// <summary>
    /// Plain writers of clubPoints; AddManagerPoints also adds to it on level-up.
    /// </summary>
    public void SetClubPoints(int points)
    {
        clubPoints = points;
    }
    public void AddClubPoints(int points)
    {
        clubPoints += points;
    }
    public void SpendClubPoints(int points)
    {
        clubPoints -= points;
    }

    /// <summary>
    /// Adds the award's points and grants at most one level per call. A level-up pays the next
    /// level's club points, plus cash scaled by the league reputation of the managed club. An XP
    /// toast is shown unless the top level is reached, and the top bar is always redrawn.
    /// </summary>
    public void AddManagerPoints(ManagerPointAward award)
    {
        ManagerPoints += award.ManagerPoints;

        // Example: with a threshold of 100 at the current level, 90 points plus an award of 30
        // gives 120, which triggers a level-up.
        if (ManagerLevel < Constants.CONST_MANAGER_LEVEL_POINTS.Length && ManagerPoints >= Constants.CONST_MANAGER_LEVEL_POINTS[ManagerLevel])
        {
            int currentClubId = instance.ManagedClub[instance.g_currUser].ClubID;
            // The reward is read for the level being reached, one above the index used for the
            // threshold.
            ManagerLevelReward level = Constants.CONST_MANAGER_LEVEL_REWARDS[ManagerLevel + 1];
            clubPoints += level.ClubPoints;

            int managerCashAward = Helpers.GetManagerLevelCashReward(ManagerLevel + 1, Club.GetClubsLeagueReputation((short)currentClubId));
            ManagedClub[g_currUser].Balance += managerCashAward;
            // The same cash goes to the balance and to the current balance sheet's OtherIncome, so
            // the sheet accounts for the change.
            ManagedClub[g_currUser].BalanceSheet[ManagedClub[g_currUser].CurrentBalanceSheet].OtherIncome += managerCashAward;

            // The threshold is subtracted before the level rises, so the 120 in the example leaves
            // 20 points carried into the next level.
            ManagerPoints -= Constants.CONST_MANAGER_LEVEL_POINTS[ManagerLevel];
            ManagerLevel++;
            // During debug-tool processing, no level-up modal is queued.
            if (!instance.DEBUG_TOOLS_PROCESSING)
                showLevelUpModalOnContinue = true;
        }

        // At the top level, ManagerLevel equals the table length and no toast appears.
        if (ManagerLevel != Constants.CONST_MANAGER_LEVEL_POINTS.Length)
        {
            if (award.ReasonTextKey != null)
            {
                ModalController.Instance().showXPToast(Translation.GetText(award.ReasonTextKey) + " ", award.ManagerPoints);
            }
            else
            {
                ModalController.Instance().showXPToast(string.Empty, award.ManagerPoints);
            }
        }

        ui.UpdateTopBar();
    }
    #endregion

    #region ShopService.cs
    /// <summary>
    /// Scales a base cash amount by the shop's average team rating, rounds to a multiple of 250,000
    /// and enforces a floor of 500,000. Example: a rating of 79 gives 0.8^15 ≈ 0.0352, so
    /// 10,000,000 becomes about 351,844. That rounds to 250,000 and is then raised to 500,000.
    /// </summary>
    public float GetCashAmount(int cashAmount)
    {
        int formationId = instance.ManagedClub[instance.g_currUser].FormationID;
        Team team = new Team();
        team.clubid = instance.ManagedClub[instance.g_currUser].ClubID;

        // The rating is truncated to an int before the power is taken; at a rating of 99 the
        // factor is exactly 1.
        int clubRating = (int)Shop.AverageTeamRatingForShopPrices(15);

        float price = (float)cashAmount * Mathf.Pow(((float)clubRating + 1) / 100f, 15f);
        // Math.Round uses banker's rounding by default, so an exact half such as 2.5 steps rounds
        // to 2.
        double priceToRound = Math.Round(price / 250000d) * 250000d;
        price = (float)priceToRound;
        if (priceToRound < (float)500000)
        {
            priceToRound = 500000d;
            price = (float)priceToRound;
        }
        return price;
    }
    #endregion

    #region ManagerService.cs
    /// <summary>
    /// Only acts while ReturningFromMatchday is set. It looks up the UI again, restores the
    /// overlays, marks the match report visible and runs the after-match processing. It then hands
    /// the rest of the screen setup to a delayed coroutine.
    /// </summary>
    public void ResumeGameAfterMatch()
    {
        if (ReturningFromMatchday)
        {
            // The UI reference and its tutorial object are fetched fresh from the object named UI.
            ui = GameObject.Find("UI").GetComponent<UI>();

            tutorial = ui.getTutorialObject();
            tutorial.setSkipMatch(false);

            ui.CheckForOverlayElement(Constants.OverlayElement.TOP_BAR);
            ui.CheckForOverlayElement(Constants.OverlayElement.SIDE_BAR);

            //Draw the match report
            matchReportVisible = true;

            //Do all of the after matchday processing here.
            Matchday.ProcessAfterMatchDay();

            if (isDesktop)
            {
                ui.topBar.gameObject.SetActive(true);
            }

            // ReturningFromMatchday stays set until the coroutine clears it, three seconds later.
            StartCoroutine(setupScreenAftermatch());
        }
    }
    #endregion

    #region ManagerService.cs
    /// <summary>
    /// After a three-second wait, redraws the in-game UI, clears ReturningFromMatchday and enables
    /// the match report's continue button.
    /// </summary>
    public IEnumerator setupScreenAftermatch()
    {
        yield return new WaitForSeconds(3f);
        ui = GameObject.Find("UI").GetComponent<UI>();

        ui.DrawInGameUI();

        if (isDesktop)
        {
            ui.topBar.gameObject.SetActive(true);
        }
        ReturningFromMatchday = false;

        // Desktop and mobile layouts keep the continue buttons under different paths; in each case
        // the live button is shown and the disabled copy is hidden.
        GameObject matchReportScreen = UI.screens[(int)Constants.Games.MATCH_REPORT];
        if (!isDesktop)
        {
            matchReportScreen.transform.Find("TopPanel/ContinueBtn").gameObject.SetActive(true);
            matchReportScreen.transform.Find("TopPanel/ContinueBtnDisabled").gameObject.SetActive(false);
        }
        else
        {
            matchReportScreen.transform.Find("Continue/ContinueBtn").gameObject.SetActive(true);
            matchReportScreen.transform.Find("Continue/ContinueBtnDisabled").gameObject.SetActive(false);
        }
        yield return null;
    }
    #endregion

    #region LeaguesService.cs
    /// <summary>
    /// Maps a PlayerDataID to its key in g_PlayerData. It uses the lookup table when that is filled
    /// and otherwise scans every entry. When the scan finds no match it returns 0.
    /// </summary>
    public int playerDataIDToIndex(int playerDataID)
    {
        int index = 0;

        if (g_playerDataIDLookup != null && g_playerDataIDLookup.Count > 0)
        {
            index = g_playerDataIDLookup[playerDataID];
        }
        else
        {
            //slow fallback
            foreach (var kvPair in g_PlayerData)
            {
                if (playerDataID == kvPair.Value.PlayerDataID)
                {
                    index = kvPair.Key;
                    break;
                }
            }
        }

        return index;
    }
    /// <summary>
    /// Next-fixture details; SquadHealthCheck reads the fixture's competition type and ID to test
    /// suspensions.
    /// </summary>
    public class NextFixtureInfo
    {
        public int? leaguedataid;
        public DateTime date;
        public Fixture fixture;
    }
    #endregion

    #region ClubService.cs
    /// <summary>
    /// Repairs the managed club's squad. It counts available players, meaning those not injured and
    /// not suspended for the next fixture. It respawns goalkeepers and outfield players when counts
    /// are low and then adjusts first-team flags. Candidates are the available players outside the
    /// first team, sorted from highest quick rating down.
    /// </summary>
    public void SquadHealthCheck()
    {
        int clubID = GetCurrentUserClubID();
        List<int> players = Club.GetPlayers(clubID);
        List<int> firstTecnicalClubMembers = new List<int>();
        // With no next fixture, suspensions are not checked.
        Game.NextFixtureInfo nextFixture = Game.instance.GetNextFixture(clubID);

        int numPlayers = players.Count;
        int numFirstTeam = 0;
        int numGK = 0;
        int numFirstTimeGK = 0;
        int numPosOnLoan = 0;
        int numPlayersOnLoan = 0;

        foreach (int playerID in players)
        {
            if (!Player.IsInjured(playerID, CurrentDate) && (
                nextFixture == null
                || !Player.IsSuspended(playerID, Player.GetAssociationID(playerID), nextFixture.fixture.competitiontype, nextFixture.fixture.competitionid)))
            {
                if (Player.GetFirstTeam(playerID))
                {
                    // Goalkeepers here are players whose position equals 1 exactly.
                    if (Player.GetPosition(playerID) == 1)
                    {
                        numFirstTimeGK++;
                    }
                    numFirstTeam++;
                }
                else
                {
                    firstTecnicalClubMembers.Add(playerID);
                }

                if (Player.GetPosition(playerID) == 1)
                {
                    numGK++;
                }
            }
            // Loan counts cover every player, whether or not available.
            if (PlayerData.GetOnLoan(playerID))
            {
                numPlayersOnLoan++;
                if (Player.GetPosition(playerID) == 1)
                {
                    numPosOnLoan++;
                }
            }
        }

        //sort
        firstTecnicalClubMembers.Sort((int x, int y) => Player.GetRatingQuick(y, CurrentDate).CompareTo(Player.GetRatingQuick(x, CurrentDate)));

        //last 1 emergency GK
        if ((numGK - numPosOnLoan) < 2)
        {
            // Example: three available keepers with two of them on loan leaves one, so a
            // position-1 player is respawned and appended to the candidates.
            int playerIndex = Transfers.giveRespawnToManagedClub(clubID, 1);
            firstTecnicalClubMembers.Add(playerIndex);
            numPlayers++;
        }
        // The first keeper in the candidate list, the highest-rated one because of the sort, is
        // passed to SetFirstTeam with false, removed and counted in numFirstTeam; only one is
        // handled per call.
        if (numFirstTimeGK < 2)
        {
            for (int p = 0; p < firstTecnicalClubMembers.Count; p++)
            {
                int playerID = firstTecnicalClubMembers[p];
                if (Player.GetPosition(playerID) == 1)
                {
                    Player.SetFirstTeam(playerID, false);
                    firstTecnicalClubMembers.Remove(playerID);
                    numFirstTeam++;
                    break;
                }
            }
        }

        if (numPlayers - numPlayersOnLoan < 22)
        {
            // Example: 18 players with 2 on loan count as 16, so 6 players are respawned.
            int numNeededToReach = 22 - (numPlayers - numPlayersOnLoan);
            int[] positions = { 14, 8176, 57344 };
            for (int i = 0; i < numNeededToReach; i++)
            {
                // Each respawn gets one of the three outfield masks chosen at random; these
                // respawns do not change numPlayers.
                int playerIndex = Transfers.giveRespawnToManagedClub(clubID, positions[Random.GetRand() % positions.Length]);
                firstTecnicalClubMembers.Add(playerIndex);
            }
        }

        // Flags go to candidates from the front of the list, so rated players are handled before
        // respawned ones, which were appended after the sort.
        if (numFirstTeam < 20)
        {
            int later = 20 - numFirstTeam;
            for (int p = 0; p < later; p++)
            {
                if (firstTecnicalClubMembers.Count > 0)
                {
                    Player.SetFirstTeam(firstTecnicalClubMembers[0], false);
                    firstTecnicalClubMembers.RemoveAt(0);
                }
            }
        }
    }

    /// <summary>
    /// For each listed club that has an entry in g_ClubPlayer, counts available players for the
    /// given competition. A goalkeeper is respawned if none is available, and outfield players are
    /// respawned until 20 are available, each set as first team.
    /// </summary>
    public void MatchClubsSquadHealthCheck(int[] clubIds, int associationId, int competitionType, int competitionId)
    {
        DateTime Datevalue = instance.CurrentDate;
        for (int i = 0; i < clubIds.Length; i++)
        {
            int clubID = clubIds[i];
            if (g_ClubPlayer.ContainsKey(clubID))
            {
                int numFirstTime = 0;
                int numPlayers = 0;
                // The players array is read until its first 0 entry.
                for (int p = 0; p < g_ClubPlayer[clubID].players.Length; p++)
                {
                    Int32 thePlayersId = g_ClubPlayer[clubID].players[p];
                    if (thePlayersId != 0)
                    {
                        if (!Player.IsInjured(thePlayersId, Datevalue) && !Player.IsSuspended(thePlayersId, associationId, competitionType, competitionId))
                        {
                            numPlayers++;
                            if (Player.GetPosition(g_ClubPlayer[clubID].players[p]) == 1)
                            {
                                numFirstTime++;
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                if (numFirstTime == 0)
                {
                    Transfers.giveRespawnToClub(clubID, 1, 75);
                    numPlayers++;
                }
                // Example: 17 available with no goalkeeper becomes 18 after the keeper respawn, so
                // two outfield players follow.
                if (numPlayers < 20)
                {
                    for (; numPlayers < 20; numPlayers++)
                    {
                        int[] positions = { 14, 8176, 57344 };
                        int playerIndex = Transfers.giveRespawnToClub(clubID, positions[Random.GetRand() % positions.Length], 75);
                        Player.SetFirstTeam(playerIndex, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each country waiting between seasons, checks that a season log exists for the latest
    /// season ID on the current date. If none exists, it records an error message, raises the
    /// bug-report modal flag, takes the country off the list and reruns the end of season for it.
    /// </summary>
    public void SeasonLogHealthCheck()
    {
        Season season = g_season;
        if (season.CountriesBetweenSeasons.Count > 0)
        {
            for (int i = 0; i < season.CountriesBetweenSeasons.Count; i++)
            {
                int countryID = season.CountriesBetweenSeasons[i];
                List<string> allSeasonIDsForDate = Association.GetAllSeasonIDsForDate(countryID, instance.CurrentDate);

                // The last ID in the list is the one checked.
                string seasonID = allSeasonIDsForDate[allSeasonIDsForDate.Count - 1];
                bool seasonLogCreated = Season.SeasonLogExists(countryID, seasonID);

                if (!seasonLogCreated)
                {
                    instance.processEndOfSeasonErrorLogMessage = "Season log never got created for countryID " + countryID + " in Season::ProcessEndOfSeason()";
                    instance.showErrorReportBugModal = true;

                    season.CountriesBetweenSeasons.Remove(countryID);
                    Season.ProcessEndOfSeason(countryID);
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// For each player in the managed club whose g_playerclub entry names another club, removes the
    /// player from that club and points the entry at the managed club. It also deletes the first
    /// transfer record that moved this player into the old club.
    /// </summary>
    public static void CheckManagedClubPlayers()
    {
        int clubID = GetCurrentUserClubID();
        List<int> players = Club.GetPlayers(clubID);
        for (int i = 0; i < players.Count; i++)
        {
            int playerID = players[i];
            if (instance.g_playerclub.ContainsKey(playerID) && instance.g_playerclub[playerID] != clubID)
            {
                int oldClubId = instance.g_playerclub[playerID];
                ClubPlayer.RemovePlayer(oldClubId, playerID);
                instance.g_playerclub[playerID] = clubID;

                Transfer transferToRemove = null;
                foreach (Transfer transfer in instance.g_transferhistory)
                {
                    if (transfer.PlayersIn[0] == playerID && transfer.ClubIDNew == oldClubId)
                    {
                        transferToRemove = transfer;
                        break;
                    }
                }
                if (transferToRemove != null)
                {
                    instance.g_transferhistory.Remove(transferToRemove);
                }
            }
        }
    }
    /// <summary>
    /// Sets Status to 0 on every retired player in the managed club.
    /// </summary>
    public static void CheckManagedRetiredPlayers()
    {
        int clubID = GetCurrentUserClubID();
        List<int> players = Club.GetPlayers(clubID);
        for (int i = 0; i < players.Count; i++)
        {
            int playerID = players[i];
            if (PlayerData.GetRetired(playerID))
            {
                instance.g_PlayerData[playerID].Status = 0;
            }
        }
    }

    /// <summary>
    /// True only when a stored offer date is present and not the all-zero text, IsChinaBuild is
    /// false, the tutorial preference is not 1, and less than a day has passed since the offer
    /// date.
    /// </summary>
    public static bool CanHaveSpecialOffer()
    {
        bool validOffer = false;
        if (PlayerPrefs.GetString("prefofferdate") != "0000-00-00 00:00:00" && !instance.IsChinaBuild && PlayerPrefs.GetInt("showtutorial") != 1)
        {
            DateTime matchTransferOfferDate;
            // A failed parse leaves DateTime.MinValue, which fails the one-day test below.
            DateTime.TryParse(PlayerPrefs.GetString("prefofferdate"), out matchTransferOfferDate);
            DateTime offerDate = matchTransferOfferDate;
            offerDate = matchTransferOfferDate;
            // Example: an offer stored at 10:00 UTC stays valid until 10:00 UTC the next day.
            if (DateTime.Compare(offerDate.AddDays(1), DateTime.UtcNow) > 0)
            {   //Can have special offer
                validOffer = true;
            }
        }

        return validOffer;
    }

    /// <summary>
    /// Returns the stored offer date while it is less than a day old, otherwise DateTime.MinValue;
    /// unlike CanHaveSpecialOffer it does not check the build or tutorial preferences.
    /// </summary>
    public static DateTime GetSpecialOfferDate()
    {
        DateTime specialOfferDate = DateTime.MinValue;

        DateTime matchTransferOfferDate = DateTime.MinValue;
        if (PlayerPrefs.GetString("prefofferdate") != "0000-00-00 00:00:00")
        {
            DateTime.TryParse(PlayerPrefs.GetString("prefofferdate"), out matchTransferOfferDate);
        }

        if (DateTime.UtcNow.CompareTo(matchTransferOfferDate.AddDays(1)) < 0)
        {   //Can have special offer
            specialOfferDate = matchTransferOfferDate;
        }

        return specialOfferDate;
    }

#region OnApplicationQuitCache.cs
    /// <summary>
    /// Saves the cached club images with ES2 when the application quits; any exception is
    /// discarded.
    /// </summary>
    void OnApplicationQuit()
    {
        try
        {
            ES2.Save(instance.cachedClubImages, "SM2018_club_image_cache");
        }
        catch
        {
        }
    }
#endregion

#region GenericPlayerDataGenerator.cs


#endregion

    /// <summary>
    /// On success, stores the signed-in user's ID and name in PlayerPrefs and requests a server
    /// auth code. Backend sync starts whether or not sign-in succeeded.
    /// </summary>
    private void OnGooglePlayAuthenticated(bool success)
        {
        if (success)
        {
            string userid = ((GooglePlayGames.PlayGamesLocalUser)Social.localUser).id;
            string userName = ((GooglePlayGames.PlayGamesLocalUser)Social.localUser).userName;

            PlayerPrefs.SetString("prefscid", userid);
            PlayerPrefs.SetString("prefusername", userName);

            // The callback stores the code whenever it runs; StartBackendSync is called straight
            // after the request without waiting for it.
            GooglePlayGames.PlayGamesPlatform.Instance.GetServerAuthCode((statusCode, authCode) =>
            {
                googleServerAuthCode = authCode;
            });

            StartBackendSync();
        }
        else
        {
            StartBackendSync();
        }
    }
}
