using System;
using System.Collections.Generic;

/// <summary>
/// The transfer market. Its state lives in the single instance, which the save keeps in
/// Game.transferInstance. Every association has two windows a season, reckoned from its season
/// start: one from MAIN_WINDOW_DAYS_BEFORE_SEASON days before to MAIN_WINDOW_DAYS_INTO_SEASON
/// days after, and one of MID_WINDOW_LENGTH_DAYS days from MID_WINDOW_DAYS_INTO_SEASON days in.
/// </summary>
[Serializable]
public class Transfers
{
    public const int MAIN_WINDOW_DAYS_BEFORE_SEASON = 56;
    public const int MAIN_WINDOW_DAYS_INTO_SEASON = 42;
    public const int MID_WINDOW_DAYS_INTO_SEASON = 140;
    public const int MID_WINDOW_LENGTH_DAYS = 28;

    public static Transfers instance;

    public List<int> loanList = new List<int>();
    public DateTime lastWindowMessageDate;

    public static Transfers GetInstance()
    {
        if (instance == null)
        {
            instance = new Transfers();
        }
        return instance;
    }

    /// <summary>
    /// Readies the market at date, whose window messages are taken as sent; a new market (not
    /// loading a save) also starts with no transfer or loan lists.
    /// </summary>
    public static void initialise(DateTime date, int countryID, bool loading)
    {
        Transfers transfers = GetInstance();
        if (!loading)
        {
            transfers.loanList.Clear();
            Game.instance.g_clubdata_transferlist.Clear();
            Game.instance.g_playerdata_clubsinterested.Clear();
        }
        transfers.lastWindowMessageDate = date.Date;
    }

    public static void ResetTransferData()
    {
        instance = null;
    }

    /// <summary>
    /// The day's transfer business: the managed club's association's window messages, once a
    /// day. True when the user got a message.
    /// </summary>
    public static bool Process()
    {
        Transfers transfers = GetInstance();
        DateTime today = Game.instance.CurrentDate.Date;
        bool messageSent = false;
        if (transfers.lastWindowMessageDate != today)
        {
            transfers.lastWindowMessageDate = today;
            messageSent = SendTransferWindowMessages(Game.instance.ManagedClub[Game.instance.g_currUser].AssociationID, today);
        }
        return messageSent;
    }

    /// <summary>
    /// A window opening in a week or tomorrow, opening today, closing in a week, three days or
    /// tomorrow, or closed yesterday.
    /// </summary>
    private static bool SendTransferWindowMessages(int associationID, DateTime today)
    {
        DateTime open, close;
        GetTransferWindow(associationID, today, out open, out close);
        int daysToOpen = (open - today).Days;
        int daysToClose = (close - today).Days;
        Message message = null;
        if (daysToOpen == 7 || daysToOpen == 1)
        {
            message = Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_OPEN_SOON, associationID, open, daysToOpen);
        }
        else if (daysToOpen == 0)
        {
            message = Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_INFO, true, close, associationID);
        }
        else if (daysToOpen < 0 && (daysToClose == 7 || daysToClose == 3 || daysToClose == 1))
        {
            message = Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_CLOSED_SOON, associationID, close, daysToClose);
        }
        else
        {
            DateTime lastOpen, lastClose;
            GetTransferWindow(associationID, today.AddDays(-1), out lastOpen, out lastClose);
            if (lastClose == today.AddDays(-1))
            {
                message = Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_INFO, false, lastClose, associationID);
            }
        }
        return message != null;
    }

    /// <summary>
    /// A new market whose first business is loans: each chosen association's top-division clubs
    /// lend their young players outside their CONST_TRANSFERS_TOP_PLAYERS_FOR_TOP_CLUB_LOAN_CANDIDATES
    /// best to the association's lower-division clubs, at most CONST_MAX_NUM_LOANED_IN_PLAYERS each,
    /// for a year. The managed club neither lends nor borrows.
    /// </summary>
    public static void SetupPreGameLoans()
    {
        Game game = Game.instance;
        ResetTransferData();
        initialise(game.StartDate, game.ManagedCountry, false);
        int managedClubID = Game.GetCurrentUserClubID();

        foreach (int associationID in game.ChosenCountries)
        {
            LeagueData topDivision = Association.GetTopDivision(associationID);
            if (topDivision == null)
            {
                continue;
            }
            List<int> borrowers = Association.GetClubList(associationID).FindAll(c => !topDivision.ClubIDs.Contains((short)c) && c != managedClubID);
            Dictionary<int, int> loanedIn = new Dictionary<int, int>();

            foreach (short lender in topDivision.ClubIDs)
            {
                if (lender == managedClubID)
                {
                    continue;
                }
                List<int> squad = ClubPlayer.GetPlayers(lender);
                squad.Sort(CustomSort.SortByRatingDesc);
                for (int i = Constants.CONST_TRANSFERS_TOP_PLAYERS_FOR_TOP_CLUB_LOAN_CANDIDATES; i < squad.Count; i++)
                {
                    List<int> open = borrowers.FindAll(c => !loanedIn.ContainsKey(c) || loanedIn[c] < Constants.CONST_MAX_NUM_LOANED_IN_PLAYERS);
                    if (open.Count == 0 || Player.GetAge(squad[i]) >= Constants.CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_AGE)
                    {
                        continue;
                    }
                    int borrower = open[game.Random.GetRand(open.Count - 1)];
                    LoanPlayer(squad[i], lender, borrower, game.StartDate, game.StartDate.AddYears(1));
                    loanedIn[borrower] = loanedIn.ContainsKey(borrower) ? loanedIn[borrower] + 1 : 1;
                }
            }
        }
    }

    private static void LoanPlayer(int playerID, int fromClubID, int toClubID, DateTime date, DateTime endDate)
    {
        Game game = Game.instance;
        ClubPlayer.RemovePlayer(fromClubID, playerID);
        if (!game.g_ClubPlayer.ContainsKey(toClubID))
        {
            game.g_ClubPlayer[toClubID] = new ClubPlayer();
        }
        game.g_ClubPlayer[toClubID].AddPlayerNonStatic(toClubID, playerID, date);
        game.g_playerclub[playerID] = toClubID;
        Player.GetStatus(playerID).onLoan = true;
        game.g_clubdata_lastloandate[toClubID] = date;

        Transfer transfer = new Transfer();
        transfer.ClubIDOld = fromClubID;
        transfer.ClubIDNew = toClubID;
        transfer.PlayersIn.Add(playerID);
        transfer.Date = date;
        transfer.Amount = Constants.CONST_TRANSFER_LOAN_AMOUNT;
        transfer.LoanEndDate = endDate;
        game.g_transferhistory.Add(transfer);
    }

    /// <summary>
    /// Tells the user of the transfer window of his association at the start of a career: until
    /// when it is open, or when it opens.
    /// </summary>
    public static void SendTransferWindowInfoMessages(int countryID)
    {
        DateTime today = Game.instance.CurrentDate.Date;
        DateTime open, close;
        GetTransferWindow(countryID, today, out open, out close);
        if (open <= today)
        {
            Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_INFO, true, close, countryID);
        }
        else
        {
            Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_WINDOW_OPEN_SOON, countryID, open, (open - today).Days);
        }
    }

    /// <summary>
    /// Warns the user of each of his players who will reach CONST_TRANSFER_RETIRE_AGE within the
    /// coming year.
    /// </summary>
    public static void SendPlayerRetirementWarningMessages()
    {
        if (!Constants.PLAYER_RETIREMENT_ENABLED)
        {
            return;
        }
        int clubID = Game.GetCurrentUserClubID();
        foreach (int playerID in ClubPlayer.GetPlayers(clubID))
        {
            if (Player.GetAge(playerID) >= Constants.CONST_TRANSFER_RETIRE_AGE - 1)
            {
                Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFERS_PLAYER_RETIRING_SOON, playerID, clubID);
            }
        }
    }

    /// <summary>
    /// The window of the association that is open at date, else the next one to open.
    /// </summary>
    public static void GetTransferWindow(int associationID, DateTime date, out DateTime open, out DateTime close)
    {
        open = DateTime.MaxValue;
        close = DateTime.MaxValue;
        foreach (DateTime seasonStart in GetSeasonStartDates(associationID, date))
        {
            DateTime[] opens = { seasonStart.AddDays(-MAIN_WINDOW_DAYS_BEFORE_SEASON), seasonStart.AddDays(MID_WINDOW_DAYS_INTO_SEASON) };
            DateTime[] closes = { seasonStart.AddDays(MAIN_WINDOW_DAYS_INTO_SEASON), seasonStart.AddDays(MID_WINDOW_DAYS_INTO_SEASON + MID_WINDOW_LENGTH_DAYS) };
            for (int i = 0; i < opens.Length; i++)
            {
                if (closes[i] >= date.Date && opens[i] < open)
                {
                    open = opens[i];
                    close = closes[i];
                }
            }
        }
    }

    /// <summary>
    /// The day the association's next mid-season window opens, on or after date.
    /// </summary>
    public static DateTime GetMidSeasonTransferWindowDate(DateTime date, short associationID)
    {
        foreach (DateTime seasonStart in GetSeasonStartDates(associationID, date))
        {
            if (seasonStart.AddDays(MID_WINDOW_DAYS_INTO_SEASON) >= date.Date)
            {
                return seasonStart.AddDays(MID_WINDOW_DAYS_INTO_SEASON);
            }
        }
        return DateTime.MinValue;
    }

    /// <summary>
    /// The start days of the association's seasons from the one before date's to the next one.
    /// </summary>
    private static List<DateTime> GetSeasonStartDates(int associationID, DateTime date)
    {
        List<string> seasonIDs = Association.GetAllSeasonIDsForDate(associationID, date.AddYears(1));
        List<DateTime> starts = new List<DateTime>();
        for (int i = Math.Max(0, seasonIDs.Count - 3); i < seasonIDs.Count; i++)
        {
            starts.Add(Association.GetSeasonStartDate(associationID, seasonIDs[i]).Date);
        }
        return starts;
    }

    public static bool TransferWindowClosesToday(int associationID)
    {
        DateTime open, close;
        GetTransferWindow(associationID, Game.instance.CurrentDate, out open, out close);
        return close == Game.instance.CurrentDate.Date;
    }

    public static bool IsPlayerOnTransferList(int playerID, bool checkAll)
    {
        foreach (KeyValuePair<int, ListInt> transferList in Game.instance.g_clubdata_transferlist)
        {
            if ((checkAll || transferList.Key == Player.GetClubID(playerID)) && transferList.Value.List.Contains(playerID))
            {
                return true;
            }
        }
        return false;
    }

    public static bool isPlayerOnLoanList(int playerID)
    {
        return GetInstance().loanList.Contains(playerID);
    }

    public static void RemoveFromTransferList(int playerID)
    {
        foreach (ListInt transferList in Game.instance.g_clubdata_transferlist.Values)
        {
            transferList.List.Remove(playerID);
        }
    }

    public static void removePlayerFromLoanList(int playerID)
    {
        GetInstance().loanList.Remove(playerID);
    }

    public static void removeUnprocessedTransferBids(int playerID, int clubID)
    {
        throw new NotImplementedException();
    }

    public static void RemovePendingTransfersForClub(int clubID, bool managedClub)
    {
        throw new NotImplementedException();
    }

    public static int giveRespawnToManagedClub(int clubID, int positionMask)
    {
        throw new NotImplementedException();
    }

    public static int giveRespawnToClub(int clubID, int positionMask, int rating)
    {
        throw new NotImplementedException();
    }
}
