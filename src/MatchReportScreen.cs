/*
 * Draws a played fixture onto fixed child objects found by path: the top panel's teams, score and
 * competition, then the stats lines, then one player list per side. For each side, GetPlayers
 * builds the list and DrawPlayers fills the rows. Index 0 of each fixture array is home and index
 * 1 is away. The tm1 and tm2 arrays pair player ids with performance ratings slot by slot. The
 * Continue button's listeners are cleared before one is added, so a redraw does not add a second
 * handler.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The report of a played fixture: score, scorers, cards, substitutions and player ratings.
/// Continue stays disabled while the game is still coming back from the match scene.
/// </summary>
public class MatchReportScreen : MonoBehaviour
{
    public void DrawMatchReport(Fixture fixture)
    {
        Transform top = transform.Find("TopPanel");
        top.Find("HomeTeam/teamname").GetComponent<Text>().text = Club.GetName(fixture.clubid[0]);
        top.Find("AwayTeam/teamname").GetComponent<Text>().text = Club.GetName(fixture.clubid[1]);
        string score = fixture.score[0] + " - " + fixture.score[1];
        // The shootout is appended only when either side scored a penalty; e.g. 1-1 with pens 4
        // and 3 gives "1 - 1 (" + the short label + " 4-3)".
        if (fixture.pen[0] + fixture.pen[1] > 0)
        {
            score += " (" + Translation.GetText("penalties-short") + " " + fixture.pen[0] + "-" + fixture.pen[1] + ")";
        }
        top.Find("Score").GetComponent<Text>().text = score;
        top.Find("Competition").GetComponent<Text>().text = Helpers.getCompetitionName(fixture.competitiontype, fixture.competitionid, fixture.countryid);
        transform.Find("Stats/Possession").GetComponent<Text>().text = Translation.GetText("possession") + ": " + fixture.possession[0] + "% - " + fixture.possession[1] + "%";
        transform.Find("Stats/Attendance").GetComponent<Text>().text = Translation.GetText("attendance") + ": " + fixture.attendance;

        DrawPlayers(transform.Find("HomePlayers"), GetPlayers(fixture, fixture.tm1_playerid, fixture.tm1_performance));
        DrawPlayers(transform.Find("AwayPlayers"), GetPlayers(fixture, fixture.tm2_playerid, fixture.tm2_performance));

        Button continueBtn = top.Find("ContinueBtn").GetComponent<Button>();
        continueBtn.onClick.RemoveAllListeners();
        continueBtn.onClick.AddListener(() => Game.instance.StartCoroutine(UI.GetInstance().ContinueButtonClick(continueBtn)));
        continueBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("continue");
        // Exactly one of the two buttons is active, chosen by ReturningFromMatchday.
        continueBtn.gameObject.SetActive(!Game.instance.ReturningFromMatchday);
        top.Find("ContinueBtnDisabled").gameObject.SetActive(Game.instance.ReturningFromMatchday);
    }

    /// <summary>
    /// Everyone of one side who played, in line-up order, with what he did and the minutes he was
    /// on the pitch (a starter from 0, a substitute from his minute on, until his minute off, his
    /// sending-off or 90).
    /// </summary>
    private static List<MatchReportPlayer> GetPlayers(Fixture fixture, int[] playerIDs, int[] performance)
    {
        List<MatchReportPlayer> players = new List<MatchReportPlayer>();
        for (int slot = 0; slot < playerIDs.Length; slot++)
        {
            int id = playerIDs[slot];
            // A slot with no player id, or with a performance of zero or less, is skipped; the
            // slot index keeps line-up order for the rest.
            if (id == 0 || performance[slot] <= 0)
            {
                continue;
            }
            // timeFinished starts at 90 for a player who stays on; timeStarted is set below only
            // for a player who came on.
            MatchReportPlayer player = new MatchReportPlayer { playerID = id, performance = performance[slot], timeFinished = 90 };
            player.goals = fixture.goal.FindAll(g => g.playerid == id);
            player.assists = fixture.assist.FindAll(a => a.playerid == id);
            player.injuries = fixture.injury.FindAll(i => i.playerid == id);
            player.yellow = fixture.yellow.FindAll(y => y.playerid == id);
            player.red = fixture.red.FindAll(r => r.playerid == id);
            // One list holds both directions of substitution. The loop below splits them by
            // whether the id matched playerOn or playerOff, e.g. on at 60 and off at 80 gives 60
            // to 80.
            player.sub = fixture.sub.FindAll(s => s.playerOn == id || s.playerOff == id);
            foreach (Sub sub in player.sub)
            {
                if (sub.playerOn == id)
                {
                    player.timeStarted = sub.time;
                }
                else
                {
                    player.timeFinished = sub.time;
                }
            }
            // The red card is applied after the substitutions, so its minute wins; only the first
            // red counts. E.g. on at 60 and sent off at 75 gives 60 to 75.
            if (player.red.Count > 0)
            {
                player.timeFinished = player.red[0].time;
            }
            players.Add(player);
        }
        return players;
    }

    /// <summary>
    /// One Player{n} row a player: Name, Rating and Events (goals, assists, cards, injury and
    /// substitution, each with its minutes).
    /// </summary>
    private static void DrawPlayers(Transform list, List<MatchReportPlayer> players)
    {
        // Every row is hidden first, so rows left over from a longer earlier list stay off.
        foreach (Transform row in list)
        {
            row.gameObject.SetActive(false);
        }
        for (int i = 0; i < players.Count; i++)
        {
            MatchReportPlayer player = players[i];
            // Rows are found by the name Player0 upward, matching the index in the players list.
            Transform row = list.Find("Player" + i);
            row.gameObject.SetActive(true);
            row.Find("Name").GetComponent<Text>().text = Player.GetName(player.playerID, false);
            row.Find("Rating").GetComponent<Text>().text = player.performance.ToString();

            List<string> events = new List<string>();
            AddEvent(events, "report-goal", player.goals.ConvertAll(g => g.time));
            AddEvent(events, "report-assist", player.assists.ConvertAll(a => a.time));
            AddEvent(events, "report-yellow", player.yellow.ConvertAll(y => y.time));
            AddEvent(events, "report-red", player.red.ConvertAll(r => r.time));
            if (player.injuries.Count > 0)
            {
                events.Add(Translation.GetText("report-injured"));
            }
            // A timeStarted above 0 marks a player who came on, so a starter shows no on-event.
            if (player.timeStarted > 0)
            {
                events.Add(Translation.GetText("report-on") + " " + player.timeStarted + "'");
            }
            // The off-event depends on the substitution list, not on timeFinished, so a starter
            // who was sent off gets no off-entry.
            if (player.sub.Exists(s => s.playerOff == player.playerID))
            {
                events.Add(Translation.GetText("report-off") + " " + player.timeFinished + "'");
            }
            row.Find("Events").GetComponent<Text>().text = string.Join(", ", events.ToArray());
        }
    }

    private static void AddEvent(List<string> events, string key, List<int> minutes)
    {
        if (minutes.Count > 0)
        {
            // Minutes are joined with "', " and closed with "'"; e.g. goals at 12 and 67 give the
            // label, then 12', 67'. An empty list adds nothing.
            events.Add(Translation.GetText(key) + " " + string.Join("', ", minutes.ConvertAll(m => m.ToString()).ToArray()) + "'");
        }
    }
}
