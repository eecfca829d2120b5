using UnityEngine;
using UnityEngine.UI;

public class PlayerCompareScreen : MonoBehaviour
{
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
                bool better = line == 1 ? values[i][line] < values[1 - i][line] : values[i][line] > values[1 - i][line];
                transform.Find("Player" + (i + 1) + "/" + lines[line] + "/Better").gameObject.SetActive(better);
            }
        }
    }
}
