/*
 * Draws a transfers panel for one club from live game data. It resolves club 0, lists squad
 * players on the transfer or loan list as buttons that open the player page, then passes the
 * incoming and outgoing parts of the global transfer history to DrawMoves. Every section hides its
 * previous rows before drawing and shows its "None" label when it drew nothing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A club's transfers (0 for the managed club): the players it has listed, then its moves in and
/// out, the latest first.
/// </summary>
public class ClubTransfersScreen : MonoBehaviour
{
    public void DrawClubTransfers(int clubID)
    {
        if (clubID == 0)
        {
            clubID = Game.GetCurrentUserClubID();
        }
        UIRows.SetText(transform, "ClubName", Club.GetName(clubID));

        Transform listed = transform.Find("Listed");
        UIRows.SetText(listed, "Title", Translation.GetText("transfer-list") + " / " + Translation.GetText("loan-list"));
        Transform listedRows = listed.Find("Players");
        UIRows.HideRows(listedRows);
        List<int> players = ClubPlayer.GetPlayers(clubID).Where(p => Transfers.IsPlayerOnTransferList(p, false) || Transfers.isPlayerOnLoanList(p)).ToList();
        foreach (int playerID in players)
        {
            int id = playerID;
            UIRows.SetButton(UIRows.ShowPlayerRow(listedRows, id), null, () => UI.GetInstance().ShowPlayerPage(id));
        }
        listed.Find("None").gameObject.SetActive(players.Count == 0);
        listed.Find("None").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("none");

        DrawMoves(transform.Find("In"), "transfers-in", Game.instance.g_transferhistory.Where(t => t.ClubIDNew == clubID), false);
        DrawMoves(transform.Find("Out"), "transfers-out", Game.instance.g_transferhistory.Where(t => t.ClubIDOld == clubID), true);
    }

    private static void DrawMoves(Transform panel, string titleKey, IEnumerable<Transfer> transfers, bool outgoing)
    {
        UIRows.SetText(panel, "Title", Translation.GetText(titleKey));
        Transform rows = panel.Find("Transfers");
        UIRows.HideRows(rows);
        int n = 0;
        // A transfer adds one row per player in PlayersIn, so a deal moving two players gives two
        // rows with the same date, club and fee.
        foreach (Transfer transfer in transfers.OrderByDescending(t => t.Date))
        {
            foreach (int playerID in transfer.PlayersIn)
            {
                // n both names the rows (Transfer0, Transfer1 and on) and counts them for the None
                // label.
                Transform row = UIRows.ShowRow(rows, "Transfer" + n++);
                UIRows.SetText(row, "Date", transfer.Date.ToString("dd MMM yyyy"));
                UIRows.SetText(row, "Player", Player.GetName(playerID));
                // Shows the other club in the deal: the new club for outgoing moves, the old club
                // for incoming moves.
                UIRows.SetText(row, "Club", Club.GetName(outgoing ? transfer.ClubIDNew : transfer.ClubIDOld));
                UIRows.SetText(row, "Fee", TransferScreen.GetFeeText(transfer));
            }
        }
        panel.Find("None").gameObject.SetActive(n == 0);
        panel.Find("None").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("none");
    }
}
