/*
 * Fills a continental competition screen from the game's competition and season-log data: the
 * title, a status line, then the group tables and knockout rounds. Every child under "Groups" and
 * "Knockout" is hidden first, and only those the competition uses are shown again. Children are
 * found by name, "Group" or "Turn" plus an index, so the layout must hold as many of each as the
 * largest competition needs. DrawGroup reads each table through clubix, and GetGroupName turns a
 * group index into a letter.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A continental competition: its group tables (in table order) and the knockout legs drawn so
/// far, or a line saying the draw is still to come; the winner once the final is played.
/// </summary>
public class ContinentalCompScreen : MonoBehaviour
{
    public void drawContinentalCompScreen(int compID)
    {
        ContinentalComp comp = Game.instance.g_continentalCompetitions[compID];
        transform.Find("Title").GetComponent<Text>().text = comp.name;

        // Every status except NotInitialised counts as drawn, including the group and cup stages.
        bool drawn = comp.Status != ContinentalCompStatus.NotInitialised;
        // The season log is read only once the draw exists; a zero entry means no winner is
        // recorded for this season yet.
        int winner = drawn ? Game.instance.g_continental_seasonlog[compID][comp.SeasonID] : 0;
        // The status line shows before the draw or once there is a winner, and is hidden while the
        // competition is under way.
        transform.Find("Status").gameObject.SetActive(!drawn || winner != 0);
        transform.Find("Status").GetComponent<Text>().text = winner != 0
            ? Translation.GetText("cup-winner") + ": " + Club.GetName(winner) : Translation.GetText("draw-not-made");

        Transform groups = transform.Find("Groups");
        // Hiding every group first keeps a previously shown competition's extra groups from
        // staying on screen.
        foreach (Transform group in groups)
        {
            group.gameObject.SetActive(false);
        }
        // Because drawn is part of the loop condition, no groups are drawn before the draw.
        for (int g = 0; drawn && g < comp.groups.Count; g++)
        {
            Transform group = groups.Find("Group" + g);
            group.gameObject.SetActive(true);
            DrawGroup(group, comp.groups[g], g);
        }

        Transform rounds = transform.Find("Knockout");
        foreach (Transform round in rounds)
        {
            round.gameObject.SetActive(false);
        }
        for (int t = 0; drawn && t < comp.cup.Turn.Count; t++)
        {
            Transform round = rounds.Find("Turn" + t);
            round.gameObject.SetActive(true);
            // The format gives a short weekday, a two-digit day, a short month name and a
            // four-digit year.
            round.Find("Title").GetComponent<Text>().text = Translation.GetText("knockout-stage") + " - " + comp.cup.Turn[t].Date.ToString("ddd dd MMM yyyy");
            MatchdayResultsFixturesScreen.DrawFixtures(round.Find("Fixtures"), comp.cup.Turn[t].Fixture);
        }
    }

    /// <summary>
    /// "Group A" and a row a club in table order: Position, Name, Played, Won, Drawn, Lost, Goals
    /// and Points.
    /// </summary>
    private static void DrawGroup(Transform group, CupGroup table, int index)
    {
        group.Find("Title").GetComponent<Text>().text = GetGroupName(index);
        for (int pos = 0; pos < table.numclubs; pos++)
        {
            // clubix maps a table position to the club's slot in the per-club arrays, so position
            // and stats stay paired.
            int ix = table.clubix[pos];
            Transform row = group.Find("Row" + pos);
            row.Find("Position").GetComponent<Text>().text = (pos + 1).ToString();
            row.Find("Name").GetComponent<Text>().text = Club.GetName(table.clubid[ix]);
            row.Find("Played").GetComponent<Text>().text = table.gamespld[ix].ToString();
            row.Find("Won").GetComponent<Text>().text = table.gameswon[ix].ToString();
            row.Find("Drawn").GetComponent<Text>().text = table.gamesdrawn[ix].ToString();
            // Losses are derived rather than stored; for example, 6 played, 3 won and 1 drawn
            // gives 2 lost.
            row.Find("Lost").GetComponent<Text>().text = (table.gamespld[ix] - table.gameswon[ix] - table.gamesdrawn[ix]).ToString();
            row.Find("Goals").GetComponent<Text>().text = table.goalsfor[ix] + "-" + table.goalsagainst[ix];
            // A win is worth 3 points and a draw 1, so 3 wins and 1 draw give 10 points.
            row.Find("Points").GetComponent<Text>().text = (table.gameswon[ix] * 3 + table.gamesdrawn[ix]).ToString();
        }
    }

    public static string GetGroupName(int index)
    {
        // The index becomes a letter counted from 'A', so 0 gives "A" and 2 gives "C".
        return Translation.GetText("group") + " " + (char)('A' + index);
    }
}
