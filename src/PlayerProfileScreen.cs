/*
 * Draws a player's profile from the shared player table. InitPlayerProfileScreenCard always fills
 * the header texts; for a card it hides and skips the details block. Otherwise it fills the
 * details, the button to the player's club and, through DrawTransferButtons, the transfer actions.
 * Every action button re-runs the full draw afterwards through the redraw callback, so the labels
 * and visible buttons always reflect the new transfer, loan-list or shortlist state. WindowOpen
 * blocks bids while the transfer window is closed and tells the user why.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// A player's profile, in the profile modal or as the smaller card (name, position, age, rating,
/// value). clubID is the viewer's club: a player of another club gets a button to his club, and
/// the profile offers the user's transfer actions.
/// </summary>
public class PlayerProfileScreen : MonoBehaviour
{
    public void InitPlayerProfileScreenCard(bool isCard, int playerID, int clubID)
    {
        PlayerData player = Game.instance.g_PlayerData[playerID];
        int playerClubID = Player.GetClubID(playerID);

        UIRows.SetText(transform, "PlayerName", Player.GetName(playerID));
        UIRows.SetText(transform, "Position", Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true)));
        transform.Find("Position").GetComponent<Text>().color = Player.GetPositionColour(playerID);
        UIRows.SetText(transform, "Age", Translation.GetText("Squad-Age") + ": " + Player.GetAge(playerID));
        UIRows.SetText(transform, "Rating", Translation.GetText("rating") + ": " + player.Rating);
        UIRows.SetText(transform, "Value", Translation.GetText("Squad-Value") + ": " + Helpers.GetValueText(Player.GetValue(playerID), true));

        Transform details = transform.Find("Details");
        // On a card the whole details block, including every transfer button, stays hidden, and
        // none of it is rebuilt.
        details.gameObject.SetActive(!isCard);
        if (isCard)
        {
            return;
        }

        UIRows.SetText(details, "Positions", Translation.GetText("positions") + ": " + Helpers.GetPlayerPositionString(Player.GetPosition(playerID)));
        UIRows.SetText(details, "Nationality", Translation.GetText("Squad-Nat") + ": " + CountryData.GetName(player.CountryDataID));
        UIRows.SetText(details, "Club", Translation.GetText("Squad-Club") + ": "
            + (playerClubID != 0 ? Club.GetName(playerClubID) : Translation.GetText("free-agent")));
        UIRows.SetText(details, "Height", Translation.GetText("height") + ": " + player.Height + " cm");
        UIRows.SetText(details, "Weight", Translation.GetText("weight") + ": " + player.Weight + " kg");
        // The transfer list is checked first, so a player on both lists shows as transfer-listed.
        UIRows.SetText(details, "TransferStatus", Translation.GetText("transfer-status") + ": " + Translation.GetText(
            Transfers.IsPlayerOnTransferList(playerID, true) ? "transfer-listed" : Transfers.isPlayerOnLoanList(playerID) ? "loan-listed" : "not-listed"));
        // An empty description hides its line but still writes the empty text.
        details.Find("Description").gameObject.SetActive(player.Description != string.Empty);
        details.Find("Description").GetComponent<Text>().text = player.Description;

        Transform clubBtn = details.Find("ClubBtn");
        // A free agent (club 0) or a player of the viewer's own club gets no club button.
        clubBtn.gameObject.SetActive(playerClubID != 0 && playerClubID != clubID);
        if (playerClubID != 0 && playerClubID != clubID)
        {
            UIRows.SetButton(clubBtn, Club.GetName(playerClubID), () =>
            {
                // Open modals are closed before the club screen is drawn, so the club screen is
                // not left behind the profile.
                ModalController.Instance().CloseAllModals();
                UI.GetInstance().DrawClubScreen(playerClubID);
            });
        }
        DrawTransferButtons(details, playerID, playerClubID, clubID);
    }

    /// <summary>
    /// The transfer actions: for another club's player a bid (its fee asked in a modal) or a loan
    /// bid, the contract offer once his club has accepted (to a free agent at once), withdrawing,
    /// and the shortlist; for the user's own player the transfer and loan lists (not for a loanee)
    /// and his release.
    /// </summary>
    private void DrawTransferButtons(Transform details, int playerID, int playerClubID, int clubID)
    {
        // Every action button is hidden first; only the ones set up below are shown again, so a
        // redraw never leaves a stale button from the player's earlier state.
        foreach (string name in new[] { "BidBtn", "LoanBidBtn", "ContractBtn", "WithdrawBtn", "ShortlistBtn", "TransferListBtn", "LoanListBtn", "ReleaseBtn" })
        {
            details.Find(name).gameObject.SetActive(false);
        }
        // With clubID 0 or a retired player, no transfer action is offered.
        if (clubID == 0 || PlayerData.GetRetired(playerID))
        {
            return;
        }
        // Each handler below finishes by calling this, which reruns the full profile draw with the
        // same ids, details included.
        UnityAction redraw = () => InitPlayerProfileScreenCard(false, playerID, clubID);
        if (playerClubID != clubID)
        {
            TransferBid bid = Transfers.GetBid(playerID, clubID);
            // With no bid yet and the player at a club, only a fee bid or a loan bid can be made.
            if (bid == null && playerClubID != 0)
            {
                UIRows.SetButton(details.Find("BidBtn"), Translation.GetText("make-bid"), () =>
                {
                    if (WindowOpen())
                    {
                        ModalController.Instance().ShowTransferBidModal(playerID, redraw);
                    }
                });
                UIRows.SetButton(details.Find("LoanBidBtn"), Translation.GetText("loan-bid"), () =>
                {
                    // A loan bid sends the fixed Constants.CONST_TRANSFER_LOAN_AMOUNT as its
                    // amount. The toast and redraw happen only when MakeBid returns true.
                    if (WindowOpen() && Transfers.MakeBid(playerID, Constants.CONST_TRANSFER_LOAN_AMOUNT))
                    {
                        Helpers.ShowToast(Translation.GetText("bid-sent"));
                        redraw();
                    }
                });
            }
            else if (bid == null || bid.status == Constants.CONST_TRANSFER_PROCESSED_ACCEPTED)
            {
                UIRows.SetButton(details.Find("ContractBtn"), Translation.GetText(Constants.CONST_STRING_NEGOTIATE_CONTRACT), () => { Transfers.OfferContract(playerID); redraw(); });
            }
            // Any existing bid can be withdrawn except one with status
            // CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON.
            if (bid != null && bid.status != Constants.CONST_TRANSFER_PROCESSED_ACCEPTED_TRANSFER_SOON)
            {
                UIRows.SetButton(details.Find("WithdrawBtn"), Translation.GetText("withdraw-bid"), () => { Transfers.WithdrawBid(playerID); redraw(); });
            }
            List<int> shortlist = Game.instance.ManagedClub[Game.instance.g_currUser].PlayerShortlist;
            // The handler uses this value as read at draw time. The redraw after each tap rebinds
            // the handler with the new state, so the button keeps toggling correctly.
            bool shortlisted = shortlist.Contains(playerID);
            UIRows.SetButton(details.Find("ShortlistBtn"), Translation.GetText(shortlisted ? Constants.CONST_STRING_REMOVE_FROM_SHORTLIST : Constants.CONST_STRING_ADD_TO_SHORTLIST), () =>
            {
                if (shortlisted)
                {
                    shortlist.Remove(playerID);
                }
                else
                {
                    shortlist.Add(playerID);
                }
                Helpers.ShowToast(Translation.GetText(shortlisted ? Constants.CONST_STRING_DIALOG_REMOVED_FROM_SHORTLIST : Constants.CONST_STRING_DIALOG_ADDED_TO_SHORTLIST));
                redraw();
            });
            // This return keeps the own-player buttons below from being set up for another club's
            // player.
            return;
        }

        // A loanee is listed by the club that owns him, not by the user's.
        if (!PlayerData.GetOnLoan(playerID))
        {
            bool transferListed = Transfers.IsPlayerOnTransferList(playerID, false);
            bool loanListed = Transfers.isPlayerOnLoanList(playerID);
            // The removal always runs first. Adding to the transfer list also takes the player off
            // the loan list, so these two buttons never leave him on both.
            UIRows.SetButton(details.Find("TransferListBtn"), Translation.GetText(transferListed ? "transfer-list-remove" : "transfer-list-add"), () =>
            {
                Transfers.RemoveFromTransferList(playerID);
                if (!transferListed)
                {
                    Transfers.removePlayerFromLoanList(playerID);
                    Transfers.AddToTransferList(playerID);
                }
                redraw();
            });
            // This mirrors the transfer-list button: a loan listing first removes him from the
            // transfer list, then adds his id straight to the loan list.
            UIRows.SetButton(details.Find("LoanListBtn"), Translation.GetText(loanListed ? "loan-list-remove" : "loan-list-add"), () =>
            {
                Transfers.removePlayerFromLoanList(playerID);
                if (!loanListed)
                {
                    Transfers.RemoveFromTransferList(playerID);
                    Transfers.GetInstance().loanList.Add(playerID);
                }
                redraw();
            });
        }
        UIRows.SetButton(details.Find("ReleaseBtn"), Translation.GetText("release"), () =>
            ModalController.Instance().ShowConfirmModal("release", "release-confirm", () =>
            {
                // The first CloseModal runs whatever the result. A successful release closes one
                // more modal and redraws the squad screen if it is visible. The result string is
                // always shown as a toast.
                string result = Transfers.ReleasePlayer(playerID);
                ModalController.Instance().CloseModal();
                if (result == Constants.CONST_STRING_DIALOG_PLAYER_RELEASED)
                {
                    ModalController.Instance().CloseModal();
                    Squad squad = UI.GetInstance().squadScreen;
                    if (squad != null && squad.gameObject.activeInHierarchy)
                    {
                        squad.DrawSquad(clubID);
                    }
                }
                Helpers.ShowToast(Translation.GetText(result));
            }, "release"));
    }

    /// <summary>
    /// When the window is closed, this shows the closed-window toast and returns false, so the
    /// calling handler does nothing further.
    /// </summary>
    private static bool WindowOpen()
    {
        if (!Transfers.IsTransferWindowOpen())
        {
            Helpers.ShowToast(Translation.GetText("transfer-window-closed"));
            return false;
        }
        return true;
    }
}
