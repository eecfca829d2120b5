using UnityEngine;
using System;
using System.Collections.Generic;

public class ContinentalComp
{
  public ContinentalCompStatus Status;
  public string SeasonID = "NOT_INITIALISED";
  public string name = "NOT_INITIALISED";
  public List<int> continents = new List<int>();
  public int CurrentCupTurnID;
  public List<int> clubs = new List<int>();
  public List<int> stadiums = new List<int>();
  public int competitionid;
  public int startmonth = (int)Helpers.eMonths.September;
  public int numclubs; // Total clubs in the competition
  public List<ContinentalCompAssocInfo> associations = new List<ContinentalCompAssocInfo>();
  // LEAGUE START CODE
  public List<CupGroup> groups = new List<CupGroup>(); // A group in this case could be a group stage or a cup.
  public int numgroups = 8; // The number of groups in this competition - NOT total clubs.
	public string LogoFilename;
  // LEAGUE END CODE
  // CUP START CODE
  public Cup cup = new Cup();
  // CUP END CODE

  public Dictionary<int, int> matchban = new Dictionary<int, int>(); // Filled with clubid, numrounds pairs

  public class ContinentalResultsList
  {
    public string compname;
    public int compid;
    public List<ContinentalFixtureDetails> fixtures = new List<ContinentalFixtureDetails>();
  };

  public class ContinentalFixtureDetails
  {
    public Fixture fix;
    public DateTime date;
  };

  public class ClubCoefficientInfo
  {
    public int clubid;
    public int coeff;
  };

  /// <summary>
  /// This function is for loading continental competition names from name packs
  /// </summary>
  /// <param name="fields"></param>
  public void LoadNamePack(string[] fields)
	{
    if (1<fields.Length) { name = fields[1]; }
    if (3<fields.Length) { LogoFilename = fields[3]; }
    if (4<fields.Length)
    {
      if (fields[4]=="1") { LogoFilename = Game.instance.NamePackCupImageURL+fields[3]; }
    }
	}
	
  public static string GetLink(int ID)
  {
    string  sReturn = "UNKNOWN";
    if ((Game.instance.g_continentalCompetitions.ContainsKey(ID)) && (Game.instance.g_continentalCompetitions[ID]!=null)) { sReturn = Helpers.GetLinkText(ContinentalComp.GetName(ID),Helpers.LinkTextType.ContinentalComp, ID); }
    return sReturn;
  }
  
  public static bool InitCompetition(ContinentalComp comp, string seasonid)
  {
    bool retval = true;

      // We need to replicate from the previous season
      int prevWinnerID = 0;
      // Count must exceed competitionid before indexing; the same test guards each season log
      // lookup below.
      if ((Game.instance.g_continental_seasonlog.Count > comp.competitionid) && (null != Game.instance.g_continental_seasonlog[comp.competitionid]))
      {
        if (Game.instance.g_continental_seasonlog[comp.competitionid].ContainsKey(seasonid))
        {
          prevWinnerID = Game.instance.g_continental_seasonlog[comp.competitionid][seasonid];
          // A non-zero winner already stored for this season means the competition was set up
          // before, so nothing is rebuilt.
          if (0!=prevWinnerID) { return true; }
        }
      }

      // Check we have the records
      string prevSeasonID = Season.GetPreviousSeasonID(seasonid);
      bool found = false;
      if ((Game.instance.g_continental_seasonlog.Count > comp.competitionid) && (null != Game.instance.g_continental_seasonlog[comp.competitionid]))
      {
        if (Game.instance.g_continental_seasonlog[comp.competitionid].ContainsKey(prevSeasonID))
        {
          prevWinnerID = Game.instance.g_continental_seasonlog[comp.competitionid][prevSeasonID];
        }
        if (0!=prevWinnerID)
        {
          // When the Europa League also has a winner last season, that club is passed in as an
          // extra entrant for the Champions League.
          if ((comp.competitionid==ContinentalCompID.UEFA_ChampionsLeague) && (Game.instance.g_continental_seasonlog.Count > ContinentalCompID.UEFA_EuropaLeague) && (null!= Game.instance.g_continental_seasonlog[ContinentalCompID.UEFA_EuropaLeague]) && (0!=Game.instance.g_continental_seasonlog[ContinentalCompID.UEFA_EuropaLeague][prevSeasonID]))
          {
            int feeder_competition_winner = Game.instance.g_continental_seasonlog[ContinentalCompID.UEFA_EuropaLeague][prevSeasonID];
            ContinentalComp.PopulateClubList(comp,prevWinnerID,feeder_competition_winner);
          }
          else
          {
            ContinentalComp.PopulateClubList(comp,prevWinnerID);
          }
          found = true;
        }
      }

      // No winner keyed by the previous season, but the log has entries: every existing value is
      // copied under the previous season key, so the retry below finds a winner. With several keys
      // the last one iterated wins.
      if ((!found) && ((Game.instance.g_continental_seasonlog.Count > comp.competitionid) && (Game.instance.g_continental_seasonlog[comp.competitionid].Count()>0)))
      {
        // We didn't find the winner in the list - we most than likely have to add the current season, then add this season.
        bool foundPrev = false;
        foreach (string k in Game.instance.g_continental_seasonlog[comp.competitionid].Keys())
        {
          foundPrev = true; // Any items at all here means we've got the previous season. By definition there's only one to find!!
          Game.instance.g_continental_seasonlog[comp.competitionid][prevSeasonID] = Game.instance.g_continental_seasonlog[comp.competitionid][k];
        }
        if (foundPrev)
        {
          // Go back - we've just restructured the winners so that the confuting season works
          return (ContinentalComp.InitCompetition(comp,seasonid));
        }
      }

      if (comp.clubs.Count != comp.numclubs)
      {
        Debug.LogError("NEWCOMPS_initCompetition() - competition :"+comp.name+" ("+comp.competitionid+") has "+comp.clubs.Count+" clubs - expected:"+comp.numclubs);
        retval = false;
      }
      else
      {
        // We have the right number of clubs
        switch (comp.numclubs)
        {
          case 32:
          case 64:
          default:
            ContinentalComp.CreateGroups(comp,seasonid,prevWinnerID);
            break;
          case 16:
            ContinentalComp.CreateKnockoutCup(comp,seasonid);
            // Returning false for a knockout cup tells the caller no draw is needed, but the club
            // count was correct.
            retval = false; // We never need to draw in a knockout cup
            break;
        }
        // Bans are cleared only when the entrant count matches; a mismatch keeps the old bans.
        comp.matchban = new Dictionary<int, int>(); // clear bans
        // Move any current season fixtures around which no longer fit (append to the end of the turn)
        Game.instance.g_season.Schedule.MoveMondayLeagueGames(comp.clubs);
      }

      comp.SeasonID = seasonid;

    return retval;
  }

  /// <summary>
  /// Work out which clubs participate in this competition - based on who won the domestic competition
  /// </summary>
  /// <param name="comp"></param>
  /// <param name="previousWinnerID"></param>
  public static void PopulateClubList(ContinentalComp comp, int previousWinnerID)
  {
    PopulateClubList(comp,previousWinnerID,0);
  }

  /// <summary>
  /// Work out which clubs participate in this competition - based on who won the domestic competition
  /// </summary>
  /// <param name="comp"></param>
  /// <param name="previousWinnerID"></param>
  /// <param name="feederCompetitionWinner"></param>
  public static void PopulateClubList(ContinentalComp comp, int previousWinnerID, int feederCompetitionWinner)
  {
    // The seed is fixed from the competition and last winner so the same inputs pick the same
    // entrants; the caller's seed is restored at the end.
    int currseed = Game.instance.Random.GetSeed();
    Game.instance.Random.SetSeed(comp.competitionid+previousWinnerID);

    // Identify the association of the previous season winner
    int prevWinningAssoc = Club.GetAssociationID(previousWinnerID);
    int totalClubs = 0;
    // The previous winner, and a feeder winner if given, take a place from their association's
    // quota so the total stays numclubs.
    bool checkCupWin=false; // we need to check we've never won this competition before. If not, add the club to the list. If we have, then add the domestic league leader.
    if (ContinentalCompID.UEFA_EuropaLeague != comp.competitionid)
    {
      checkCupWin = true;
      totalClubs = 1; // For the previous cup winner - i.e. the prev cup winner now plays in this comp.
    }
    else if (Game.instance.g_continentalCompetitions[ContinentalCompID.UEFA_ChampionsLeague].clubs.IndexOf(previousWinnerID)==-1)
    {
      checkCupWin = true;
      totalClubs = 1; // We want to get the champions league winners here, but we need to ensure their place in the new competition
    }

    int feeder_compwinning_assoc = -1;
    if (0 != feederCompetitionWinner)
    {
      totalClubs++;
      feeder_compwinning_assoc = Club.GetAssociationID(feederCompetitionWinner);
    }

    List<ContinentalCompAssocInfo> tempassociations = new List<ContinentalCompAssocInfo>();

    int numassociations = 0;
    int current_managed_clubid = Game.GetCurrentUserClubID();
    int current_managed_associd = -1;

    if (0!=current_managed_clubid)
    {
      current_managed_associd = Club.GetAssociationID(current_managed_clubid);
    }

    int num_association_datas = comp.associations.Count;
    for (int f=0;f<num_association_datas;f++)
    {
      int associd = comp.associations[f].associd;
      int minteams = comp.associations[f].minteams;

      if ((true==checkCupWin) && (associd==prevWinningAssoc))
      {
        if (0<minteams)
        {
          minteams--;
        }
      }
      if (((0!=feeder_compwinning_assoc)) && (associd==feeder_compwinning_assoc))
      {
        if (0<minteams)
        {
          minteams--;
        }
      }

      // The user's association gets at least one place. Its minteams is forced to 1 even if the
      // previous winner's place took that association's only slot.
      if ((current_managed_associd!=0) && (current_managed_associd==associd) && (minteams==0))
      {
        // We want to include the current association if it isn't already used
        minteams = 1;
      }

      ContinentalCompAssocInfo tca = new ContinentalCompAssocInfo();
      tca.associd = associd;
      tca.minteams = minteams;
      tempassociations.Add(tca);
      numassociations ++;
      totalClubs+=minteams;
    }

    if (totalClubs > comp.numclubs)
    {
      Debug.LogError("ERROR - NEWCOMPS_populateClubList() - too many clubs! Database population error");
    }
    else if (totalClubs < comp.numclubs)
    {
      // There are not enough clubs. Increase the min clubs as necessary.
      int hops = 0;
      // No association is topped up past 5 places. If every eligible association reaches 5 before
      // numclubs is met, the topping up stops short of numclubs.
      int maxTeamsInAnyAssoc = 5;

      while (totalClubs < comp.numclubs)
      {
        bool roomLeft = false;
        // Add clubs to the associations which have the lowest current allocations.
        for (int i=0; ((i<numassociations)&&(totalClubs<comp.numclubs)); i++)
        {
          // Associations of the previous and feeder winners are never topped up.
          if ((checkCupWin) && (tempassociations[i].associd==prevWinningAssoc))
          {
            continue;
          }
          if (tempassociations[i].associd==feeder_compwinning_assoc)
          {
            continue;
          }
          roomLeft |= tempassociations[i].minteams<maxTeamsInAnyAssoc;
          if ((tempassociations[i].minteams<maxTeamsInAnyAssoc) && (tempassociations[i].minteams<=hops))
          {
            // Add clubs to the competition here
            int seedTeamAqusitionLimit = Game.instance.Random.GetRand(0,1);
            if (0<seedTeamAqusitionLimit)
            {
              totalClubs += seedTeamAqusitionLimit;
              tempassociations[i].minteams += seedTeamAqusitionLimit;
            }
          }
        }
        if (!roomLeft) { break; }

        hops++;
      }
    }
    else if (totalClubs==comp.numclubs)
    {
      // Perfection!
    }

    comp.clubs = new List<int>();

    if (true==checkCupWin)
    {
      comp.clubs.Add(previousWinnerID);
    }
    if (0!=feederCompetitionWinner) { comp.clubs.Add(feederCompetitionWinner); }

    int spare_places = 0;
    for (int outer=0; outer<numassociations; outer++)
    {
      int associd = tempassociations[outer].associd;
      int minteams = tempassociations[outer].minteams;
      // An association with no places takes the places left unfilled by earlier associations;
      // places that are still left over go no further than the next empty association.
      if (0==minteams)
      {
        minteams = spare_places;
        spare_places=0;
      }

      int numadded = 0;



      if (Game.instance.ChosenCountries.Contains(associd) && Game.instance.g_association_seasonlog.ContainsKey(associd))
      {
        SeasonLog sl = null;
        // The last non-null season log before the first null is used as the most recent.
        for (int i=0; i<Game.instance.g_association_seasonlog[associd].Count(); i++)
        {
          if (null==Game.instance.g_association_seasonlog[associd][i]) { break; }
          sl = Game.instance.g_association_seasonlog[associd][i];
        }
        if (null==sl) { Debug.LogError("ERROR - could not get most recent seasonlog as no seasonlogs exist for assoc: "+associd); }
        else
        {
          // Entrants are taken from PromotedClubs of the first league, in order, up to 7 entries;
          // a 0 entry marks the end of the list.
          PromotionLog pl = sl.Leagues[0];

          // For the UEFA Europa league which holds the previous years 'UEFA' winners, we need to add the cup winner too, if they haven't already been added
          if ((comp.competitionid == ContinentalCompID.UEFA_EuropaLeague) && ((0 < minteams) && (-1 < sl.CupWinners) && (Game.instance.g_continentalCompetitions[ContinentalCompID.UEFA_ChampionsLeague].clubs.IndexOf(sl.CupWinners) == -1) && comp.clubs.IndexOf(sl.CupWinners) == -1))
          {
            comp.clubs.Add(sl.CupWinners);
            numadded++;
          }

          int topoffset = 0;
          while (numadded < minteams)
          {
            if ((7<=topoffset) || (0==pl.PromotedClubs[topoffset]))
            {
              // Places that could not be filled are passed on to the next association with a zero
              // quota.
              spare_places+= (minteams-numadded);
              break;
            }

            // We need to ensure that the club isn't already in the list of clubs
            bool alreadyAdded = false;

            if (comp.competitionid == ContinentalCompID.UEFA_EuropaLeague)
            {
              if (-1!=Game.instance.g_continentalCompetitions[ContinentalCompID.UEFA_ChampionsLeague].clubs.IndexOf(pl.PromotedClubs[topoffset])) { alreadyAdded = true; }
            }
            if (false==alreadyAdded)
            {
              if (comp.clubs.IndexOf(pl.PromotedClubs[topoffset])==-1)
              {
                // Club not already in the list
                comp.clubs.Add (pl.PromotedClubs[topoffset]);
                numadded++;
              }
            }
            topoffset++;
          }
        }
      }
      else
      {
        // Associations without season logs fall back to the top division's clubs, in the order
        // GetClubsByValue returns them.
        int leagueid = Association.GetTopDivision(associd).LeagueID;
        List<int> clubs = League.GetClubsByValue(leagueid);
        for (int i=0;((i<clubs.Count)&&(numadded<minteams));i++)
        {
          if (comp.competitionid == ContinentalCompID.UEFA_EuropaLeague)
          {
            if (-1!=Game.instance.g_continentalCompetitions[ContinentalCompID.UEFA_ChampionsLeague].clubs.IndexOf(clubs[i]))
            {
              continue;
            }
          }
          if (comp.clubs.IndexOf(clubs[i])==-1)
          {
            // Club not already in the list
            comp.clubs.Add (clubs[i]);
            numadded++;
          }
        }
      }
    }

    if (comp.clubs.Count != comp.numclubs)
    {
      Debug.LogError("NEWCOMPS_populateClubList() - wanted "+comp.numclubs+" for comp "+comp.competitionid+" but got "+comp.clubs.Count+" - adjusting clubs list as appropriate");
      if (comp.clubs.Count > comp.numclubs)
      {
        int numToRemove = (comp.clubs.Count-comp.numclubs);
        List<int> toRemove = new List<int>();
        int remove_ix = 0;
        // Surplus clubs are removed from the front of the list, skipping the previous winner, the
        // user's club and the feeder winner.
        while ((remove_ix < comp.numclubs) && (0!=numToRemove))
        {
          if ((comp.clubs[remove_ix]!=previousWinnerID) && (comp.clubs[remove_ix]!=current_managed_clubid))
          {
            if ((0 == feederCompetitionWinner) || (comp.clubs[remove_ix] != feederCompetitionWinner))
            {
              toRemove.Add(comp.clubs[remove_ix]);
              numToRemove--;
            }
          }
          remove_ix++;
        }
        while (toRemove.Count>0)
        {
          for (int remove_excess_ix=0; remove_excess_ix<comp.clubs.Count; remove_excess_ix++)
          {
            if (comp.clubs[remove_excess_ix]==toRemove[0])
            {
              comp.clubs.RemoveAt(remove_excess_ix);
              toRemove.RemoveAt(0);
              break;
            }
          }
        }
      }
      else if (comp.clubs.Count < comp.numclubs)
      {
        // There are not enough clubs. Is this the first season for this dataID? Errr. Just drop into the large loop below and leave here.
        Debug.LogError("NEWCOMPS_populateClubList() - ERROR - only have "+comp.clubs.Count+" clubs in the comp for the new season (need "+comp.numclubs+")");
        // we just need to choose a team from our starting teams then
        while (comp.clubs.Count < comp.numclubs)
        {
          int numassocs = comp.associations.Count;
          for (int outer=0;( (outer<numassocs) && (comp.clubs.Count < comp.numclubs) );outer++)
          {
            int associd = comp.associations[outer].associd;
            List<int> clubs = Association.GetClubList(associd);
            for (int i=0;i<clubs.Count;i++)
            {
              if (comp.clubs.IndexOf(clubs[i])==-1)
              {
                // Check whether we have teams in the uefa cup
                if ((comp.competitionid == ContinentalCompID.UEFA_EuropaLeague) && ( Game.instance.g_continentalCompetitions[ContinentalCompID.UEFA_ChampionsLeague].clubs.IndexOf(clubs[i])!=-1) )
                {
                  continue;
                }
                // Club not already in the list
                comp.clubs.Add (clubs[i]);
                break;
              }
            }
          }
        }
      }
    }
    Game.instance.Random.SetSeed(currseed);
  }

  /// <summary>
  /// Draws the clubs into groups from seeded pots, keeping clubs of the same association apart where possible.
  /// </summary>
  /// <param name="comp"></param>
  /// <param name="seasonid"></param>
  /// <param name="previousWinnerID"></param>
  public static void CreateGroups(ContinentalComp comp, string seasonid, int previousWinnerID)
  {
    // Create the groups
    comp.Status = ContinentalCompStatus.GroupStage;
    comp.cup = new Cup();
    int storedSeed = Game.instance.Random.GetSeed();
    // The draw is seeded from the game seed and competition, so reloading gives the same groups.
    Game.instance.Random.SetSeed(Game.instance.Seed+comp.competitionid);
    int numPots =4;
    List<List<int>> pots = ContinentalComp.CreatePots(comp.clubs,numPots,previousWinnerID);
    List<int> clubsAdded = new List<int>(); // Used for inserting the rest of the clubs once we get our initial setup

    // The first pot fills one club into each group; every later club goes into a random group that is not full and holds no club of its association
    List<List<int>> GroupsList = new List<List<int>>();

    // numclubs must divide by numgroups; with 32 clubs and 8 groups each group holds 4.
    int clubsInGroup = comp.numclubs / comp.numgroups;

    for (int ng=0; ng<comp.numgroups; ng++)
    {
      GroupsList.Add(new List<int>());
    }

    // Every pot is assumed to hold the size of pot 0. Pot 0 must hold exactly numgroups clubs,
    // since its clubs go one to each group in order.
    int potsize = pots[0].Count;
    for (int p=0; p<numPots; p++)
    {
      List<int> pot = pots[p];

      // Go through clubs inserting them into every group
      int group_ix = 0;
      for (int ix=0; ix<potsize; ix++)
      {
        if (0==p)
        {
          // Add those teams straight into each group
          GroupsList[group_ix++].Add(pot[ix]);
          clubsAdded.Add(pot[ix]);
        }
        else
        {
          // Check that their association does not already exist in that group and that the group is not full
          if (clubsAdded.IndexOf(pot[ix])!=-1) { continue; }
          
          int associd = Club.GetAssociationID(pot[ix]);
          List<int> possibleGroups =  Helpers.CreateRangedList(comp.numgroups);

          group_ix = 0;
          while (group_ix < comp.numgroups)
          {
            if (GroupsList[group_ix].Count == clubsInGroup)
            {
              possibleGroups.RemoveAt(possibleGroups.IndexOf(group_ix));
            }
            else
            {
              for (int i=0; (i<GroupsList[group_ix].Count); i++)
              {
                if (Club.GetAssociationID(GroupsList[group_ix][i])==associd)
                {
                  possibleGroups.RemoveAt(possibleGroups.IndexOf(group_ix));
                  break;
                }
              }
            }
            group_ix ++;
          }
          if (0<possibleGroups.Count)
          {
            group_ix = possibleGroups[Game.instance.Random.GetRand(0,possibleGroups.Count-1)];
            GroupsList[group_ix].Add(pot[ix]);
            clubsAdded.Add(pot[ix]);
          }
        }
      }
    }

    // Check we have all the clubs we need
    if (clubsAdded.Count < comp.numclubs)
    {
      // This is very rare... Fill the few missing places from the pots.
      for (int ng=0; ng<comp.numgroups; ng++)
      {
        for (int i=GroupsList[ng].Count; i<clubsInGroup; i++)
        {
          // Work back through the pots and add any clubs (starting from pot0) which aren't already added.
          for (int p=0;( (p<numPots) && (GroupsList[ng].Count<clubsInGroup) );p++)
          {
            for (int cc=0; ((cc<pots[p].Count) && (GroupsList[ng].Count<clubsInGroup) ); cc++)
            {
              if ((clubsAdded.IndexOf(pots[p][cc])==-1) &&(GroupsList[ng].Count<clubsInGroup))
              {
                GroupsList[ng].Add(pots[p][cc]);
                clubsAdded.Add (pots[p][cc]);
              }
            }
          }
        }
      }
    }

    comp.groups = new List<CupGroup>();

    for (int inner=0;inner<GroupsList.Count;inner++)
    {
      comp.groups.Add(new CupGroup());
      comp.groups[inner].clubid = new List<int>();
      comp.groups[inner].clubid.AddRange(GroupsList[inner]);
      // Groups start on the Tuesday before the second Wednesday of the start month.
      DateTime startDate = Helpers.GetNthDayOfMonth(2,DayOfWeek.Wednesday,comp.startmonth,Season.GetStartYear(seasonid)).AddDays(-1);
      CupGroup.Init(comp.groups[inner],comp.competitionid,inner,2,clubsInGroup,startDate);

      int current_club_id = Game.GetCurrentUserClubID();
      int managedClubPotOpponent = 0;
      DateTime managedClubNextFixtureDate = DateTime.MinValue;
      if (GroupsList[inner].IndexOf(current_club_id)!=-1)
      {
        // Get the managed club's opponent for the first turn.
        for (int fix=0; fix<comp.groups[inner].turn[0].NumFixtures; fix++)
        {
          if (comp.groups[inner].turn[0].Fixture[fix].clubid[0]==current_club_id)
          {
            managedClubPotOpponent = comp.groups[inner].turn[0].Fixture[fix].clubid[1];
            managedClubNextFixtureDate = comp.groups[inner].turn[0].Fixture[fix].Time;
            break;
          }
          if (comp.groups[inner].turn[0].Fixture[fix].clubid[1]==current_club_id)
          {
            managedClubPotOpponent = comp.groups[inner].turn[0].Fixture[fix].clubid[0];
            managedClubNextFixtureDate = comp.groups[inner].turn[0].Fixture[fix].Time;
            break;
          }
        }

        // This changes only the local list, after its clubs were copied into the group; the
        // opponent and date found above are not used further here.
        GroupsList[inner].RemoveAt(GroupsList[inner].IndexOf(current_club_id));
      }
    }
    Game.instance.Random.SetSeed(storedSeed);
  }

  public static void CreateKnockoutCup(ContinentalComp comp, string seasonid)
  {
    // Create the cup
    comp.Status = ContinentalCompStatus.CupStage;
    comp.cup = new Cup();
    int storedSeed = Game.instance.Random.GetSeed();
    Game.instance.Random.SetSeed(Game.instance.Seed+comp.competitionid);

    Cup cup = comp.cup;
    int manclubid = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;

    bool first_game = true;
    DateTime fdate = Helpers.GetNthDayOfMonth(2,DayOfWeek.Wednesday,comp.startmonth,Season.GetStartYear(seasonid)).AddDays(-1); // Tuesday before the second Wednesday of the start month

    // The entrants are shuffled and paired in order, so an odd club count leaves the last club
    // without a tie.
    cup.InCup = new List<int>(comp.clubs);
    cup.NumRounds = 2;
    int gamesThisRound = cup.InCup.Count/2;

    Extensions.Shuffle(cup.InCup);
    // Both legs are made at once: first leg on the Tuesday before the second Wednesday, second leg
    // on the Tuesday before the fourth.
    for (int ix=0; ix<=1; ix++) // Here we create both legs in one go
    {
      cup.Turn.Add(new Turn());

      if (0 == ix)
      {
        fdate = Helpers.GetNthDayOfMonth(2,DayOfWeek.Wednesday,fdate.Month,Season.GetStartYear(seasonid)).AddHours(20).AddDays(-1); // Tuesday before the second Wednesday, 20:00
        cup.Turn[ix].Date = fdate;
      }
      else
      {
        fdate = Helpers.GetNthDayOfMonth(4,DayOfWeek.Wednesday,fdate.Month,Season.GetStartYear(seasonid)).AddHours(20).AddDays(-1); // Tuesday before the fourth Wednesday, 20:00
        cup.Turn[ix].Date = fdate;
      }

      cup.Turn[ix].Fixture = new List<Fixture>();

      int teamix = 0;

      for (int fix = 0; fix < gamesThisRound; fix++)
      {
        Fixture fixture = new Fixture();
        cup.Turn[ix].Fixture.Add(fixture);

        if (ix == 0)
        {
          // For the first game, the clubs are paired from the shuffled list.
          fixture.clubid[0] = cup.InCup[teamix++];
          fixture.clubid[1] = cup.InCup[teamix++];
        }
        else
        {
          // This comp is pure knockout so this team will never be seeded. This fixture is found by taking the fixture from the prev round and swapping the venues
          fixture.clubid[0] = cup.Turn[0].Fixture[fix].clubid[1];
          fixture.clubid[1] = cup.Turn[0].Fixture[fix].clubid[0];
        }
        fixture.competitiontype = CompetitionType.Continental;
        fixture.competitionid = comp.competitionid;
        fixture.stadiumid = Club.GetStadiumDataID(fixture.clubid[0]);
        fixture.Time = fdate;

        int associd0 = Club.GetAssociationID(fixture.clubid[0]);
        int associd1 = Club.GetAssociationID(fixture.clubid[1]);

        Game.instance.g_season.Schedule.AddFixture(fixture,fixture.Time);
        Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(fixture.clubid[0],fixture.Time);
        Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(fixture.clubid[1],fixture.Time);
      }
    }
    Game.instance.Random.SetSeed(storedSeed);

    if (true==comp.continents.Contains(CountryData.GetContinent(Club.GetAssociationID(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID))) )
    {
      Messages.Add(509,Game.instance.ManagedClub[Game.instance.g_currUser].ClubID,comp.competitionid,0);
    }
  }

  /// <summary>
  /// Creates pots of equal size (8/4)
  /// </summary>
  /// <param name="clubids"></param>
  /// <returns></returns>
  public static List<List<int>> CreatePots(List<int> clubids)
  {
    return ContinentalComp.CreatePots(clubids,4,0);
  }

  /// <summary>
  /// Creates a pot of a specific number in order that equal pots is the output
  /// </summary>
  /// <param name="clubids"></param>
  /// <param name="numPots"></param>
  /// <param name="seededTeam">This team will be favoured into the first pot and not be worried about coefficients. Used in the case where a team returns to the competition despite the co-efficients</param>
  /// <returns></returns>
  public static List<List<int>> CreatePots(List<int> clubids, int numPots, int seededTeam)
  {
    List<List<int>> pots = new List<List<int>>();
    for (int p=0; p<numPots; p++)
    {
      pots.Add(new List<int>());
    }

    // Gather the club co-efficients
    List<ClubCoefficientInfo> clubslist = new List<ClubCoefficientInfo>();

    int clublistcount = clubids.Count;
    for (int ix=0; ix<clublistcount; ix++)
    {
      if (clubids[ix]==seededTeam)
      {
        // A coefficient of 1000 is used so the seeded team sorts into the first pot ahead of real
        // coefficients.
        ClubCoefficientInfo cci = new ClubCoefficientInfo();
        cci.clubid = clubids[ix];
        cci.coeff = 1000;
        clubslist.Add(cci);
      }
      else
      {
        ClubCoefficientInfo cci = new ClubCoefficientInfo();
        cci.clubid = clubids[ix];
        cci.coeff = Club.GetCoefficient(clubids[ix]);
        clubslist.Add(cci);
      }
    }

    // Strongest first, so the seeded team and the highest coefficients fill the first pot.
    clubslist.Sort((a, b) => b.coeff.CompareTo(a.coeff));
    // Clubs fill pots in list order, clubsPerPot at a time; the remainder of an uneven split goes
    // into the pot after the last full one, which may be out of range. Example: 32 clubs into 4
    // pots gives 8 per pot.
    int clubsPerPot = clublistcount/numPots;

    int potix = 0;
    for (int i=0; i<clublistcount; i++)
    {
      pots[potix].Add(clubslist[i].clubid);
      if (pots[potix].Count==clubsPerPot)
      {
        potix ++;
      }
    }

    // Now we want to randomise clubs in the pots
    for (int p=0;p<numPots;p++)
    {
      Extensions.Shuffle(pots[p]);
    }

    return pots;
  }


  // We use these for knockout jobs
  public static int FindClubInTurn(Turn turn, int clubid)
  {
    int ix = -1;
    for (int fix=0,finalix=turn.NumFixtures; fix<finalix; fix++)
    {
      if ((turn.Fixture[fix].clubid[0]==clubid) || (turn.Fixture[fix].clubid[1]==clubid ) )
      {
        ix = fix;
        break;
      }
    }
    return ix;
  }

  public static void DrawCupFromGroups(int compid)
  {
    // Calculate the cup from the populated groups
    ContinentalComp.UpdateGroupLeagueTables(compid);
    List<int> firstplace = new List<int>();
    List<int> secondplace = new List<int>();

    ContinentalComp comp = Game.instance.g_continentalCompetitions[compid];
    comp.Status = ContinentalCompStatus.CupStage;

    DateTime fixturetime = DateTime.MinValue;

    // Build the new competition structure from the group structure
    List<CupGroup> groups = comp.groups;
    for (int g=0,numg=groups.Count; g<numg; g++)
    {
      CupGroup tempgrp = groups[g];
      // clubix holds the table order, so clubix[0] and clubix[1] give each group's winner and
      // runner-up.
      firstplace.Add(tempgrp.clubid[tempgrp.clubix[0]]);
      secondplace.Add(tempgrp.clubid[tempgrp.clubix[1]]);
    }

    int storedSeed = Game.instance.Random.GetSeed();
    Game.instance.Random.SetSeed(Game.instance.Seed+compid);

    int managedClubID = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
    bool first_game = true;
    switch (compid)
    {
      case ContinentalCompID.UEFA_ChampionsLeague:
      case ContinentalCompID.UEFA_EuropaLeague:
      {
        // Cup starts in March of the following year
        fixturetime = Helpers.GetNthDayOfMonth(2,DayOfWeek.Wednesday,(int)Helpers.eMonths.March,comp.groups[0].turn[0].Date.AddYears(1).Year).AddHours(20).AddDays(-1); // Tuesday before the second Wednesday, 20:00
        break;
      }
      case 2:
      {
        // Cup starts in September
        fixturetime = Helpers.GetNthDayOfMonth(2,DayOfWeek.Wednesday,(int)Helpers.eMonths.September,comp.groups[0].turn[0].Date.Year).AddHours(20).AddDays(-1); // Tuesday before the second Wednesday, 20:00
        break;
      }
      case 3:
      {
        // Cup starts in August
        fixturetime = Helpers.GetNthDayOfMonth(2,DayOfWeek.Wednesday,(int)Helpers.eMonths.August,comp.groups[0].turn[0].Date.Year).AddHours(20).AddDays(-1); // Tuesday before the second Wednesday, 20:00
        break;
      }
      default:
      {
        Debug.LogError ("ContinentalComp::DrawCupFromGroups() - compid was outside of the valid range - big problem!");
        break;
      }
    }

    comp.cup = new Cup();
    Cup coupe = comp.cup;

    // Grab list of all clubs in this cup
    List<int> clubsOnly = new List<int>();
    clubsOnly.AddRange(firstplace);
    clubsOnly.AddRange(secondplace);
    coupe.InCup = new List<int>(clubsOnly);
    coupe.NumRounds = 2; // First and second leg

    int halfNumTeams = firstplace.Count;

    coupe.Turn= new List<Turn>();

    for (int i=0; i<=1; i++)
    {
      coupe.Turn.Add(new Turn());
      coupe.Turn[i].Date = fixturetime;
      List<Fixture> coupe_fixtures = coupe.Turn[i].Fixture;
      int robin_run=0;
      for (int fix = 0; fix < halfNumTeams; fix++)
      {
        coupe_fixtures.Add(new Fixture());
        Fixture fixture = coupe_fixtures[fix];
        if (0 == i) // First leg of coupe
        {
          // Each runner-up hosts the winner of the neighbouring group
          int firstleg_firstclubid;
          int firstleg_secondclubid;

          // Groups are paired in twos: the runner-up of an even group meets the winner of the next
          // group, and that of an odd group the winner of the one before. Example: runner-up A
          // plays winner B, runner-up B plays winner A. An odd group count indexes past the end.
          if (0 == (robin_run%2))
          {
            firstleg_firstclubid = secondplace[robin_run];
            firstleg_secondclubid = firstplace[robin_run+1];
          }
          else
          {
            firstleg_firstclubid = secondplace[robin_run];
            firstleg_secondclubid = firstplace[robin_run-1];
          }

          fixture.clubid[0] = firstleg_firstclubid;
          fixture.clubid[1] = firstleg_secondclubid;
          robin_run++;
        }
        else // Second leg of coupe
        {
          fixture.clubid[0] = coupe.Turn[0].Fixture[fix].clubid[1];
          fixture.clubid[1] = coupe.Turn[0].Fixture[fix].clubid[0];
        }
        fixture.competitiontype = CompetitionType.Continental;
        fixture.competitionid = compid;
        fixture.stadiumid = Club.GetStadiumDataID(fixture.clubid[0]);
        fixture.Time = fixturetime;

        int associd0 = Club.GetAssociationID(fixture.clubid[0]);
        int associd1 = Club.GetAssociationID(fixture.clubid[1]);

        Game.instance.g_season.Schedule.AddFixture(fixture,fixture.Time);
        Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(fixture.clubid[0],fixture.Time);
        Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(fixture.clubid[1],fixture.Time);
      }
      // The second leg is played two weeks later
      fixturetime = fixturetime.AddDays(14);
    }

    Game.instance.Random.SetSeed(storedSeed);

    if (comp.continents.IndexOf(CountryData.GetContinent(Club.GetAssociationID(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID))) != -1)
    {
      Messages.Add(509,Game.instance.ManagedClub[Game.instance.g_currUser].ClubID,compid,0);
    }
  }

  public static bool GroupGamesFinished(int compid)
  {
    // Check for all in league games played
    bool finishedLeague = true;

    ContinentalComp comp = Game.instance.g_continentalCompetitions[compid];
    List<CupGroup> groupslist = comp.groups;
    for (int g=0; g<groupslist.Count && true==finishedLeague; g++)
    {
      CupGroup lgrp = groupslist[g];
      for (int turn=0,finaltrn=lgrp.numturns; turn<finaltrn && true==finishedLeague; turn++)
      {
        for (int fix=0,finalfix=lgrp.turn[turn].NumFixtures; fix<finalfix && true==finishedLeague; fix++)
        {
          // A fixture counts as played once possession[0] is non-zero; the same test marks played
          // games throughout.
          if (lgrp.turn[turn].Fixture[fix].possession[0] == 0)
          {
            finishedLeague=false;
            break;
          }
        }
      }
    }
    return finishedLeague;
  }

  public static void PostFixture(Fixture fix, DateTime fixturetime)
  {
    int compid = fix.competitionid;
    ContinentalComp comp = Game.instance.g_continentalCompetitions[compid];
    Cup cup = comp.cup;
    int manclubid = Game.GetCurrentUserClubID();

    // This function should advance the cup to the point of game week allowing winners or league tables
    if (comp.Status == ContinentalCompStatus.GroupStage)
    {
      // End with a league table
      UpdateGroupLeagueTables(compid);
      // Determine when all games in the group cup have finished
      if (GroupGamesFinished(fix.competitionid))
      {
        comp.Status = ContinentalCompStatus.GroupStageComplete;
      }
    }
    else if (2==cup.InCup.Count)
    {
      // Final
      int winner = -1;
      int loser = -1;

      // Watch out for the bloody pens!
      if ((fix.score[0]+fix.pen[0]) > (fix.score[1]+fix.pen[1]))
      {
        cup.InCup.RemoveAt(1);
        winner = 0;
        loser = 1;
      }
      else
      {
        cup.InCup.RemoveAt(0);
        winner = 1;
        loser = 0;
      }

      if ((0!=manclubid) && (!Game.instance.g_loadingSaveGame))
      {
        if (manclubid==cup.InCup[0])
        {
          int pm =   Economy.AwardPrizeMoneyForContinentalCompetition((short) manclubid,compid,fixturetime);
          Messages.Add(511,manclubid,compid,fix.clubid[loser],pm);
          Cup.AwardTrophy(fix,1);
          Helpers.NotFullyPorted();
        }
        else
        {
          if (fix.clubid[loser]==manclubid)
          {
            Cup.AwardTrophy(fix,2);
          }
          Messages.Add(510,fix.clubid[winner],fix.clubid[loser],compid,fix.stadiumid,fix.score[winner],fix.score[loser]);
        }
        Trophy.AddToTrophyWinList(fix.clubid[winner],Game.instance.CurrentDate.Year,Helpers.getCompetitionName(fix.competitiontype,fix.competitionid,fix.countryid),fix.competitionid);
      }

      // Assign the winner 'n that
      if (null==Game.instance.g_continental_seasonlog[compid])
      {
        Game.instance.g_continental_seasonlog[compid] = new ContinentalSeasonLogDictionary();
      }
      // Add throws if this season already has a winner, so the final must only be posted once per
      // season.
      Game.instance.g_continental_seasonlog[compid].Add(comp.SeasonID,fix.clubid[winner]);
    }
    else
    {
      // We need to find out which turn this game is being played in. Search downward from the last turn
      int fixturen = 0;
      Turn turn = null;
      int ix = 0;
      int numfix = 0;
      for (int t=cup.Turn.Count-1; (0<=t) && (null==turn); t--)
      {
        numfix = cup.Turn[t].NumFixtures;
        for (int f=0; f<numfix; f++)
        {
          if ((cup.Turn[t].Fixture[f].clubid[0]==fix.clubid[0]) && (cup.Turn[t].Fixture[f].clubid[1]==fix.clubid[1]) )
          {
            fixturen = t;
            turn = cup.Turn[fixturen];
            ix = f;
            comp.CurrentCupTurnID = fixturen;
            break;
          }
        }
        if (null!=turn) { break;}
      }

      // Second legs are played on odd turns
      if (fixturen % 2 == 1)
      {
        // Find the front leg
        Turn frontturn = cup.Turn[fixturen-1];
        // The second leg swaps venues, so fixture clubid[0] of the second leg is clubid[1] of the
        // first. useri/notuseri map second-leg scores back onto first-leg sides: club0score is
        // always the aggregate of the first-leg home club.
        int fixcountry0 = frontturn.Fixture[ix].clubid[0];
        int fixcountry1 = frontturn.Fixture[ix].clubid[1];
        int useri=1;
        int notuseri=0;

        if (fixcountry0==fix.clubid[0])
        {
          useri=0; notuseri=1;
          Debug.LogError ("NEWCOMPS_postfixture() - continental 2nd leg game between "+ Club.GetName(fix.clubid[0],true)+" and "+Club.GetName(fix.clubid[1],true)+" appears to have been played at the same venue as the first leg. Please let Alex have a copy of your save game! (Bug 1354)");
        }

        // Look at scores to determine losers
        int club0score = frontturn.Fixture[ix].score[0]+fix.score[useri];
        int club1score = frontturn.Fixture[ix].score[1]+fix.score[notuseri];

        int clubLoserListIx = -1;
        if (club0score == club1score)
        {
          // Handle away goal rule
          club0score = (frontturn.Fixture[ix].score[0] + (fix.score[useri]*2));
          club1score = (frontturn.Fixture[ix].score[1]*2) + (fix.score[notuseri]);
        }

        if (club0score>club1score)
        {
          clubLoserListIx = comp.cup.InCup.IndexOf(fix.clubid[notuseri]);
          if (-1!=clubLoserListIx)
          {
            comp.cup.InCup.RemoveAt(clubLoserListIx);
          }
        }
        else if (club1score>club0score)
        {
          clubLoserListIx = comp.cup.InCup.IndexOf(fix.clubid[useri]);
          if (-1!=clubLoserListIx)
          {
            comp.cup.InCup.RemoveAt(clubLoserListIx);
          }
        }
        // Deal with pens
        else if ((fix.pen[0]>0) || (fix.pen[1]>0))
        {
          if (fix.pen[0]>fix.pen[1])
          {
            clubLoserListIx = comp.cup.InCup.IndexOf(fix.clubid[1]);
            if (-1!=clubLoserListIx)
            {
              comp.cup.InCup.RemoveAt(clubLoserListIx);
            }
          }
          else
          {
            clubLoserListIx = comp.cup.InCup.IndexOf(fix.clubid[0]);
            if (-1!=clubLoserListIx)
            {
              comp.cup.InCup.RemoveAt(clubLoserListIx);
            }
          }
        }
        // Still level: the managed club goes through
        else if (fix.clubid[0]==manclubid)
        {
          clubLoserListIx = comp.cup.InCup.IndexOf(fix.clubid[1]);
          if (-1!=clubLoserListIx)
          {
            comp.cup.InCup.RemoveAt(clubLoserListIx);
          }
        }
        else if (fix.clubid[1]==manclubid)
        {
          clubLoserListIx = comp.cup.InCup.IndexOf(fix.clubid[0]);
          if (-1!=clubLoserListIx)
          {
            comp.cup.InCup.RemoveAt(clubLoserListIx);
          }
        }
        else
        {
          // Random location to sort it out
          clubLoserListIx = comp.cup.InCup.IndexOf(fix.clubid[Game.instance.Random.GetRand(0,1)]);
          if (-1!=clubLoserListIx)
          {
            comp.cup.InCup.RemoveAt(clubLoserListIx);
          }
        }

				// numfix is left over from the turn search loop, and after the break it holds the
				// fixture count of the turn that was found.
				bool donePostingResults=true;
				for (int fixix=0; fixix<numfix; fixix++)
				{
					if (0 == turn.Fixture[fixix].possession[0])
					{
            donePostingResults=false;
            break;
					}
				}

				// We've done the last game
				if (true==donePostingResults)
				{
					// Now we want to wait for the next round to be drawn
          comp.Status = ContinentalCompStatus.AwaitingCupDraw;
				}
			}
		}
	}

	public static void DrawNextRound(int compid, string seasonid, int currentturnid)
	{
    int storedSeed = Game.instance.Random.GetSeed();
    // The draw is seeded from the competition and turn so it can be repeated.
    Game.instance.Random.SetSeed(compid+currentturnid);
    ContinentalComp comp = Game.instance.g_continentalCompetitions[compid];
    Cup cup = comp.cup;
    int nextturnid = currentturnid+1;

    // Check this isn't the final
    if (2==cup.InCup.Count)
    {
      // Only the final is left
      cup.Turn.Add(new Turn());
      if (Game.instance.g_continentalCompetitions[compid].continents.Contains((int) eContinent.Europe))
      {
        // A European final is eight days after the last turn.
        cup.Turn[nextturnid].Date = cup.Turn[nextturnid-1].Date.AddDays(7+1); // We've checked this didnt change the gameweek
      }
      else if (Game.instance.g_continentalCompetitions[compid].continents.Contains((int) eContinent.Asia))
      {
        cup.Turn[nextturnid].Date = cup.Turn[nextturnid-1].Date.AddMonths(1);
        cup.Turn[nextturnid].Date = Helpers.GetNthDayOfMonth(2,DayOfWeek.Wednesday,cup.Turn[nextturnid].Date.Month,cup.Turn[nextturnid].Date.Year).AddHours(20);
      }
      else
      {
        cup.Turn[nextturnid].Date = cup.Turn[nextturnid-1].Date.AddMonths(1);
        cup.Turn[nextturnid].Date = Helpers.GetNthDayOfMonth(2,DayOfWeek.Wednesday,cup.Turn[nextturnid].Date.Month,cup.Turn[nextturnid].Date.Year).AddHours(20);
      }
      cup.Turn[nextturnid].Fixture.Add(new Fixture());
      cup.Turn[nextturnid].Fixture[0].clubid[0] = cup.InCup[0];
      cup.Turn[nextturnid].Fixture[0].clubid[1] = cup.InCup[1];
      cup.Turn[nextturnid].Fixture[0].dateoffset = 0;
      cup.Turn[nextturnid].Fixture[0].competitiontype = CompetitionType.Continental;
      cup.Turn[nextturnid].Fixture[0].competitionid = compid;

      int associd0 = Club.GetAssociationID(cup.Turn[nextturnid].Fixture[0].clubid[0]);
      int associd1 = Club.GetAssociationID(cup.Turn[nextturnid].Fixture[0].clubid[1]);
      if (Game.instance.g_continentalCompetitions[compid].stadiums.Count > 0) {
        cup.Turn[nextturnid].Fixture[0].stadiumid = Game.instance.g_continentalCompetitions[compid].stadiums[Game.instance.Random.GetRand(0,Game.instance.g_continentalCompetitions[compid].stadiums.Count-1)];
      } else {
        // With no stadium list, the final is given stadium 1.
        cup.Turn[nextturnid].Fixture[0].stadiumid = 1; //placeholder
      }

      Game.instance.g_season.Schedule.AddFixture(cup.Turn[nextturnid].Fixture[0],cup.Turn[nextturnid].Date);
      Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(cup.Turn[nextturnid].Fixture[0].clubid[0],cup.Turn[nextturnid].Date);
      Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(cup.Turn[nextturnid].Fixture[0].clubid[1],cup.Turn[nextturnid].Date);

      comp.Status = ContinentalCompStatus.CupStage;
      cup.CurrentRound++;
    }
    else
    {

      // Shuffle the clubs so we get a randomish knock out process
      Extensions.Shuffle(cup.InCup);

      cup.Turn.Add(new Turn());
      cup.Turn[nextturnid].Date = cup.Turn[nextturnid-1].Date.AddMonths(1);
      // Each later round's first leg is a month after the last turn, on the Tuesday before the
      // second Wednesday.
      cup.Turn[nextturnid].Date = Helpers.GetNthDayOfMonth(2,DayOfWeek.Wednesday,cup.Turn[nextturnid].Date.Month,cup.Turn[nextturnid].Date.Year).AddHours(20).AddDays(-1);
      // Now we have to add the games
      int gamesThisRound = cup.InCup.Count/2;
      int ix = 0;
      int teamix = 0;
      while (ix < gamesThisRound)
      {
        // Add the games as first leg of each round
        cup.Turn[nextturnid].Fixture.Add(new Fixture());
        cup.Turn[nextturnid].Fixture[ix].clubid[0] = cup.InCup[teamix++];
        cup.Turn[nextturnid].Fixture[ix].clubid[1] = cup.InCup[teamix];
        cup.Turn[nextturnid].Fixture[ix].stadiumid = Club.GetStadiumDataID(cup.Turn[nextturnid].Fixture[ix].clubid[0]);
        cup.Turn[nextturnid].Fixture[ix].dateoffset = 0;
        cup.Turn[nextturnid].Fixture[ix].competitiontype = CompetitionType.Continental;
        cup.Turn[nextturnid].Fixture[ix].competitionid = compid;

        int associd0 = Club.GetAssociationID(cup.Turn[nextturnid].Fixture[ix].clubid[0]);
        int associd1 = Club.GetAssociationID(cup.Turn[nextturnid].Fixture[ix].clubid[1]);

        Game.instance.g_season.Schedule.AddFixture(cup.Turn[nextturnid].Fixture[ix],cup.Turn[nextturnid].Date);
        Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(cup.Turn[nextturnid].Fixture[ix].clubid[0],cup.Turn[nextturnid].Date);
        Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(cup.Turn[nextturnid].Fixture[ix].clubid[1],cup.Turn[nextturnid].Date);
        ix++; teamix++;
      }

      // Move to next turn
      nextturnid++;
      // Create second legs
      cup.Turn.Add(new Turn());
      // The second leg is on the Tuesday before the fourth Wednesday of the first leg's month.
      cup.Turn[nextturnid].Date = Helpers.GetNthDayOfMonth(4,DayOfWeek.Wednesday,cup.Turn[nextturnid-1].Date.Month,cup.Turn[nextturnid-1].Date.Year).AddHours(20).AddDays(-1);

      gamesThisRound = cup.InCup.Count/2;
      for (int fix=0; fix<gamesThisRound; fix++)
      {
        cup.Turn[nextturnid].Fixture.Add(new Fixture());
        // Second legs swap the first-leg clubs, matching what the result code relies on.
        cup.Turn[nextturnid].Fixture[fix].clubid[0] = cup.Turn[nextturnid-1].Fixture[fix].clubid[1];
        cup.Turn[nextturnid].Fixture[fix].clubid[1] = cup.Turn[nextturnid-1].Fixture[fix].clubid[0];
        cup.Turn[nextturnid].Fixture[fix].stadiumid = Club.GetStadiumDataID(cup.Turn[nextturnid].Fixture[fix].clubid[0]);
        cup.Turn[nextturnid].Fixture[fix].dateoffset = 2;
        cup.Turn[nextturnid].Fixture[fix].competitiontype = CompetitionType.Continental;
        cup.Turn[nextturnid].Fixture[fix].competitionid = compid;
        int associd0 = Club.GetAssociationID(cup.Turn[nextturnid].Fixture[fix].clubid[0]);
        int associd1 = Club.GetAssociationID(cup.Turn[nextturnid].Fixture[fix].clubid[1]);

        Game.instance.g_season.Schedule.AddFixture(cup.Turn[nextturnid].Fixture[fix],cup.Turn[nextturnid].Date);
        Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(cup.Turn[nextturnid].Fixture[fix].clubid[0],cup.Turn[nextturnid].Date);
        Game.instance.g_season.Schedule.RescheduleLeagueFixtureIfRequired(cup.Turn[nextturnid].Fixture[fix].clubid[1],cup.Turn[nextturnid].Date);
      }
      // Send a message to the user
      if (Game.instance.g_continentalCompetitions[compid].continents.IndexOf(CountryData.GetContinent(Club.GetAssociationID(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)))!=-1)
      {
        Messages.Add(509,Game.instance.ManagedClub[Game.instance.g_currUser].ClubID,compid,0);
      }

      comp.Status = ContinentalCompStatus.CupStage;
      cup.CurrentRound++;
    }
    Game.instance.Random.SetSeed(storedSeed);
  }

  public static List<int> GetCompList(int continentId)
  {
    List<int> compids = new List<int>();
    foreach (ContinentalComp i in Game.instance.g_continentalCompetitions.Values)
    {
      if (i.continents.IndexOf(continentId) != -1)
      {
        compids.Add(i.competitionid);
      }
    }
    return compids;
  }

  public static string GetName(int compid)
  {
    if (Game.instance.g_continentalCompetitions.ContainsKey(compid))
    {
      return Game.instance.g_continentalCompetitions[compid].name;
    }
    return Translation.GetText ("string-unknown");
  }

  public static List<ContinentalResultsList> GetTodaysResults(int continentid)
  {
    List<ContinentalResultsList> results = new List<ContinentalResultsList>();

    return results;
	}

	public static int GetCompetitionForClub(int clubid)
	{
		int compid = -1;
		foreach (ContinentalComp ccomp in Game.instance.g_continentalCompetitions.Values)
		{
			if (ccomp.clubs.IndexOf(clubid)!=-1)
			{
				compid = ccomp.competitionid;
				break;}
		}
		return compid;
	}

  /// <summary>
  /// Rebuilds the group stage tables (played, goals, wins, draws and form) of the competition from its played fixtures
  /// </summary>
  /// <param name="compid"></param>
  public static void UpdateGroupLeagueTables(int compid)
  {
    ContinentalComp comp = Game.instance.g_continentalCompetitions[compid];

    // Now we want to sort the various tables
    // In the 'groups' array there are the raw data tables for each group
    List<CupGroup> groups = comp.groups;
    int numGroups = groups.Count;

    // First clear results table
    for (int g=0; g<numGroups; g++)
    {
      CupGroup table = groups[g];

      int numStatsKeepingClubs = table.numclubs;
      table.gamespld = new List<int>();
      table.goalsfor = new List<int>();
      table.goalsagainst = new List<int>();
      table.gameswon = new List<int>();
      table.gamesdrawn = new List<int>();
      for (int i=0; i<numStatsKeepingClubs; i++)
      {
        table.gamespld.Add(0);
        table.goalsfor.Add(0);
        table.goalsagainst.Add(0);
        table.gameswon.Add(0);
        table.gamesdrawn.Add(0);
      }
    }

    // Now we parse through groups, and the 'played' clubs will have scored and conceded goals. This will build the raw 'score and conceded goals' table
    for (int g=0; g<numGroups; g++)
    {
      CupGroup table = groups[g];
      int numStatsKeepingClubs = table.numclubs;

      table.form = new List<string>();
      for (int i=0; i<numStatsKeepingClubs; i++)
      {
        table.form.Add(String.Empty);
      }

      for (int turn=0; turn<table.numturns; turn++)
      {
        Turn tr = table.turn[turn];
        for (int fix=0; fix<tr.NumFixtures; fix++)
        {
          Fixture fixture = tr.Fixture[fix];
          // Stats are rebuilt from scratch on each call, so unplayed fixtures must keep
          // possession[0] at 0.
          if (0!=fixture.possession[0])
          {
            int c0 = fixture.clubid[0];
            int c1 = fixture.clubid[1];
            int s0 = fixture.score[0];
            int s1 = fixture.score[1];
            numStatsKeepingClubs = table.numclubs;
            for (int outer=0; outer<numStatsKeepingClubs; outer++)
            {
              if (table.clubid[outer] == c0)
              {
                table.gamespld[outer]++;
                table.goalsfor[outer]+= s0;
                table.goalsagainst[outer]+= s1;
                if (s0 > s1)
                {
                  table.gameswon[outer]++;
                  table.form[outer]+= Translation.GetText ("w");
                }
                else if (s1 == s0)
                {
                  table.gamesdrawn[outer]++;
                  table.form[outer] += Translation.GetText ("d");
                }
                else
                {
                  table.form[outer] += Translation.GetText ("l");
                }
              }
              else if (table.clubid[outer] == c1)
              {
                table.gamespld[outer]++;
                table.goalsfor[outer]+= s1;
                table.goalsagainst[outer]+= s0;
                if (s1 > s0 )
                {
                  table.gameswon[outer]++;
                  table.form[outer] += Translation.GetText ("w");
                }
                else if (s0 == s1)
                {
                  table.gamesdrawn[outer]+= 1;
                  table.form[outer] += Translation.GetText ("d");
                }
                else
                {
                  table.form[outer] += Translation.GetText ("l");
                }
              }
            }
          }
        }
      }
      Helpers.SortLeagueTables(table);
    }
  }

  /// <summary>
  /// Adds the unplayed continental fixtures back to the schedule after a saved game has been loaded.
  /// </summary>
  public static void RefreshScheduleAfterGameLoad()
  {
    Schedule sch = Game.instance.g_season.Schedule;
    foreach (ContinentalComp comp in Game.instance.g_continentalCompetitions.Values)
		{
			foreach (CupGroup group in comp.groups)
			{
				foreach (Turn turn in group.turn)
				{
					foreach (Fixture fix in turn.Fixture)
					{
						// Only unplayed fixtures are put back in the schedule; played ones stay
						// out.
						if (0 == fix.possession[0])
						{
              sch.AddFixture(fix,fix.Time,true);
						}
					}
				}
			}
			if (null!=comp.cup)
			{
				foreach (Turn turn in comp.cup.Turn)
				{
					foreach (Fixture fix in turn.Fixture)
					{
						if (0 == fix.possession[0])
						{
              sch.AddFixture(fix,fix.Time,true);
						}
					}
				}
			}
		}
	}
}
