/*
 * Draws the medical screen: the title, the physio level, and one row for each player of the user's
 * club who is injured on the current game date. Rows from an earlier draw are hidden first. The
 * NoInjuries text shows only when nobody is injured.
 */
using System.Linq;
using UnityEngine;

public class MedicalScreen : MonoBehaviour
{
    /// <summary>
    /// The physio level and the managed club's injured players; a row opens the player.
    /// </summary>
    public void RedrawAllUnlockedUnlockables(bool animate)
    {
        UIRows.SetText(transform, "Title", Translation.GetText("medical"));
        UIRows.SetText(transform, "PhysioLevel", Translation.GetText("physio-level") + ": " + Physio.GetPhysioLevel());

        Transform list = transform.Find("Injured");
        UIRows.HideRows(list);
        int[] injured = ClubPlayer.GetPlayers(Game.GetCurrentUserClubID()).Where(p => Player.IsInjured(p, Game.instance.CurrentDate)).ToArray();
        foreach (int playerID in injured)
        {
            // A per-row copy of the id, so each row's click opens its own player.
            int id = playerID;
            UIRows.SetButton(UIRows.ShowPlayerRow(list, id), null, () => UI.GetInstance().ShowPlayerPage(id));
        }
        transform.Find("NoInjuries").gameObject.SetActive(injured.Length == 0);
        transform.Find("NoInjuries").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("no-injuries");
    }
}
