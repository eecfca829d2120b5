/*
 * Lists a club's players, sorted by the lowest bit set in each one's position mask and then by
 * rating, highest first. It fills the club name, the player count and the club rating. Each row is
 * bound to open that player's page.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Squad : MonoBehaviour
{
    /// <summary>
    /// The club's players from the goalkeepers forwards, the best first within a position; a row
    /// opens the player's profile.
    /// </summary>
    public void DrawSquad(int clubID)
    {
        List<int> players = ClubPlayer.GetPlayers(clubID)
            .OrderBy(p => LowestPosition(Player.GetPosition(p, true)))
            .ThenByDescending(p => Game.instance.g_PlayerData[p].Rating).ToList();

        UIRows.SetText(transform, "ClubName", Club.GetName(clubID));
        UIRows.SetText(transform, "Summary", players.Count + " " + Translation.GetText("players") + ", "
            + Translation.GetText("rating") + " " + Helpers.getClubPlayersRating(clubID));
        UIRows.SetPlayerHeader(transform.Find("Header"));

        Transform list = transform.Find("Players");
        UIRows.HideRows(list);
        foreach (int playerID in players)
        {
            // The click lambda captures this copy, so each row opens its own player.
            int id = playerID;
            UIRows.SetButton(UIRows.ShowPlayerRow(list, id), null, () => UI.GetInstance().ShowPlayerPage(id));
        }
    }

    /// <summary>
    /// Returns the index of the lowest set bit, for example 0b10100 gives 2. A mask of 0 gives 32,
    /// which sorts players with no positions last.
    /// </summary>
    private static int LowestPosition(int positions)
    {
        for (int i = 0; i < 32; i++)
        {
            if ((positions & (1 << i)) != 0)
            {
                return i;
            }
        }
        return 32;
    }
}
