/*
 * Compares two players side by side. ChoosePlayer collects the pair from profile Compare buttons,
 * keeping the first pick in a static field across screens. The second pick clears that field and
 * opens the compare screen with both ids, and that screen then calls DrawPlayerCompareScreen. The
 * draw fills both sides, then marks which side wins each of rating, age and value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerCompareScreen : MonoBehaviour
{
    // The player chosen first with a profile's Compare button (0: none yet).
    public static int chosenPlayerID;

    /// <summary>
    /// A profile's Compare: the first player chosen waits for a second; the second opens the
    /// comparison of the two.
    /// </summary>
    public static void ChoosePlayer(int playerID)
    {
        // Picking the same player again does not start a comparison; it only shows the prompt
        // again.
        if (chosenPlayerID == 0 || chosenPlayerID == playerID)
        {
            chosenPlayerID = playerID;
            Helpers.ShowToast(Translation.TemplateReplace(Translation.GetText("compare-choose-second"),
                new Dictionary<string, string> { { "Player", Player.GetName(playerID) } }));
            return;
        }
        // The list is built before the field is reset, so the first pick is kept in the list; its
        // order decides which player appears on the left.
        List<int> players = new List<int> { chosenPlayerID, playerID };
        chosenPlayerID = 0;
        UI.GetInstance().ChangeScreen(Constants.SCREEN_ID_PLAYER_COMPARE, players);
    }

    /// <summary>
    /// Two players side by side (Player1, Player2), the better of each compared line marked
    /// Better.
    /// </summary>
    public void DrawPlayerCompareScreen(int playerID1, int playerID2)
    {
        int[] ids = { playerID1, playerID2 };
        int[][] values = new int[2][];
        for (int i = 0; i < 2; i++)
        {
            Transform side = transform.Find("Player" + (i + 1));
            int id = ids[i];
            UIRows.SetText(side, "Name", Player.GetName(id));
            UIRows.SetText(side, "Club", Player.GetClubID(id) != 0 ? Club.GetName(Player.GetClubID(id)) : Translation.GetText("free-agent"));
            UIRows.SetText(side, "Position", Helpers.GetPlayerPositionString(Player.GetPosition(id, true)));
            side.Find("Position").GetComponent<Text>().color = Player.GetPositionColour(id);
            UIRows.SetText(side, "Nationality", CountryData.GetName(PlayerData.GetCountryDataID(id)));
            // Value is stored in thousands, truncated to an int. So 1,500,400 and 1,500,900 both
            // become 1500 and count as a tie on that line.
            values[i] = new[] { Game.instance.g_PlayerData[id].Rating, Player.GetAge(id), (int)(Player.GetValue(id) / 1000) };
            UIRows.SetText(side, "Rating", Translation.GetText("rating") + ": " + values[i][0]);
            UIRows.SetText(side, "Age", Translation.GetText("Squad-Age") + ": " + values[i][1]);
            UIRows.SetText(side, "Value", Translation.GetText("Squad-Value") + ": " + Helpers.GetValueText(Player.GetValue(id), true));
        }

        string[] lines = { "Rating", "Age", "Value" };
        for (int line = 0; line < lines.Length; line++)
        {
            for (int i = 0; i < 2; i++)
            {
                // Age 1 is the only line where the lower number wins; rating and value win when
                // higher. Equal values mark neither side, for example ages 24 and 24.
                bool better = line == 1 ? values[i][line] < values[1 - i][line] : values[i][line] > values[1 - i][line];
                transform.Find("Player" + (i + 1) + "/" + lines[line] + "/Better").gameObject.SetActive(better);
            }
        }
    }
}
