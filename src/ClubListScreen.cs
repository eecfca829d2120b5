using System.Linq;
using UnityEngine;

public class ClubListScreen : MonoBehaviour
{
    /// <summary>
    /// The clubs of a league (listID is its league id), by name; a row opens the club.
    /// </summary>
    public void drawClubList(int listID)
    {
        UIRows.SetText(transform, "Title", LeagueData.GetName(listID));
        Transform list = transform.Find("Clubs");
        UIRows.HideRows(list);
        foreach (short clubID in Game.instance.g_LeagueData[listID].ClubIDs.OrderBy(c => Club.GetName(c)))
        {
            int id = clubID;
            Transform row = UIRows.ShowRow(list, "Club" + id);
            UIRows.SetText(row, "Rating", Translation.GetText("rating") + " " + Helpers.getClubPlayersRating(id));
            UIRows.SetButton(row, Club.GetName(id), () => UI.GetInstance().DrawClubScreen(id));
        }
    }
}
