/*
 * Fills the transfer screen for one of five views. The latest-transfers view draws rows into the
 * Transfers container; every other view draws player rows into the Players container. drawScreen
 * hides both containers' old rows and shows only the container the view uses. For player views it
 * picks a source of player IDs, drops missing players, ranks by rating, caps the list and gives
 * each row a button. DrawLatestTransfers walks the history newest first, and GetFeeText turns an
 * amount into its label.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The transfer market: the latest moves, the players on transfer and loan lists, the managed
/// club's shortlist and the free agents. Lists show at most MAX_ROWS players, the best first; a
/// player row opens his profile.
/// </summary>
public class TransferScreen : MonoBehaviour
{
    /// <summary>
    /// The order must match titleKeys and the desktop side bar's transfer tabs, which cast a tab
    /// index straight to this enum.
    /// </summary>
    public enum ScreenTypes
    {
        AllTransfers,
        TransferList,
        LoanList,
        ShortList,
        FreeTransferList
    }

    private const int MAX_ROWS = 30;
    /// <summary>
    /// Only players younger than this count as free agents: a 36-year-old is listed, a 37-year-old
    /// is not.
    /// </summary>
    private const int FREE_AGENT_MAX_AGE = 37;

    /// <summary>
    /// Indexed by (int)ScreenTypes, so entry i is the title of enum value i.
    /// </summary>
    private static readonly string[] titleKeys = { "latest-transfers", "transfer-list", "loan-list", "shortlist", "free-agents" };

    public void drawScreen(ScreenTypes screenType)
    {
        UIRows.SetText(transform, "Title", Translation.GetText(titleKeys[(int)screenType]));
        Transform transfers = transform.Find("Transfers");
        Transform players = transform.Find("Players");
        // Rows from the previous view are hidden in both containers before the new view is drawn.
        UIRows.HideRows(transfers);
        UIRows.HideRows(players);
        transfers.gameObject.SetActive(screenType == ScreenTypes.AllTransfers);
        players.gameObject.SetActive(screenType != ScreenTypes.AllTransfers);

        int count;
        if (screenType == ScreenTypes.AllTransfers)
        {
            count = DrawLatestTransfers(transfers);
        }
        else
        {
            IEnumerable<int> list;
            switch (screenType)
            {
                case ScreenTypes.TransferList:
                    // Merges every club's transfer list into one sequence; Distinct keeps a player
                    // listed by several clubs to a single row.
                    list = Game.instance.g_clubdata_transferlist.Values.SelectMany(l => l.List).Distinct();
                    break;
                case ScreenTypes.LoanList:
                    list = Transfers.GetInstance().loanList;
                    break;
                case ScreenTypes.ShortList:
                    list = Game.instance.ManagedClub[Game.instance.g_currUser].PlayerShortlist;
                    break;
                default:
                    // Free agents are players with club ID 0 who are not retired and are under
                    // FREE_AGENT_MAX_AGE.
                    list = Game.instance.g_PlayerData.Keys.Where(p => Player.GetClubID(p) == 0 && !PlayerData.GetRetired(p) && Player.GetAge(p) < FREE_AGENT_MAX_AGE);
                    break;
            }
            UIRows.SetPlayerHeader(players.Find("Header"));
            // Keeps the header as the first child of Players, above the player rows.
            players.Find("Header").SetAsFirstSibling();
            // Players that no longer exist are filtered out before the sort, which reads
            // g_PlayerData[p]. With 45 free agents, for example, the 30 best-rated are kept, best
            // first.
            List<int> shown = list.Where(PlayerData.PlayerExists).OrderByDescending(p => Game.instance.g_PlayerData[p].Rating).Take(MAX_ROWS).ToList();
            foreach (int playerID in shown)
            {
                int id = playerID;
                // Each row's click opens the profile page of that row's player.
                UIRows.SetButton(UIRows.ShowPlayerRow(players, id), null, () => UI.GetInstance().ShowPlayerPage(id));
            }
            // With no rows the header is hidden as well, leaving only the NoResults text.
            players.Find("Header").gameObject.SetActive(shown.Count > 0);
            count = shown.Count;
        }

        // count comes from whichever branch ran, so NoResults shows for an empty view of either
        // kind.
        transform.Find("NoResults").gameObject.SetActive(count == 0);
        transform.Find("NoResults").GetComponent<Text>().text = Translation.GetText("gn-No-Results");
    }

    /// <summary>
    /// Draws one row per player moved in, starting from the newest transfer, and stops at MAX_ROWS
    /// rows. Rows are named Transfer0, Transfer1 and so on in drawing order, and the return value
    /// is the number of rows drawn.
    /// </summary>
    private static int DrawLatestTransfers(Transform list)
    {
        int n = 0;
        // Enumerable.Reverse yields a reversed sequence without reordering the history list
        // itself.
        foreach (Transfer transfer in Enumerable.Reverse(Game.instance.g_transferhistory))
        {
            foreach (int playerID in transfer.PlayersIn)
            {
                // The limit is checked before each row, so a transfer that moves several players
                // can be cut off part way.
                if (n == MAX_ROWS)
                {
                    return n;
                }
                Transform row = UIRows.ShowRow(list, "Transfer" + n++);
                // The date is shown as a two-digit day, an abbreviated month name and a four-digit
                // year, in the current culture.
                UIRows.SetText(row, "Date", transfer.Date.ToString("dd MMM yyyy"));
                UIRows.SetText(row, "Player", Player.GetName(playerID));
                // A club ID that does not exist, on either side of the move, is shown as the
                // translated free-agent label.
                UIRows.SetText(row, "From", Club.Exists(transfer.ClubIDOld) ? Club.GetName(transfer.ClubIDOld) : Translation.GetText("free-agent"));
                UIRows.SetText(row, "To", Club.Exists(transfer.ClubIDNew) ? Club.GetName(transfer.ClubIDNew) : Translation.GetText("free-agent"));
                UIRows.SetText(row, "Fee", GetFeeText(transfer));
            }
        }
        return n;
    }

    /// <summary>
    /// The fee, or what the move was when its amount is one of the CONST_TRANSFER_*_AMOUNT markers.
    /// </summary>
    public static string GetFeeText(Transfer transfer)
    {
        // Marker amounts are matched before zero and the default case; zero reads as free, and any
        // other amount goes to Helpers.GetValueText.
        switch (transfer.Amount)
        {
            case Constants.CONST_TRANSFER_LOAN_AMOUNT:
                return Translation.GetText("loan");
            case Constants.CONST_TRANSFER_LOAN_RETURN_AMOUNT:
                return Translation.GetText("loan-return");
            case Constants.CONST_TRANSFER_RESPAWN_AMOUNT:
                return Translation.GetText("new-player");
            case Constants.CONST_TRANSFER_RETIRED_AMOUNT:
                return Translation.GetText("retired");
            case 0:
                return Translation.GetText("free");
            default:
                return Helpers.GetValueText(transfer.Amount, true);
        }
    }
}
