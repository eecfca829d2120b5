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
    public int[] Lineup = new int[18];
    public int[] PlyrInst = new int[18];
    public int TacklingStyle;
    public int PassingStyleID;
    public int TempoID;
    public int Mentality;
    public int AttackingStyle;
    public int PressingID;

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

    public static void Init(ManagedClub managedClub, short clubId, List<int> players, Team team)
    {
        throw new NotImplementedException();
    }
}
