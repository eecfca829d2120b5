/*
 * Plays transfer and loan deals through a new career's UI and checks the inbox messages, club
 * membership and balance sheet that follow. Helpers open another club's squad, pick players by
 * rating and position mask, send bids and list own players through the profile modal. Next
 * advances the calendar, and replies, moves and fees appear only after that step, so each test
 * makes its moves first and then calls Next. Messages are found by type in the user club's list,
 * and OpenMessage turns a type into the inbox row to click.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Tests
{
    public class TransferTests
    {
        const string Profile = "OverlayCanvas/ModalController/PlayerProfileModal(Clone)/";
        const string BidModal = "OverlayCanvas/ModalController/TransferBidModal(Clone)/";
        const string MessageModal = "OverlayCanvas/ModalController/InboxMessageModal(Clone)/";

        /// <summary>
        /// The user's club is taken as the first managed club.
        /// </summary>
        static ManagedClub User => Game.instance.ManagedClub[0];
        static int UserClub => User.ClubID;
        static string Run(params string[] commands) => GameBoot.Run(commands);
        static int Rating(int player) => Game.instance.g_PlayerData[player].Rating;
        /// <summary>
        /// All of the user club's messages of one type; tests use Single or Empty on the result to
        /// count replies.
        /// </summary>
        static List<Message> Messages(int type) => User.messages.FindAll(m => m.Type == type);

        // A new career with the squad of the fifth club of the league table shown; its id.
        static int NewCareerAtOtherSquad()
        {
            GameBoot.Start();
            Run(NewCareerTests.NewCareer);
            Run("click OverlayCanvas/SideBar/Menu/Panel/Competitions", "click GameCanvas/LeagueTablesScreen/Table/Row4", "wait",
                "click OverlayCanvas/SideBar/OppClubTabs/SquadTab", "wait");
            // The squad screen shows a name, not an id: the first quoted value of the dump, e.g.
            // ClubName "X" split on quotes gives X at index 1.
            string name = Run("show GameCanvas/OppSquadScreen/ClubName").Split('"')[1];
            // Matches that name against every club except the user's; First throws if none
            // matches.
            return Game.instance.g_ClubData.Keys.First(c => c != UserClub && Club.GetName(c) == name);
        }

        /// <summary>
        /// The highest-rated player whose position shares at least one bit with the mask; First
        /// throws if the club has none.
        /// </summary>
        static int Best(int club, int positionMask) =>
            ClubPlayer.GetPlayers(club).Where(p => (Player.GetPosition(p) & positionMask) != 0).OrderByDescending(Rating).First();

        // The next stop of the calendar, past the cup draw screen that the first Continue shows.
        static void Next()
        {
            GameBoot.Continue();
            // Only the cup draw screen needs a second Continue; other stops are reached by one.
            if (UI.GetInstance().g_currentscreen == Constants.SCREEN_ID_CUP_DRAW)
            {
                GameBoot.Continue();
            }
        }

        static void Bid(int player, long fee)
        {
            // Opens the profile from the other club's squad, types the fee, confirms and closes
            // the profile, so the next command starts from the squad screen again.
            Run("click GameCanvas/OppSquadScreen/Players/Player" + player, "click " + Profile + "Details/BidBtn",
                "type " + BidModal + "InputField " + fee, "click " + BidModal + "OkBtn", "click " + Profile + "CloseBtn");
        }

        // The inbox's row of the latest message of the type opened.
        static string OpenMessage(int type)
        {
            List<Message> messages = User.messages;
            // Rows count from the end of the list: with 5 messages and the latest match at index
            // 3, the row is 5 − 1 − 3 = 1.
            int index = messages.Count - 1 - messages.FindLastIndex(m => m.Type == type);
            return Run("call UI UI ChangeScreen 3", "wait", "click GameCanvas/ClubInboxScreen/Messages/Message" + index, "show " + MessageModal);
        }

        static void ListOwnPlayer(int player, string button)
        {
            // button names the profile action, TransferListBtn or LoanListBtn here; closing the
            // profile leaves the squad screen as it was.
            Run("click OverlayCanvas/SideBar/Menu/Panel/Club", "click GameCanvas/SquadScreen/Players/Player" + player,
                "click " + Profile + "Details/" + button, "click " + Profile + "CloseBtn");
        }

        [Fact]
        public void AcceptedBidAndAgreedTermsBringThePlayerIntoTheSquad()
        {
            int club = NewCareerAtOtherSquad();
            int player = Best(club, 14);
            // A 2M bid; the other club answers only after Next.
            Bid(player, 2000000);
            Assert.Single(Messages(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_SENT));

            Next();
            Assert.Contains("have accepted your bid of £2M", Messages(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_ACCEPTED).Single().FullText);
            OpenMessage(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_NEGOTIATIONS);
            // Agreeing terms: open the player from the negotiation message, offer the contract and
            // close both modals, which files a contract-received message.
            Run("click " + MessageModal + "InfoBox/Player" + player, "click " + Profile + "Details/ContractBtn",
                "click " + Profile + "CloseBtn", "click " + MessageModal + "CloseBtn");
            Assert.Single(Messages(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_RECEIVED));
            // Balance just before completion, to measure the fee paid on the next step.
            double balance = User.Balance;

            Next();
            Assert.Single(Messages(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_ACCEPTED));
            Assert.Single(Messages(Constants.CONST_MESSAGE_TYPE_PENDING_TRANSFER_COMPLETED));
            Assert.Contains(player, ClubPlayer.GetPlayers(UserClub));
            Assert.DoesNotContain(player, ClubPlayer.GetPlayers(club));
            Assert.Contains("Player" + player, Run("click OverlayCanvas/SideBar/Menu/Panel/Club", "click OverlayCanvas/SideBar/ClubTabs/TacticsTab", "wait",
                "show GameCanvas/TacticsScreen/SquadContainer"));
            Assert.Equal(2000000, User.BalanceSheet.Sum(s => s.TransferFees));
            // The fee is 2M, and the balance must fall by more than 1.9M, allowing 0.1M of other
            // movement on that step.
            Assert.True(User.Balance < balance - 1900000);
            Assert.Contains("Transfer fees", Run("click OverlayCanvas/SideBar/Menu/Panel/Club", "click OverlayCanvas/SideBar/ClubTabs/FinanceTab",
                "show GameCanvas/ClubFinancesScreen/Expenditure/TransferFees"));
        }

        // A released player signed back from the Free agents tab: personal terms, then the
        // contract, for a signing fee of half his value and no fee to a club.
        [Fact]
        public void FreeAgentSignsForASigningFee()
        {
            GameBoot.Start();
            Run(NewCareerTests.NewCareer);
            // An own player under 30 is released and signed back, so he is known to be a free
            // agent.
            int player = ClubPlayer.GetPlayers(UserClub).Where(p => Player.GetAge(p) < 30).OrderByDescending(Rating).First();
            // Multiplying before dividing by 100 keeps the long result exact up to the final
            // truncation.
            long fee = Player.GetValue(player) * Constants.CONST_TRANSFERS_FREE_AGENT_SIGNING_FEE_PERCENTAGE / 100;
            Run("click OverlayCanvas/SideBar/Menu/Panel/Club", "click GameCanvas/SquadScreen/Players/Player" + player,
                "click " + Profile + "Details/ReleaseBtn", "click OverlayCanvas/ModalController/ConfirmModal(Clone)/ConfirmBtn");
            Run("click OverlayCanvas/SideBar/Menu/Panel/Transfers", "click OverlayCanvas/SideBar/TransfersTabs/FreeTransfer", "wait",
                "click GameCanvas/TransferScreen/Players/Player" + player, "click " + Profile + "Details/ContractBtn", "click " + Profile + "CloseBtn");

            Next();
            // A free agent has no club to accept a bid, so the deal goes straight to negotiations.
            Assert.Empty(Messages(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_ACCEPTED));
            OpenMessage(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_NEGOTIATIONS);
            Run("click " + MessageModal + "InfoBox/Player" + player, "click " + Profile + "Details/ContractBtn",
                "click " + Profile + "CloseBtn", "click " + MessageModal + "CloseBtn");
            double balance = User.Balance;

            Next();
            Assert.Single(Messages(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_ACCEPTED));
            Assert.Equal(UserClub, Player.GetClubID(player));
            // The "\n" after the id keeps one player's id from matching a longer id that starts
            // with it.
            Assert.Contains("Player" + player + "\n", Run("click OverlayCanvas/SideBar/Menu/Panel/Club", "click OverlayCanvas/SideBar/ClubTabs/TacticsTab", "wait",
                "show GameCanvas/TacticsScreen"));
            Assert.Equal(fee, User.BalanceSheet.Sum(s => s.TransferFees));
            // The signing fee is booked as transfer fees, and the balance must drop by at least
            // 90% of it.
            Assert.True(User.Balance < balance - fee * 0.9);
        }

        // Too low (with the asking price), the club's last goalkeeper kept, a fee above the balance.
        [Fact]
        public void RefusedBidsGiveTheirReasonAndABidAboveTheBalanceFails()
        {
            int club = NewCareerAtOtherSquad();
            int defender = Best(club, 14);
            int keeper = Best(club, 1);
            int forward = Best(club, 57344);
            Bid(defender, 500000);
            Bid(keeper, 900000);
            // A fee 1M above the current balance, for the lack-of-funds path.
            Bid(forward, (long)User.Balance + 1000000);

            Next();
            List<Message> rejected = Messages(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_REJECTED);
            // In rejection messages Params[1] holds the player id and Params[3] the reason code.
            Message low = rejected.Single(m => (int)m.Params[1] == defender);
            Assert.Equal(Constants.CONST_TRANSFER_PROCESSED_CLUB_REJECTED_BID_TOO_LOW, low.Params[3]);
            Assert.Contains("feel the bid for", low.FullText);
            // The reply quotes the asking price as Helpers.GetValueText formats it.
            Assert.Contains("would consider " + Helpers.GetValueText(Transfers.GetAskingPrice(defender), true), low.FullText);
            Assert.Equal(Constants.CONST_TRANSFER_PROCESSED_PLAYER_REJECTED_NO_REPLACEMENT, rejected.Single(m => (int)m.Params[1] == keeper).Params[3]);
            // The over-balance bid fails with its own message type: the player stays and no bid is
            // left open.
            Assert.Contains("could not pay", OpenMessage(Constants.CONST_MESSAGE_TYPE_TRANSFER_FAILED_LACK_OF_FUNDS));
            Assert.Equal(club, Player.GetClubID(forward));
            Assert.Empty(Transfers.GetInstance().bids);
        }

        [Fact]
        public void AcceptedBidForAListedPlayerMovesHimAndBringsTheFee()
        {
            GameBoot.Start();
            Run(NewCareerTests.NewCareer);
            int player = Best(UserClub, 8176);
            ListOwnPlayer(player, "TransferListBtn");
            Assert.True(Transfers.IsPlayerOnTransferList(player, false));

            Next();
            // In a received bid Params[0] is the buying club and Params[2] the offered fee.
            Message bid = Messages(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED).Single();
            int buyer = (int)bid.Params[0];
            long fee = (long)bid.Params[2];
            Assert.Contains("Accept offer", OpenMessage(bid.Type));
            // Answer0 accepts the offer, matching the "Accept offer" text of the opened message.
            Run("click " + MessageModal + "Answers/Answer0");
            Assert.Single(Messages(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_ACCEPTED));
            double balance = User.Balance;

            Next();
            Assert.Equal(buyer, Player.GetClubID(player));
            Assert.Equal(fee, User.BalanceSheet.Sum(s => s.TransferIncome));
            // The fee arrives as transfer income; the balance must grow by more than 90% of it.
            Assert.True(User.Balance > balance + fee * 0.9);
            Assert.Single(Messages(Constants.CONST_MESSAGE_TYPE_PENDING_TRANSFER_COMPLETED));
        }

        // A loan bid for another club's young player, and an own loan-listed player lent; both go
        // back when the loan ends.
        [Fact]
        public void LoansInAndOutRunUntilTheirEnd()
        {
            int club = NewCareerAtOtherSquad();
            // The youngest player of the other club whose position shares no bit with 1 is
            // borrowed, and the lowest-rated own player matching 57344 is lent.
            int borrowed = ClubPlayer.GetPlayers(club).Where(p => (Player.GetPosition(p) & 1) == 0).OrderBy(p => Player.GetAge(p)).First();
            Run("click GameCanvas/OppSquadScreen/Players/Player" + borrowed, "click " + Profile + "Details/LoanBidBtn", "click " + Profile + "CloseBtn");
            int lent = ClubPlayer.GetPlayers(UserClub).Where(p => (Player.GetPosition(p) & 57344) != 0).OrderBy(Rating).First();
            ListOwnPlayer(lent, "LoanListBtn");
            Assert.Single(Messages(Constants.CONST_MESSAGE_TYPE_LOAN_BID_SENT));

            Next();
            Assert.Single(Messages(Constants.CONST_MESSAGE_TYPE_TRANSFERS_LOAN_BID_ACCEPTED));
            Assert.Equal(UserClub, Player.GetClubID(borrowed));
            // The club id moves to the borrower while GetOnLoan marks the stay as temporary.
            Assert.True(PlayerData.GetOnLoan(borrowed));
            Message bid = Messages(Constants.CONST_MESSAGE_TYPE_LOAN_BID_RECEIVED).Single();
            OpenMessage(bid.Type);
            // Answer0 accepts the loan bid; the lent player moves on the next step.
            Run("click " + MessageModal + "Answers/Answer0");
            Next();
            Assert.Equal((int)bid.Params[0], Player.GetClubID(lent));
            Assert.True(PlayerData.GetOnLoan(lent));

            // Moves the date 9 hours past the end of the latest loan bringing the lent player in,
            // then runs transfer processing directly; both loans end in that one pass.
            Game.instance.CurrentDate = Game.instance.g_transferhistory.Last(t => t.PlayersIn.Contains(lent)).LoanEndDate.AddHours(9);
            Assert.True(Transfers.Process());
            Assert.Equal(club, Player.GetClubID(borrowed));
            Assert.Equal(UserClub, Player.GetClubID(lent));
            Assert.Single(Messages(Constants.CONST_MESSAGE_TYPE_PLAYER_RECALLED_FROM_LOAN));
        }

        // Rejecting an offer keeps the player; withdrawing a bid cancels it; release makes a free
        // agent until the squad is down to its minimum.
        [Fact]
        public void RejectWithdrawAndRelease()
        {
            int club = NewCareerAtOtherSquad();
            int target = Best(club, 14);
            // Shortlists the player, bids with the modal's default fee, then withdraws before any
            // Next.
            Run("click GameCanvas/OppSquadScreen/Players/Player" + target, "click " + Profile + "Details/ShortlistBtn",
                "click " + Profile + "Details/BidBtn", "click " + BidModal + "OkBtn", "click " + Profile + "Details/WithdrawBtn", "click " + Profile + "CloseBtn");
            // Withdrawing removes the bid and sends a cancellation, yet the player stays
            // shortlisted.
            Assert.Equal(new[] { target }, User.PlayerShortlist);
            Assert.Empty(Transfers.GetInstance().bids);
            Assert.Contains("has been cancelled", Messages(Constants.CONST_MESSAGE_TYPE_TRANSFER_CONTRACT_CANCELLED).Single().FullText);

            int listed = Best(UserClub, 8176);
            ListOwnPlayer(listed, "TransferListBtn");
            Next();
            OpenMessage(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED);
            // Answer1 rejects the offer, so after the next step the player still belongs to the
            // user's club.
            Run("click " + MessageModal + "Answers/Answer1");
            Assert.Single(Messages(Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_REJECTED));
            Next();
            Assert.Equal(UserClub, Player.GetClubID(listed));

            List<int> squad = ClubPlayer.GetPlayers(UserClub);
            // Low-rated players without bit 1, one more than the squad can lose: with 25 players
            // and a minimum of 18, it takes 25 − 18 + 1 = 8.
            List<int> released = squad.Where(p => Rating(p) <= Constants.CONST_TRANSFERS_RELEASE_FREE_MAX_RATING && (Player.GetPosition(p) & 1) == 0)
                .Take(squad.Count - Constants.CONST_MINIMUM_NUMBER_OF_AVAILABLE_PLAYERS_POST_MATCH + 1).ToList();
            foreach (int player in released)
            {
                Run("click OverlayCanvas/SideBar/Menu/Panel/Club", "click GameCanvas/SquadScreen/Players/Player" + player,
                    "click " + Profile + "Details/ReleaseBtn", "click OverlayCanvas/ModalController/ConfirmModal(Clone)/ConfirmBtn");
            }
            // Every release goes through until the squad reaches the minimum; the last is refused
            // with a toast and that player stays.
            Assert.Contains("too few players", Run("show GameCanvas/Toast"));
            Assert.Equal(Constants.CONST_MINIMUM_NUMBER_OF_AVAILABLE_PLAYERS_POST_MATCH, ClubPlayer.GetPlayers(UserClub).Count);
            // A released player's club id is 0.
            Assert.Equal(0, Player.GetClubID(released[0]));
            Assert.Equal(UserClub, Player.GetClubID(released.Last()));
            // One released message per release that went through, i.e. all but the last.
            Assert.Equal(released.Count - 1, Messages(Constants.CONST_MESSAGE_TYPE_TRANSFERS_PLAYER_RELEASED).Count);
            // The trailing space keeps the released id from matching a longer id that starts with
            // it.
            Assert.DoesNotContain("Player" + released[0] + " ", Run("show GameCanvas/SquadScreen/Players"));
        }
    }
}
