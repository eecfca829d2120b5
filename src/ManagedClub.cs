/*
 * Holds the state of the club the user manages: finances, inbox, shortlist, tactics, line-up and
 * set-piece roles. Init resets all of it for a club. It derives the money from the squad rating
 * through GetStartingBalance, picks a line-up with Team.PickTeam, then chooses the role slots with
 * GetBestInRows over the formation's cells. Each role is kept both as a line-up slot and as the
 * player id in that slot. Init sets each id from its slot, so the two agree after it runs.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ManagedClub
{
    public int ClubID;
    public int AssociationID;
    public bool sacked;

    public double Balance;
    public List<BalanceSheet> BalanceSheet = new List<BalanceSheet>();
    public int CurrentBalanceSheet;
    public int TicketPrice;
    public double TvMoney;
    public int Attendance;

    public DateTime LatestFixturePlayedDate;
    public List<Message> messages = new List<Message>();
    public List<int> PlayerShortlist = new List<int>();

    public int FormationID;
    /// <summary>
    /// These arrays start with 18 entries, but Init replaces Lineup with a clone of the picked
    /// team's line-up and PlyrInst with an array of Team.NUM_LINEUP_SLOTS entries.
    /// </summary>
    public int[] Lineup = new int[18];
    public int[] PlyrInst = new int[18];
    public int TacklingStyle;
    public int PassingStyleID;
    public int TempoID;
    public int Mentality;
    public int AttackingStyle;
    public int PressingID;

    /// <summary>
    /// In each role pair, the field without ID is an index into Lineup, and the ID field is the
    /// player id found there.
    /// </summary>
    public int Captain;
    public int CaptainID;
    public int PenaltyTaker;
    public int PenaltyTakerID;
    public int DeadballTaker;
    public int DeadballTakerID;
    public int CornerTaker;
    public int CornerTakerID;
    public int Playmaker;
    public int PlaymakerID;

    /// <summary>
    /// Takes charge of clubId: the finances from the club's squad rating, a fresh balance sheet and
    /// inbox, the default formation and tactics, a line-up picked from players (the club's squad
    /// when null) into team (a new one when null), and captain and set-piece takers from it.
    /// </summary>
    public static void Init(ManagedClub managedClub, short clubId, List<int> players, Team team)
    {
        managedClub.ClubID = clubId;
        managedClub.AssociationID = Club.GetAssociationID(clubId);
        managedClub.sacked = false;

        int rating = Helpers.getClubPlayersRating(clubId);
        managedClub.Balance = GetStartingBalance(rating);
        managedClub.BalanceSheet = new List<BalanceSheet> { new BalanceSheet() };
        managedClub.CurrentBalanceSheet = 0;
        // The ticket price is the rating minus 40, with a floor of 10: rating 65 gives 25, and
        // rating 45 gives 10.
        managedClub.TicketPrice = Math.Max(10, rating - 40);
        // TV money is one hundredth of the starting balance.
        managedClub.TvMoney = managedClub.Balance / 100;
        managedClub.Attendance = Economy.CalcClubAttendance(clubId, Game.instance.CurrentDate);
        managedClub.LatestFixturePlayedDate = DateTime.MinValue;
        managedClub.messages = new List<Message>();
        managedClub.PlayerShortlist = new List<int>();

        managedClub.FormationID = 0;
        // Walks formation indices until GetName returns empty. The last index named
        // CONST_DEFAULT_FORMATION wins, and FormationID stays 0 when none matches.
        for (int i = 0; FormationData.GetName(i) != string.Empty; i++)
        {
            if (FormationData.GetName(i) == Constants.CONST_DEFAULT_FORMATION)
            {
                managedClub.FormationID = i;
            }
        }
        managedClub.TacklingStyle = Constants.CONST_TACTICS_TACKLINGSTYLE_NORMAL;
        managedClub.PassingStyleID = Constants.CONST_TACTICS_PASSINGSTYLE_MIXED;
        managedClub.TempoID = Constants.CONST_TACTICS_TEMPO_NORMAL;
        managedClub.Mentality = Constants.CONST_TACTICS_MENTALITY_NORMAL;
        managedClub.AttackingStyle = Constants.CONST_TACTICS_ATTACKINGSTYLE_MIXED;
        managedClub.PressingID = Constants.CONST_TACTICS_PRESSING_OWNHALF;
        managedClub.PlyrInst = new int[Team.NUM_LINEUP_SLOTS];

        if (team == null)
        {
            team = new Team();
        }
        team.clubid = clubId;
        Team.PickTeam(team, players != null ? players : ClubPlayer.GetPlayers(clubId), managedClub.FormationID, Game.instance.CurrentDate, -1, -1);
        // The clone keeps later changes to team.lineup out of the managed line-up.
        managedClub.Lineup = (int[])team.lineup.Clone();

        int[][] cells = FormationData.g_formations[managedClub.FormationID];
        // The row of each formation cell (cells[slot][1]) decides each role. The captain comes
        // from rows 0-8, penalties from 6-8, dead balls from 3-8 and the playmaker from 3-6;
        // corners go to the dead-ball taker.
        managedClub.Captain = GetBestInRows(managedClub.Lineup, cells, 0, 8);
        managedClub.PenaltyTaker = GetBestInRows(managedClub.Lineup, cells, 6, 8);
        managedClub.DeadballTaker = GetBestInRows(managedClub.Lineup, cells, 3, 8);
        managedClub.CornerTaker = managedClub.DeadballTaker;
        managedClub.Playmaker = GetBestInRows(managedClub.Lineup, cells, 3, 6);
        managedClub.CaptainID = managedClub.Lineup[managedClub.Captain];
        managedClub.PenaltyTakerID = managedClub.Lineup[managedClub.PenaltyTaker];
        managedClub.DeadballTakerID = managedClub.Lineup[managedClub.DeadballTaker];
        managedClub.CornerTakerID = managedClub.Lineup[managedClub.CornerTaker];
        managedClub.PlaymakerID = managedClub.Lineup[managedClub.Playmaker];
    }

    /// <summary>
    /// CONST_FINANCES_POOR_AMOUNT for a squad rated CONST_PLAYER_MIN_RATING, doubling with every
    /// four points more, at most CONST_FINANCES_VERY_RICH_AMOUNT; rounded to ten thousand.
    /// </summary>
    private static double GetStartingBalance(int rating)
    {
        // For a rating 8 above the minimum, 2^(8/4) = 4, so the balance is four times the poor
        // amount; it is then capped and rounded to a multiple of ten thousand.
        double balance = Constants.CONST_FINANCES_POOR_AMOUNT * Math.Pow(2, (rating - Constants.CONST_PLAYER_MIN_RATING) / 4.0);
        return Math.Round(Math.Min(Constants.CONST_FINANCES_VERY_RICH_AMOUNT, balance) / 10000) * 10000;
    }

    /// <summary>
    /// The starting slot, among the formation cells in rows minRow to maxRow, of the highest-rated
    /// player; the best starter when no cell lies in those rows.
    /// </summary>
    private static int GetBestInRows(int[] lineup, int[][] cells, int minRow, int maxRow)
    {
        int best = -1;
        // The first pass considers only slots whose row lies in range. A second pass, run only
        // when the first finds nothing, accepts every slot. Empty slots (id 0) are skipped, and on
        // a tie the earlier slot stays, since only a strictly higher rating replaces best.
        for (int pass = 0; pass < 2 && best == -1; pass++)
        {
            for (int slot = 0; slot < cells.Length; slot++)
            {
                bool inRows = pass == 1 || (cells[slot][1] >= minRow && cells[slot][1] <= maxRow);
                if (inRows && lineup[slot] != 0 && (best == -1 || Player.GetRatingQuick(lineup[slot], Game.instance.CurrentDate) > Player.GetRatingQuick(lineup[best], Game.instance.CurrentDate)))
                {
                    best = slot;
                }
            }
        }
        // A line-up with every slot empty leaves best at -1, which becomes slot 0.
        return Math.Max(best, 0);
    }
}
