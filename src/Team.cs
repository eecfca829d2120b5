using System;
using System.Collections.Generic;

/// <summary>
/// A side picked for a match: the club, its formation, and 18 lineup slots (11 on the pitch, then
/// the bench).
/// </summary>
[Serializable]
public class Team
{
    public const int NUM_STARTERS = 11;
    public const int NUM_LINEUP_SLOTS = 18;

    public int clubid;
    public int formationid;
    public int[] lineup = new int[NUM_LINEUP_SLOTS];

    public static void PickTeam(Team team, int formationID, DateTime date, int side, int competitionType, int competitionID, bool userPick)
    {
        PickTeam(team, ClubPlayer.GetPlayers(team.clubid), formationID, date, competitionType, competitionID);
    }

    /// <summary>
    /// Fills the formation's 11 cells with the available players whose rating, less the distance
    /// of their best position from the cell, is highest, best pairs first; then the bench with the
    /// best of the rest, a second keeper first. Injured and suspended players are left out;
    /// unfilled slots stay 0.
    /// </summary>
    public static void PickTeam(Team team, List<int> players, int formationID, DateTime date, int competitionType, int competitionID)
    {
        team.formationid = formationID;
        team.lineup = new int[NUM_LINEUP_SLOTS];
        int associationID = Club.GetAssociationID(team.clubid);

        List<int> available = new List<int>();
        foreach (int playerID in players)
        {
            if (PlayerData.PlayerExists(playerID) && !Player.IsInjured(playerID, date) && !Player.IsSuspended(playerID, associationID, competitionType, competitionID))
            {
                available.Add(playerID);
            }
        }

        int[][] cells = FormationData.g_formations[formationID];
        List<int[]> pairs = new List<int[]>();
        for (int slot = 0; slot < cells.Length; slot++)
        {
            foreach (int playerID in available)
            {
                pairs.Add(new int[] { slot, playerID, GetCellScore(playerID, cells[slot][0], cells[slot][1], date) });
            }
        }
        pairs.Sort((a, b) => b[2].CompareTo(a[2]));

        HashSet<int> picked = new HashSet<int>();
        bool[] filled = new bool[cells.Length];
        foreach (int[] pair in pairs)
        {
            if (!filled[pair[0]] && !picked.Contains(pair[1]))
            {
                team.lineup[pair[0]] = pair[1];
                filled[pair[0]] = true;
                picked.Add(pair[1]);
            }
        }

        List<int> rest = available.FindAll(p => !picked.Contains(p));
        rest.Sort(CustomSort.SortByRatingDesc);
        int keeperIndex = rest.FindIndex(p => (PlayerData.GetPosition(p) & 1) != 0);
        if (keeperIndex > 0)
        {
            int keeper = rest[keeperIndex];
            rest.RemoveAt(keeperIndex);
            rest.Insert(0, keeper);
        }
        for (int slot = NUM_STARTERS; slot < NUM_LINEUP_SLOTS && slot - NUM_STARTERS < rest.Count; slot++)
        {
            team.lineup[slot] = rest[slot - NUM_STARTERS];
        }
    }

    /// <summary>
    /// The player's rating less the distance (FormationData.Grid_outtapos_multi) from the cell
    /// {column, row} of his nearest position.
    /// </summary>
    public static int GetCellScore(int playerID, int column, int row, DateTime date)
    {
        int positions = PlayerData.GetPosition(playerID) | PlayerData.GetPreferredPosition(playerID);
        int distance = 100;
        for (int p = 0; p < FormationData.Grid_outtapos_multi.GetLength(0); p++)
        {
            if ((positions & (1 << p)) != 0)
            {
                distance = Math.Min(distance, FormationData.Grid_outtapos_multi[p, row, column]);
            }
        }
        return Player.GetRatingQuick(playerID, date) - distance;
    }

    /// <summary>
    /// The side a club fields: the user's club plays the manager's formation and line-up while
    /// every starter in it is still at the club and available, otherwise the team is picked; other
    /// clubs are picked in the default formation.
    /// </summary>
    public static void LoadTeam(Team team, short side, int clubID, DateTime date, bool neverSeenVideoAd, int homeFactor, int regain, int competitionType, int competitionID)
    {
        team.clubid = clubID;
        InternationalGame international = InternationalGame.Instance;
        ManagedClub managedClub = international != null ? international.ManagedClub[international.g_currUser] : Game.instance.ManagedClub[Game.instance.g_currUser];
        if (clubID != managedClub.ClubID)
        {
            PickTeam(team, GetDefaultFormationID(), date, side, competitionType, competitionID, false);
            return;
        }

        List<int> players = ClubPlayer.GetPlayers(clubID);
        int associationID = Club.GetAssociationID(clubID);
        int[] lineup = new int[NUM_LINEUP_SLOTS];
        for (int slot = 0; slot < NUM_LINEUP_SLOTS && slot < managedClub.Lineup.Length; slot++)
        {
            int playerID = managedClub.Lineup[slot];
            if (playerID != 0 && players.Contains(playerID) && !Player.IsInjured(playerID, date) && !Player.IsSuspended(playerID, associationID, competitionType, competitionID))
            {
                lineup[slot] = playerID;
            }
            else if (slot < NUM_STARTERS)
            {
                PickTeam(team, managedClub.FormationID, date, side, competitionType, competitionID, true);
                return;
            }
        }
        List<int> rest = players.FindAll(p => Array.IndexOf(lineup, p) == -1 && !Player.IsInjured(p, date) && !Player.IsSuspended(p, associationID, competitionType, competitionID));
        rest.Sort(CustomSort.SortByRatingDesc);
        for (int slot = NUM_STARTERS; slot < NUM_LINEUP_SLOTS && rest.Count > 0; slot++)
        {
            if (lineup[slot] == 0)
            {
                lineup[slot] = rest[0];
                rest.RemoveAt(0);
            }
        }
        team.formationid = managedClub.FormationID;
        team.lineup = lineup;
    }

    private static int GetDefaultFormationID()
    {
        for (int i = 0; FormationData.GetName(i) != string.Empty; i++)
        {
            if (FormationData.GetName(i) == Constants.CONST_DEFAULT_FORMATION)
            {
                return i;
            }
        }
        return 0;
    }
}
