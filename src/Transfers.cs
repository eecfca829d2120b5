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
    /// <summary>
    /// The open player bids (TransferBid.id the player, amount CONST_TRANSFER_LOAN_AMOUNT for a loan):
    /// the user's for other clubs' players and the other clubs' for the user's, by their
    /// CONST_TRANSFER_* state; turned-down bids for the user's players stay as rejected for
    /// CONST_TRANSFERS_MANAGED_CLUB_PLAYER_BID_BUFFER_DAYS_MAX days.
    /// </summary>
    public List<TransferBid> bids = new List<TransferBid>();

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
            transfers.bids.Clear();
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
    /// The day's transfer business: loans that have run their time end; the open bids are dealt
    /// with; in every chosen association whose window is open the clubs buy and borrow (from the
    /// managed club by a bid the user answers); and
    /// the managed club's association's window messages go out once a day. True when the user got
    /// a message.
    /// </summary>
    public static bool Process()
    {
        Transfers transfers = GetInstance();
        Game game = Game.instance;
        DateTime today = game.CurrentDate.Date;
        bool messageSent = ReturnLoans(today);
        messageSent |= ProcessBids(game.CurrentDate);
        int messages = game.ManagedClub[game.g_currUser].messages.Count;
        foreach (int associationID in game.ChosenCountries)
        {
            DateTime open, close;
            GetTransferWindow(associationID, today, out open, out close);
            if (open <= today && today <= close)
            {
                ProcessMarket(associationID, open, close);
            }
        }
        messageSent |= game.ManagedClub[game.g_currUser].messages.Count != messages;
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
    /// his value; the managed club's player (CanBidForManagedPlayer) draws a bid of his asking price
    /// instead, and its listed players draw bids (BidForListedPlayers). Now and then a lower-division club borrows a young
    /// player from a higher division who is not among his club's best sixteen, until the next
    /// window opens.
    /// </summary>
    private static void ProcessMarket(int associationID, DateTime open, DateTime close)
    {
        Game game = Game.instance;
        int managedClubID = Game.GetCurrentUserClubID();
        List<int> sellers = Association.GetClubList(associationID);
        List<int> clubs = sellers.FindAll(c => c != managedClubID);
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
            foreach (int seller in sellers)
            {
                if (seller == buyer || ClubPlayer.GetPlayers(seller).Count <= Constants.CONST_MIN_NUM_FIRST_TEAM_PLAYERS - 4 || CountInGroup(seller, group) <= POSITION_GROUP_MINIMUMS[group])
                {
                    continue;
                }
                foreach (int playerID in ClubPlayer.GetPlayers(seller))
                {
                    int playerRating = Player.GetRatingQuick(playerID, game.CurrentDate);
                    bool listed = IsPlayerOnTransferList(playerID, false);
                    if (PlayerData.GetOnLoan(playerID) || (Player.GetPosition(playerID) & POSITION_GROUP_MASKS[group]) == 0 || Math.Abs(playerRating - rating) > 3 || recentlyMoved.Contains(playerID)
                        || (seller == managedClubID && !CanBidForManagedPlayer(playerID)))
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
            if (best != 0 && Player.GetClubID(best) == managedClubID)
            {
                PlaceBid(buyer, best, GetAskingPrice(best));
                recentlyMoved.Add(best);
            }
            else if (best != 0)
            {
                windowBuys.Add(MovePlayer(best, Player.GetClubID(best), buyer, game.CurrentDate, Player.GetValue(best)));
                recentlyMoved.Add(best);
            }
        }

        BidForListedPlayers(associationID, clubs);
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
                LoanPlayer(playerID, Player.GetClubID(playerID), borrower, game.CurrentDate, GetLoanEndDate(associationID));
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
        // The user's signings join his first team, where the tactics screen lists them.
        Player.GetStatus(playerID).firstTeam = toClubID == Game.GetCurrentUserClubID();
        RemoveFromTransferList(playerID);
        LeaveManagedLineup(playerID, fromClubID);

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
        removePlayerFromLoanList(playerID);
        LeaveManagedLineup(playerID, fromClubID);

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

    /// <summary>
    /// Puts the player on his club's transfer list.
    /// </summary>
    public static void AddToTransferList(int playerID)
    {
        int clubID = Player.GetClubID(playerID);
        if (!Game.instance.g_clubdata_transferlist.ContainsKey(clubID))
        {
            Game.instance.g_clubdata_transferlist.Add(clubID, new ListInt());
        }
        Game.instance.g_clubdata_transferlist[clubID].Add(playerID);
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
        RemoveUnprocessedBids(b => b.id == playerID && (clubID == 0 || b.clubID == clubID));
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

    private static void RemoveUnprocessedBids(Predicate<TransferBid> match)
    {
        GetInstance().bids.RemoveAll(b => b.status == Constants.CONST_TRANSFER_UNPROCESSED && match(b));
    }

    /// <summary>
    /// Drops the club's open business: its interest in players, its player bids and its unprocessed staff bids;
    /// for the managed club also its shortlist.
    /// </summary>
    public static void RemovePendingTransfersForClub(int clubID, bool managedClub)
    {
        foreach (ListInt clubs in Game.instance.g_playerdata_clubsinterested.Values)
        {
            clubs.List.Remove(clubID);
        }
        Game.instance.g_stafftransferbids.RemoveAll(b => b.clubID == clubID && b.status == Constants.CONST_STAFFTRANSFER_UNPROCESSED);
        GetInstance().bids.RemoveAll(b => b.clubID == clubID);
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

    private static ManagedClub User { get { return Game.instance.ManagedClub[Game.instance.g_currUser]; } }

    public static bool IsTransferWindowOpen()
    {
        DateTime open, close;
        GetTransferWindow(User.AssociationID, Game.instance.CurrentDate, out open, out close);
        return open <= Game.instance.CurrentDate.Date;
    }

    /// <summary>
    /// A loan made today runs until the association's next window opens.
    /// </summary>
    private static DateTime GetLoanEndDate(int associationID)
    {
        DateTime open, close, nextOpen, nextClose;
        GetTransferWindow(associationID, Game.instance.CurrentDate, out open, out close);
        if (close == DateTime.MaxValue)
        {
            return Game.instance.CurrentDate.Date.AddMonths(6);
        }
        GetTransferWindow(associationID, close.AddDays(1), out nextOpen, out nextClose);
        return nextOpen == DateTime.MaxValue ? close.AddMonths(6) : nextOpen;
    }

    /// <summary>
    /// The user's bid for the player (or the other clubs' for the user's player from clubID), not
    /// rejected; null when there is none.
    /// </summary>
    public static TransferBid GetBid(int playerID, int clubID)
    {
        return GetInstance().bids.Find(b => b.id == playerID && b.clubID == clubID && b.status != Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_REASON_GIVEN);
    }

    /// <summary>
    /// The fee the player's club asks: his value, more for a young player
    /// (CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_AGE) and for great potential, less when he is listed.
    /// </summary>
    public static long GetAskingPrice(int playerID)
    {
        double price = Player.GetValue(playerID);
        if (Player.GetAge(playerID) < Constants.CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_AGE)
        {
            price *= Constants.CONST_TRANSFERS_YOUNG_PLAYER_MULTIPLIER;
        }
        if (PlayerData.GetPotential(playerID) - Game.instance.g_PlayerData[playerID].Rating >= Constants.CONST_TRANSFERS_GREAT_POTENTIAL_DIFFERENCE)
        {
            price *= Constants.CONST_TRANSFERS_GREAT_POTENTIAL_MULTIPLIER;
        }
        if (IsPlayerOnTransferList(playerID, false))
        {
            price *= Constants.CONST_TRANSFERS_REQUIRED_BID_TRANSFER_LISTED_ADJUSTMENT;
        }
        return (long)price;
    }

    /// <summary>
    /// The user's bid (a fee, or CONST_TRANSFER_LOAN_AMOUNT for a loan) for another club's player
    /// while the window is open: sent (204, 205 for a shortlisted player, 240), answered on the
    /// next transfer run. False when it cannot be made.
    /// </summary>
    public static bool MakeBid(int playerID, long amount)
    {
        int clubID = Game.GetCurrentUserClubID();
        int sellerID = Player.GetClubID(playerID);
        if (!IsTransferWindowOpen() || sellerID == 0 || sellerID == clubID || GetBid(playerID, clubID) != null || (amount <= 0 && amount != Constants.CONST_TRANSFER_LOAN_AMOUNT))
        {
            return false;
        }
        PlaceBid(clubID, playerID, amount);
        if (amount == Constants.CONST_TRANSFER_LOAN_AMOUNT)
        {
            Messages.Add(Constants.CONST_MESSAGE_TYPE_LOAN_BID_SENT, sellerID, playerID);
        }
        else if (User.PlayerShortlist.Contains(playerID))
        {
            Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_SHORTLIST_BID_RECEIVED, sellerID, playerID, amount);
        }
        else
        {
            Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_SENT, sellerID, playerID, amount, false);
        }
        return true;
    }

    /// <summary>
    /// A bid by clubID; one by another club for the user's player arrives in the inbox (203, 233
    /// for a loan) with the answers accept and reject.
    /// </summary>
    private static void PlaceBid(int clubID, int playerID, long amount)
    {
        TransferBid bid = new TransferBid { id = playerID, clubID = clubID, amount = amount, date = Game.instance.CurrentDate, status = Constants.CONST_TRANSFER_UNPROCESSED };
        GetInstance().bids.Add(bid);
        if (clubID == Game.GetCurrentUserClubID())
        {
            return;
        }
        bool loan = amount == Constants.CONST_TRANSFER_LOAN_AMOUNT;
        Message message = loan ? Messages.Add(Constants.CONST_MESSAGE_TYPE_LOAN_BID_RECEIVED, clubID, playerID)
            : Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED, clubID, playerID, amount, false);
        if (message != null)
        {
            string type = message.Type.ToString();
            message.questions = new List<QuestionDetails>
            {
                new QuestionDetails { text = Translation.GetText(Constants.CONST_STRING_ACCEPT_OFFER), i = 0, msgType = type },
                new QuestionDetails { text = Translation.GetText("reject-offer"), i = 1, msgType = type }
            };
            message.ResponseRequired = true;
        }
    }

    /// <summary>
    /// Whether another club may bid for the user's player now: the user has had fewer than
    /// CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_RECEIEVED bids in CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_RECEIVED_WEEKS
    /// (CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_PER_RUN today), and the player has had none in
    /// CONST_TRANSFERS_MANAGED_CLUB_PLAYER_BID_BUFFER_DAYS_MIN days.
    /// </summary>
    private static bool CanBidForManagedPlayer(int playerID)
    {
        DateTime now = Game.instance.CurrentDate;
        int managedClubID = Game.GetCurrentUserClubID();
        List<TransferBid> received = GetInstance().bids.FindAll(b => b.clubID != managedClubID);
        return !PlayerData.GetOnLoan(playerID)
            && received.FindAll(b => b.date > now.AddDays(-7 * Constants.CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_RECEIVED_WEEKS)).Count < Constants.CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_RECEIEVED
            && received.FindAll(b => b.date.Date == now.Date).Count < Constants.CONST_TRANSFERS_MANAGED_CLUB_MAX_BIDS_PER_RUN
            && !received.Exists(b => b.id == playerID && b.date > now.AddDays(-Constants.CONST_TRANSFERS_MANAGED_CLUB_PLAYER_BID_BUFFER_DAYS_MIN));
    }

    /// <summary>
    /// The user's transfer- and loan-listed players of the association draw a bid from the club
    /// whose top fifteen are nearest their rating: a transfer bid of the asking price, or a loan bid.
    /// </summary>
    private static void BidForListedPlayers(int associationID, List<int> clubs)
    {
        int managedClubID = Game.GetCurrentUserClubID();
        if (Club.GetAssociationID(managedClubID) != associationID)
        {
            return;
        }
        foreach (int playerID in ClubPlayer.GetPlayers(managedClubID))
        {
            bool loan = isPlayerOnLoanList(playerID);
            if ((!loan && !IsPlayerOnTransferList(playerID, false)) || !CanBidForManagedPlayer(playerID))
            {
                continue;
            }
            int rating = Game.instance.g_PlayerData[playerID].Rating;
            int buyer = clubs.OrderBy(c => Math.Abs(Club.GetTopFifteenTeamRating(c) - rating)).First();
            PlaceBid(buyer, playerID, loan ? Constants.CONST_TRANSFER_LOAN_AMOUNT : GetAskingPrice(playerID));
        }
    }

    /// <summary>
    /// The user's answer to another club's bid for his player (from the bid's inbox message):
    /// accepted (201; the move is made on the next transfer run) or rejected (202). While the
    /// balance is below zero the chairman accepts the bid whatever the answer (222).
    /// </summary>
    public static void AnswerBid(int playerID, int clubID, bool accept)
    {
        TransferBid bid = GetBid(playerID, clubID);
        int managedClubID = Game.GetCurrentUserClubID();
        if (bid == null || bid.status != Constants.CONST_TRANSFER_UNPROCESSED || Player.GetClubID(playerID) != managedClubID)
        {
            return;
        }
        if (!accept && User.Balance < 0)
        {
            accept = true;
            Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFERS_CHAIRMAN_ACCEPTS_BID, managedClubID, clubID, bid.amount, playerID);
        }
        else if (accept)
        {
            Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_ACCEPTED, managedClubID, playerID, bid.amount, clubID);
        }
        if (accept)
        {
            bid.status = Constants.CONST_TRANSFER_PROCESSED_ACCEPTED;
            RemoveUnprocessedBids(b => b.id == playerID && b != bid);
        }
        else
        {
            bid.status = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_REASON_GIVEN;
            Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_REJECTED, managedClubID, playerID, bid.amount, bid.status, clubID);
        }
    }

    /// <summary>
    /// The user withdraws his bid for the player: the bid (234) or, once the club has accepted it,
    /// his contract offer (213).
    /// </summary>
    public static void WithdrawBid(int playerID)
    {
        int managedClubID = Game.GetCurrentUserClubID();
        TransferBid bid = GetBid(playerID, managedClubID);
        if (bid == null || bid.status == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON)
        {
            return;
        }
        GetInstance().bids.Remove(bid);
        if (bid.status == Constants.CONST_TRANSFER_UNPROCESSED)
        {
            Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_CANCELLED, playerID, managedClubID, managedClubID);
        }
        else
        {
            Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_WITHDRAWN, playerID, Player.GetClubID(playerID), managedClubID);
        }
    }

    /// <summary>
    /// The user offers the player whose club accepted his bid a contract (212); the player answers
    /// on the next transfer run. A free agent is first offered personal terms, in or out of the
    /// window, for a signing fee of CONST_TRANSFERS_FREE_AGENT_SIGNING_FEE_PERCENTAGE of his value.
    /// </summary>
    public static void OfferContract(int playerID)
    {
        TransferBid bid = GetBid(playerID, Game.GetCurrentUserClubID());
        if (bid == null && Player.GetClubID(playerID) == 0)
        {
            PlaceBid(Game.GetCurrentUserClubID(), playerID, Player.GetValue(playerID) * Constants.CONST_TRANSFERS_FREE_AGENT_SIGNING_FEE_PERCENTAGE / 100);
        }
        else if (bid != null && bid.status == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED)
        {
            bid.status = Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_NOW;
            bid.date = Game.instance.CurrentDate;
            Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_RECEIVED, playerID);
        }
    }

    /// <summary>
    /// The user releases his player, who becomes a free agent (239): only one rated up to
    /// CONST_TRANSFERS_RELEASE_FREE_MAX_RATING, while the squad keeps more than
    /// CONST_MINIMUM_NUMBER_OF_AVAILABLE_PLAYERS_POST_MATCH players (and goalkeepers).
    /// </summary>
    public static string ReleasePlayer(int playerID)
    {
        int clubID = Game.GetCurrentUserClubID();
        if (ClubPlayer.GetPlayers(clubID).Count <= Constants.CONST_MINIMUM_NUMBER_OF_AVAILABLE_PLAYERS_POST_MATCH
            || ((Player.GetPosition(playerID) & 1) != 0 && CountInGroup(clubID, 0) <= Constants.CONST_MINIMUM_NUMBER_OF_AVAILABLE_GOALKEEPERS_POST_MATCH))
        {
            return Constants.CONST_STRING_DIALOG_TOO_FEW_PLAYERS_TO_RELEASE;
        }
        if (Game.instance.g_PlayerData[playerID].Rating > Constants.CONST_TRANSFERS_RELEASE_FREE_MAX_RATING || PlayerData.GetOnLoan(playerID))
        {
            return "release-not-allowed";
        }
        RemoveFromTransferList(playerID);
        removePlayerFromLoanList(playerID);
        removeUnprocessedTransferBids(playerID, 0);
        GetInstance().bids.RemoveAll(b => b.id == playerID);
        ClubPlayer.RemovePlayer(clubID, playerID);
        Game.instance.g_playerclub.Remove(playerID);
        Player.GetStatus(playerID).firstTeam = false;
        LeaveManagedLineup(playerID, clubID);
        Transfer transfer = new Transfer { ClubIDOld = clubID, Date = Game.instance.CurrentDate };
        transfer.PlayersIn.Add(playerID);
        Game.instance.g_transferhistory.Add(transfer);
        Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFERS_PLAYER_RELEASED, playerID, clubID);
        return Constants.CONST_STRING_DIALOG_PLAYER_RELEASED;
    }

    /// <summary>
    /// A player who leaves the user's club leaves his line-up too (236).
    /// </summary>
    private static void LeaveManagedLineup(int playerID, int fromClubID)
    {
        if (fromClubID != Game.GetCurrentUserClubID())
        {
            return;
        }
        int slot = Array.IndexOf(User.Lineup, playerID);
        if (slot >= 0)
        {
            User.Lineup[slot] = 0;
            Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_CAUSED_LINEUP_CHANGE, playerID);
        }
        User.PlayerShortlist.Remove(playerID);
    }

    /// <summary>
    /// The bids of a transfer run made before now, in turn. True when the user got a message.
    /// </summary>
    private static bool ProcessBids(DateTime now)
    {
        Transfers transfers = GetInstance();
        int managedClubID = Game.GetCurrentUserClubID();
        transfers.bids.RemoveAll(b => b.status == Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_REASON_GIVEN && b.date < now.AddDays(-Constants.CONST_TRANSFERS_MANAGED_CLUB_PLAYER_BID_BUFFER_DAYS_MAX));
        bool messageSent = false;
        foreach (TransferBid bid in new List<TransferBid>(transfers.bids))
        {
            if (bid.status == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON && bid.clubID == managedClubID && bid.date.AddDays(-7).Date == now.Date)
            {
                messageSent |= Messages.Add(Constants.CONST_MESSAGE_TYPE_INCOMING_PENDING_TRANSFER_REMINDER, bid.id, bid.date) != null;
            }
            if (bid.date >= now || !transfers.bids.Contains(bid) || bid.status == Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_REASON_GIVEN)
            {
                continue;
            }
            if (!PlayerData.PlayerExists(bid.id) || Player.GetClubID(bid.id) == bid.clubID || PlayerData.GetRetired(bid.id)
                || (bid.clubID != managedClubID && Player.GetClubID(bid.id) != managedClubID))
            {
                transfers.bids.Remove(bid);
                continue;
            }
            messageSent |= bid.clubID == managedClubID ? ProcessUserBid(bid) : ProcessBidForUserPlayer(bid);
        }
        return messageSent;
    }

    /// <summary>
    /// The user's bid, by its state: the selling club answers (GetClubRefusal; a fee the user
    /// cannot pay fails, 230; a free agent's signing fee goes straight to personal terms); an
    /// accepted loan is made at once (231) if the player agrees (232),
    /// an accepted transfer (201) goes to personal terms (208) if the player will talk (214); the
    /// player answers the contract (209, or 211 when he would not be among the user's
    /// CONST_TRANSFERS_NUMBER_OF_TOP_PLAYERS best); the move is made, or waits for the next window
    /// (226) and is made then (228).
    /// </summary>
    private static bool ProcessUserBid(TransferBid bid)
    {
        Game game = Game.instance;
        int clubID = Game.GetCurrentUserClubID();
        int playerID = bid.id;
        int sellerID = Player.GetClubID(playerID);
        bool loan = bid.amount == Constants.CONST_TRANSFER_LOAN_AMOUNT;
        List<TransferBid> bids = GetInstance().bids;
        switch (bid.status)
        {
            case Constants.CONST_TRANSFER_UNPROCESSED:
                bids.Remove(bid);
                int reason = sellerID == 0 ? 0 : GetClubRefusal(playerID, sellerID, bid.amount);
                if (loan && reason == 0 && GetPlayerScore(playerID, sellerID, clubID) <= Constants.CONST_TRANSFERS_PLAYER_ACCEPT_LOAN_BID_SCORE)
                {
                    reason = Constants.CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_CLUB_RATING;
                }
                if (loan && reason != 0)
                {
                    Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFERS_LOAN_BID_REJECTED, playerID, sellerID, reason);
                }
                else if (reason == Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_BID_TOO_LOW)
                {
                    Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_REJECTED, sellerID, playerID, bid.amount, reason, clubID, GetAskingPrice(playerID));
                }
                else if (reason != 0)
                {
                    Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_REJECTED, sellerID, playerID, bid.amount, reason, clubID);
                }
                else if (loan)
                {
                    DateTime endDate = GetLoanEndDate(User.AssociationID);
                    LoanPlayer(playerID, sellerID, clubID, game.CurrentDate, endDate);
                    Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFERS_LOAN_BID_ACCEPTED, playerID, sellerID, endDate);
                }
                else if (bid.amount > User.Balance)
                {
                    Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_FAILED_LACK_OF_FUNDS, clubID, playerID, sellerID);
                }
                else
                {
                    if (sellerID != 0)
                    {
                        Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_ACCEPTED, sellerID, playerID, bid.amount, clubID);
                    }
                    int score = GetPlayerScore(playerID, sellerID, clubID);
                    if (score <= Constants.CONST_TRANSFERS_PLAYER_TALK_TO_CLUB_REQUIRED_SCORE)
                    {
                        Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_ACCEPTED_PLAYER_REJECT, playerID, sellerID, clubID,
                            sellerID == 0 || Club.GetAverageRating(clubID) < Club.GetAverageRating(sellerID) ? Constants.CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_CLUB_RATING : Constants.CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_HAPPY_AT_CLUB);
                    }
                    else
                    {
                        bid.status = Constants.CONST_TRANSFER_PROCESSED_ACCEPTED;
                        bids.Add(bid);
                        Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_NEGOTIATIONS, playerID);
                    }
                }
                return true;
            case Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_NOW:
                List<int> squad = ClubPlayer.GetPlayers(clubID);
                squad.Sort(CustomSort.SortByRatingDesc);
                if (!IsPlayerOnTransferList(playerID, false) && squad.Count >= Constants.CONST_TRANSFERS_NUMBER_OF_TOP_PLAYERS
                    && game.g_PlayerData[playerID].Rating < game.g_PlayerData[squad[Constants.CONST_TRANSFERS_NUMBER_OF_TOP_PLAYERS - 1]].Rating)
                {
                    bids.Remove(bid);
                    Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_REJECTED, playerID, clubID, Constants.CONST_TRANSFER_CONTRACT_REJECT_REASON_SQUAD_STATUS);
                    return true;
                }
                Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_ACCEPTED, playerID, clubID, clubID);
                if (!IsTransferWindowOpen())
                {
                    bid.status = Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON;
                    bid.date = GetNextWindowOpening();
                    Messages.Add(Constants.CONST_MESSAGE_TYPE_INCOMING_PENDING_TRANSFER_CREATED, clubID, playerID, sellerID, bid.date);
                    return true;
                }
                CompleteTransfer(bid, sellerID, clubID);
                return true;
            case Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON:
                CompleteTransfer(bid, sellerID, clubID);
                return true;
        }
        return false;
    }

    /// <summary>
    /// Another club's bid for the user's player: unanswered after CONST_TRANSFERS_BID_RESPONSE_DEADLINE_SECS
    /// it is withdrawn (223); accepted, the move is made (or waits for the next window, 227).
    /// </summary>
    private static bool ProcessBidForUserPlayer(TransferBid bid)
    {
        int clubID = Game.GetCurrentUserClubID();
        if (bid.status == Constants.CONST_TRANSFER_UNPROCESSED)
        {
            if (bid.date.AddSeconds(Constants.CONST_TRANSFERS_BID_RESPONSE_DEADLINE_SECS) > Game.instance.CurrentDate)
            {
                return false;
            }
            bid.status = Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_REASON_GIVEN;
            return Messages.Add(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_WITHDRAWN, bid.clubID, bid.id, Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_DEADLINE_PASSED) != null;
        }
        if (bid.status == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED && !IsTransferWindowOpen())
        {
            bid.status = Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON;
            bid.date = GetNextWindowOpening();
            return Messages.Add(Constants.CONST_MESSAGE_TYPE_OUTGOING_PENDING_TRANSFER_CREATED, clubID, bid.id, bid.clubID, bid.date) != null;
        }
        CompleteTransfer(bid, clubID, bid.clubID);
        return true;
    }

    private static DateTime GetNextWindowOpening()
    {
        DateTime open, close;
        GetTransferWindow(User.AssociationID, Game.instance.CurrentDate, out open, out close);
        return open;
    }

    /// <summary>
    /// The agreed move (228): the fee goes from the buyer's balance to the seller's when either is
    /// the user's club (on the balance sheet); a user who cannot pay loses the deal (230, 229 for a
    /// deal that waited for the window). A loan runs until the next window opens.
    /// </summary>
    private static void CompleteTransfer(TransferBid bid, int sellerID, int buyerID)
    {
        Game game = Game.instance;
        int clubID = Game.GetCurrentUserClubID();
        ManagedClub user = User;
        BalanceSheet sheet = user.BalanceSheet[user.CurrentBalanceSheet];
        GetInstance().bids.Remove(bid);
        if (buyerID == clubID && bid.amount > user.Balance)
        {
            Messages.Add(bid.status == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON ? Constants.CONST_MESSAGE_TYPE_PENDING_TRANSFER_FALLEN_THROUGH : Constants.CONST_MESSAGE_TYPE_TRANSFER_FAILED_LACK_OF_FUNDS, clubID, bid.id, sellerID);
            return;
        }
        if (bid.amount == Constants.CONST_TRANSFER_LOAN_AMOUNT)
        {
            LoanPlayer(bid.id, sellerID, buyerID, game.CurrentDate, GetLoanEndDate(user.AssociationID));
        }
        else
        {
            MovePlayer(bid.id, sellerID, buyerID, game.CurrentDate, bid.amount);
            if (buyerID == clubID)
            {
                user.Balance -= bid.amount;
                sheet.TransferFees += bid.amount;
            }
            else
            {
                user.Balance += bid.amount;
                sheet.TransferIncome += bid.amount;
            }
        }
        GetInstance().bids.RemoveAll(b => b.id == bid.id && b.status != Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_NO_REASON_GIVEN);
        Messages.Add(Constants.CONST_MESSAGE_TYPE_PENDING_TRANSFER_COMPLETED, buyerID, bid.id);
    }

    /// <summary>
    /// Why the selling club turns the user's bid down, 0 when it does not: a player on loan there
    /// or one of CONST_TRANSFERS_TRANSFER_LIST_MAX_RATING (_FOR_YOUNG_PLAYERS) or more who is not
    /// listed is not for sale (not loaned: 23); a club at its squad (CONST_MINIMUM_NUMBER_OF_AVAILABLE_PLAYERS_POST_MATCH)
    /// or position-group minimum keeps
    /// an unlisted player (no loan: 23); a fee below the asking price is too low.
    /// </summary>
    private static int GetClubRefusal(int playerID, int sellerID, long amount)
    {
        bool loan = amount == Constants.CONST_TRANSFER_LOAN_AMOUNT;
        bool listed = loan ? isPlayerOnLoanList(playerID) : IsPlayerOnTransferList(playerID, false);
        int maxRating = Player.GetAge(playerID) < Constants.CONST_TRANSFERS_BANDINGS_PLAYER_YOUNG_AGE ? Constants.CONST_TRANSFERS_TRANSFER_LIST_MAX_RATING_FOR_YOUNG_PLAYERS : Constants.CONST_TRANSFERS_TRANSFER_LIST_MAX_RATING;
        if (PlayerData.GetOnLoan(playerID) || (!listed && Game.instance.g_PlayerData[playerID].Rating >= maxRating))
        {
            return loan ? Constants.CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_UPSET : Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_IMPORTANT_PLAYER;
        }
        int group = Array.FindIndex(POSITION_GROUP_MASKS, m => (Player.GetPosition(playerID) & m) != 0);
        if (!listed && (ClubPlayer.GetPlayers(sellerID).Count <= Constants.CONST_MINIMUM_NUMBER_OF_AVAILABLE_PLAYERS_POST_MATCH || (group >= 0 && CountInGroup(sellerID, group) <= POSITION_GROUP_MINIMUMS[group])))
        {
            return loan ? Constants.CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_UPSET : Constants.CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_NO_REPLACEMENT;
        }
        if (!loan && amount < GetAskingPrice(playerID))
        {
            return Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_BID_TOO_LOW;
        }
        return 0;
    }

    /// <summary>
    /// How keen the player is to join the club: CONST_TRANSFERS_PLAYER_TALK_TO_CLUB_INITIAL_SCORE,
    /// adjusted by the new club's average rating against his club's (a free agent by
    /// CONST_TRANSFERS_FREE_AGENT_SCORE_ADJUSTMENT instead), his being listed and his
    /// nearness to retirement. He talks above CONST_TRANSFERS_PLAYER_TALK_TO_CLUB_REQUIRED_SCORE, and
    /// takes a loan above CONST_TRANSFERS_PLAYER_ACCEPT_LOAN_BID_SCORE.
    /// </summary>
    private static int GetPlayerScore(int playerID, int sellerID, int buyerID)
    {
        int score = Constants.CONST_TRANSFERS_PLAYER_TALK_TO_CLUB_INITIAL_SCORE;
        int newAverage = Club.GetAverageRating(buyerID);
        int oldAverage = Club.GetAverageRating(sellerID);
        score += sellerID == 0 ? Constants.CONST_TRANSFERS_FREE_AGENT_SCORE_ADJUSTMENT : newAverage < oldAverage ? -Constants.CONST_TRANSFERS_NEW_CLUB_AVERAGE_LOWER_SCORE_ADJUSTMENT
            : newAverage == oldAverage ? Constants.CONST_TRANSFERS_NEW_CLUB_AVERAGE_EQUAL_SCORE_ADJUSTMENT : Constants.CONST_TRANSFERS_NEW_CLUB_AVERAGE_HIGHER_SCORE_ADJUSTMENT;
        if (IsPlayerOnTransferList(playerID, false) || isPlayerOnLoanList(playerID))
        {
            score += Constants.CONST_TRANSFERS_PLAYER_LISTED_SCORE_ADJUSTMENT;
        }
        if (Player.GetAge(playerID) >= Constants.CONST_TRANSFER_RETIRE_AGE - Constants.CONST_TRANSFERS_PLAYER_CLOSE_TO_RETIREMENT_YEARS)
        {
            score -= Constants.CONST_TRANSFERS_PLAYER_CLOSE_TO_RETIREMENT_SCORE_ADJUSTMENT;
        }
        return score;
    }
}
