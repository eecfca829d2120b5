using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's profile, in the profile modal or as the smaller card (name, position, age, rating,
/// value). clubID is the viewer's club: a player of another club gets a button to his club.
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
        UIRows.SetText(details, "TransferStatus", Translation.GetText("transfer-status") + ": " + Translation.GetText(
            Transfers.IsPlayerOnTransferList(playerID, true) ? "transfer-listed" : Transfers.isPlayerOnLoanList(playerID) ? "loan-listed" : "not-listed"));
        details.Find("Description").gameObject.SetActive(player.Description != string.Empty);
        details.Find("Description").GetComponent<Text>().text = player.Description;

        Transform clubBtn = details.Find("ClubBtn");
        clubBtn.gameObject.SetActive(playerClubID != 0 && playerClubID != clubID);
        if (playerClubID != 0 && playerClubID != clubID)
        {
            UIRows.SetButton(clubBtn, Club.GetName(playerClubID), () =>
            {
                ModalController.Instance().CloseAllModals();
                UI.GetInstance().DrawClubScreen(playerClubID);
            });
        }
    }
}
