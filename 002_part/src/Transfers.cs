using System;
using System.Collections.Generic;
using System.Linq;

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
    /// The day's transfer business: loans that have run their time end; in every chosen
    /// association whose window is open the clubs buy and borrow (the managed club excepted); and
    /// the managed club's association's window messages go out once a day. True when the user got
    /// a message.
    /// </summary>
    public static bool Process()
    {
        Transfers transfers = GetInstance();
        Game game = Game.instance;
        DateTime today = game.CurrentDate.Date;
        bool messageSent = ReturnLoans(today);
        foreach (int associationID in game.ChosenCountries)
        {
            DateTime open, close;
            GetTransferWindow(associationID, today, out open, out close);
            if (open <= today && today <= close)
            {
                ProcessMarket(associationID, open, close);
            }
        }
        if (transfers.lastWindowMessageDate != today)
        {
            transfers.lastWindowMessageDate = today;
            messageSent |= SendTransferWindowMessages(game.ManagedClub[game.g_currUser].AssociationID, today);
        }
        return messageSent;
    }

    /// <summary>
    /// Loans whose end date has come (the player's latest move): he goes back to the club that lent
    /// him. The managed
    /// club hears of its own players coming back. True when it did.
    /// </summary>
    private static bool ReturnLoans(DateTime today)
    {
        Game game = Game.instance;
        int managedClubID = Game.GetCurrentUserClubID();
        bool messageSent = false;
        foreach (Transfer loan in game.g_transferhistory.FindAll(t => t.Amount == Constants.CONST_TRANSFER_LOAN_AMOUNT && t.LoanEndDate <= today))
        {
            int playerID = loan.PlayersIn[0];
            if (!PlayerData.PlayerExists(playerID) || !PlayerData.GetOnLoan(playerID) || game.g_transferhistory.FindLast(t => t.PlayersIn.Contains(playerID)) != loan)
            {
                continue;
            }
            MovePlayer(playerID, loan.ClubIDNew, loan.ClubIDOld, today, Constants.CONST_TRANSFER_LOAN_RETURN_AMOUNT);
            Player.GetStatus(playerID).onLoan = false;
            if (loan.ClubIDOld == managedClubID)
            {
                messageSent |= Messages.Add(Constants.CONST_MESSAGE_TYPE_PLAYER_RECALLED_FROM_LOAN, playerID, loan.ClubIDOld) != null;
            }
        }
        return messageSent;
    }

    /// <summary>
    /// One day of an association's open window. Up to two clubs that have not yet bought in this
    /// window (at most CONST_TRANSFERS_MAX_DOMESTIC_PER_ASSOC buys in all) buy a player for the
    /// position group they are shortest of, from another of the association's clubs: transfer-listed
    /// players first, then the best whose rating is within three of the buyer's top fifteen and
    /// whose club can spare him and who has not moved in CONST_TRANSFERS_PLAYER_TRANSFER_BAN_DAYS, for
    /// his value. Now and then a lower-division club borrows a young
    /// player from a higher division who is not among his club's best sixteen, until the next
    /// window opens.
    /// </summary>
    private static void ProcessMarket(int associationID, DateTime open, DateTime close)
    {
        Game game = Game.instance;
        int managedClubID = Game.GetCurrentUserClubID();
        List<int> clubs = Association.GetClubList(associationID).FindAll(c => c != managedClubID);
        if (clubs.Count < 2)
        {
            return;
        }
        List<Transfer> windowBuys = game.g_transferhistory.FindAll(t => t.Amount >= 0 && t.Date >= open && clubs.Contains(t.ClubIDNew) && clubs.Contains(t.ClubIDOld));
        DateTime banSince = game.CurrentDate.AddDays(-Constants.CONST_TRANSFERS_PLAYER_TRANSFER_BAN_DAYS);
        HashSet<int> recentlyMoved = new HashSet<int>(game.g_transferhistory.FindAll(t => t.Amount >= 0 && t.Date > banSince).Select(t => t.PlayersIn[0]));
        int deals = game.Random.GetRand(2);
        for (int d = 0; d < deals && windowBuys.Count < Constants.CONST_TRANSFERS_MAX_DOMESTIC_PER_ASSOC; d++)
        {
            List<int> buyers = clubs.FindAll(c => windowBuys.FindAll(t => t.ClubIDNew == c).Count < Constants.CONST_TRANSFERS_MAX_DOMESTIC_PER_CLUB);
            if (buyers.Count == 0)
            {
                break;
            }
            int buyer = buyers[game.Random.GetRand(buyers.Count - 1)];
            int group = GetNeediestPositionGroup(buyer);
            int rating = Club.GetTopFifteenTeamRating(buyer);
            int best = 0;
            bool bestListed = false;
            foreach (int seller in clubs)
            {
                if (seller == buyer || ClubPlayer.GetPlayers(seller).Count <= Constants.CONST_MIN_NUM_FIRST_TEAM_PLAYERS - 4 || CountInGroup(seller, group) <= POSITION_GROUP_MINIMUMS[group])
                {
                    continue;
                }
                foreach (int playerID in ClubPlayer.GetPlayers(seller))
                {
                    int playerRating = Player.GetRatingQuick(playerID, game.CurrentDate);
                    bool listed = IsPlayerOnTransferList(playerID, false);
                    if (PlayerData.GetOnLoan(playerID) || (Player.GetPosition(playerID) & POSITION_GROUP_MASKS[group]) == 0 || Math.Abs(playerRating - rating) > 3 || recentlyMoved.Contains(playerID))
                    {
                        continue;
                    }
                    if (best == 0 || (listed && !bestListed) || (listed == bestListed && playerRating > Player.GetRatingQuick(best, game.CurrentDate)))
                    {
                        best = playerID;
                        bestListed = listed;
                    }
                }
            }
            if (best != 0)
            {
                windowBuys.Add(MovePlayer(best, Player.GetClubID(best), buyer, game.CurrentDate, Player.GetValue(best)));
                recentlyMoved.Add(best);
            }
        }

        if (game.Random.GetRand(3) == 0)
        {
            List<int> borrowers = clubs.FindAll(c => Club.GetDivision(c) > 1 && ClubPlayer.GetPlayers(c).FindAll(PlayerData.GetOnLoan).Count < Constants.CONST_MAX_NUM_LOANED_IN_PLAYERS);
            if (borrowers.Count == 0)
            {
                return;
            }
            int borrower = borrowers[game.Random.GetRand(borrowers.Count - 1)];
            List<int> candidates = new List<int>();
            foreach (int lender in clubs.FindAll(c => Club.GetDivision(c) < Club.GetDivision(borrower)))
            {
                List<int> squad = ClubPlayer.GetPlayers(lender);
                squad.Sort(CustomSort.SortByRatingDesc);
                for (int i = 16; i < squad.Count; i++)
                {
                    if (!PlayerData.GetOnLoan(squad[i]) && Player.GetAge(squad[i]) < Constants.CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_AGE)
                    {
                        candidates.Add(squad[i]);
                    }
                }
            }
            if (candidates.Count > 0)
            {
                int playerID = candidates[game.Random.GetRand(candidates.Count - 1)];
                DateTime nextOpen, nextClose;
                GetTransferWindow(associationID, close.AddDays(1), out nextOpen, out nextClose);
                LoanPlayer(playerID, Player.GetClubID(playerID), borrower, game.CurrentDate, nextOpen == DateTime.MaxValue ? close.AddMonths(6) : nextOpen);
            }
        }
    }

    private static readonly int[] POSITION_GROUP_MASKS = { 1, 14, 8176, 57344 };
    private static readonly int[] POSITION_GROUP_MINIMUMS =
    {
        Constants.CONST_TRANSFERS_MIN_NUM_GOALKEEPERS,
        Constants.CONST_TRANSFERS_MIN_NUM_DEFENDERS,
        Constants.CONST_TRANSFERS_MIN_NUM_MIDFIELDERS,
        Constants.CONST_TRANSFERS_MIN_NUM_FORWARDS
    };

    private static int CountInGroup(int clubID, int group)
    {
        return ClubPlayer.GetPlayers(clubID).FindAll(p => (Player.GetPosition(p) & POSITION_GROUP_MASKS[group]) != 0).Count;
    }

    /// <summary>
    /// The position group (goalkeepers, defenders, midfielders, forwards) with the fewest players
    /// over its CONST_TRANSFERS_MIN_NUM_* minimum.
    /// </summary>
    private static int GetNeediestPositionGroup(int clubID)
    {
        int neediest = 0;
        for (int group = 1; group < POSITION_GROUP_MASKS.Length; group++)
        {
            if (CountInGroup(clubID, group) - POSITION_GROUP_MINIMUMS[group] < CountInGroup(clubID, neediest) - POSITION_GROUP_MINIMUMS[neediest])
            {
                neediest = group;
            }
        }
        return neediest;
    }

    /// <summary>
    /// Moves a player between squads (out of the first team and off the transfer list) and records
    /// the move with amount (a fee or a CONST_TRANSFER_*_AMOUNT marker).
    /// </summary>
    private static Transfer MovePlayer(int playerID, int fromClubID, int toClubID, DateTime date, long amount)
    {
        Game game = Game.instance;
        ClubPlayer.RemovePlayer(fromClubID, playerID);
        if (!game.g_ClubPlayer.ContainsKey(toClubID))
        {
            game.g_ClubPlayer[toClubID] = new ClubPlayer();
        }
        game.g_ClubPlayer[toClubID].AddPlayerNonStatic(toClubID, playerID, date);
        game.g_playerclub[playerID] = toClubID;
        Player.GetStatus(playerID).firstTeam = false;
        RemoveFromTransferList(playerID);

        Transfer transfer = new Transfer();
        transfer.ClubIDOld = fromClubID;
        transfer.ClubIDNew = toClubID;
        transfer.PlayersIn.Add(playerID);
        transfer.Date = date;
        transfer.Amount = amount;
        game.g_transferhistory.Add(transfer);
        return transfer;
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

    /// <summary>
    /// Drops the open interest (the bids not yet processed) in the player: that of clubID, or of
    /// every club for 0.
    /// </summary>
    public static void removeUnprocessedTransferBids(int playerID, int clubID)
    {
        ListInt clubs;
        if (!Game.instance.g_playerdata_clubsinterested.TryGetValue(playerID, out clubs))
        {
            return;
        }
        if (clubID == 0)
        {
            Game.instance.g_playerdata_clubsinterested.Remove(playerID);
        }
        else
        {
            clubs.List.Remove(clubID);
        }
    }

    /// <summary>
    /// Drops the club's open business: its interest in players and its unprocessed staff bids;
    /// for the managed club also its shortlist.
    /// </summary>
    public static void RemovePendingTransfersForClub(int clubID, bool managedClub)
    {
        foreach (ListInt clubs in Game.instance.g_playerdata_clubsinterested.Values)
        {
            clubs.List.Remove(clubID);
        }
        Game.instance.g_stafftransferbids.RemoveAll(b => b.clubID == clubID && b.status == Constants.CONST_STAFFTRANSFER_UNPROCESSED);
        if (managedClub)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].PlayerShortlist.Clear();
        }
    }

    /// <summary>
    /// A new player for the managed club in the position, a squad player: five below its average
    /// rating. Returns his id.
    /// </summary>
    public static int giveRespawnToManagedClub(int clubID, int positionMask)
    {
        return giveRespawnToClub(clubID, positionMask, Club.GetAverageRating(clubID) - 5);
    }

    /// <summary>
    /// A new CONST_TRANSFERS_INSTANT_RESPAWN_AGE-year-old for the club, made from a player of the
    /// position (of the club's country where there is one) and given the rating. Returns his id.
    /// </summary>
    public static int giveRespawnToClub(int clubID, int positionMask, int rating)
    {
        Game game = Game.instance;
        int country = Club.GetCountryDataID(clubID);
        List<int> templates = new List<int>();
        List<int> foreign = new List<int>();
        foreach (PlayerData player in game.g_PlayerData.Values)
        {
            if ((player.Position & positionMask) != 0 && player.CountryDataID > 0)
            {
                (player.CountryDataID == country ? templates : foreign).Add(player.PlayerDataID);
            }
        }
        if (templates.Count == 0)
        {
            templates = foreign;
        }
        if (templates.Count == 0)
        {
            return 0;
        }
        int playerID = Player.CreateRespawn(templates[game.Random.GetRand(templates.Count - 1)], Constants.CONST_TRANSFERS_INSTANT_RESPAWN_AGE, clubID);
        if (playerID != 0)
        {
            PlayerData player = game.g_PlayerData[playerID];
            player.Rating = Math.Max(Constants.CONST_PLAYER_MIN_RATING, Math.Min(Constants.CONST_PLAYER_MAX_RATING, rating));
            player.GeneratedPotential = Math.Max(player.Rating, player.GeneratedPotential);
        }
        return playerID;
    }
}
