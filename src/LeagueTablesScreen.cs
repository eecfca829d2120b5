/*
 * Fills a league-table screen from the season's League object: the title, division tabs for the
 * league's association, one row per club in standing order, and a fixtures button.
 * drawLeagueTablesScreen turns league id 0 into the user club's league, then calls DrawLeagueTabs,
 * fills the header and rows, and wires buttons through SetListener. SetListener clears old
 * listeners, so redrawing the screen does not stack handlers. HideRows hides rows and tabs first,
 * and only those needed are shown again. GetMatchdayDate scans the schedule for the day the
 * fixtures button opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One league's table in the season's sort order, with a tab for each division of its country and
/// a link to the league's latest matchday.
/// </summary>
public class LeagueTablesScreen : MonoBehaviour
{
    /// <summary>
    /// Columns names the child object under the header and under each row, and ColumnKeys holds the
    /// translation key at the same index. Both arrays, and the values array built for each row,
    /// must keep the same length and order.
    /// </summary>
    private static readonly string[] Columns = { "Position", "Name", "Played", "Won", "Drawn", "Lost", "Goals", "GoalDifference", "Points", "Form" };
    private static readonly string[] ColumnKeys = { "table-pos", "club", "table-played", "table-won", "table-drawn", "table-lost", "table-goals", "table-goal-difference", "table-points", "table-form" };

    /// <summary>
    /// League id 0 is the managed club's league.
    /// </summary>
    public void drawLeagueTablesScreen(int leagueID)
    {
        int userClubID = Game.GetCurrentUserClubID();
        if (leagueID == 0)
        {
            leagueID = Club.GetLeagueDataId(userClubID);
        }

        transform.Find("Title").GetComponent<Text>().text = LeagueData.GetName(leagueID);
        DrawLeagueTabs(leagueID);

        Transform table = transform.Find("Table");
        for (int c = 0; c < Columns.Length; c++)
        {
            table.Find("Header/" + Columns[c]).GetComponent<Text>().text = Translation.GetText(ColumnKeys[c]);
        }
        // Hides every Row child first, so rows left from a longer table do not show when this
        // league has fewer clubs.
        HideRows(table, "Row");

        League league = Helpers.GetLeagueFromSeason(leagueID);
        // A missing league gives zero rows, and the NoTable text shows instead.
        int numClubs = league != null ? league.NumClubs : 0;
        for (int pos = 0; pos < numClubs; pos++)
        {
            // ClubIX maps a standing position to the club's index in the per-club arrays, so all
            // stats are read by ix, not by pos.
            int ix = league.ClubIX[pos];
            int clubID = league.ClubID[ix];
            // Three points for a win and one for a draw: 10 wins and 4 draws give 34. Losses are
            // played minus won minus drawn, so 20 played gives 20-10-4 = 6.
            int points = league.GamesWon[ix] * 3 + league.GamesDrawn[ix];
            int lost = league.GamesPld[ix] - league.GamesWon[ix] - league.GamesDrawn[ix];
            int goalDifference = league.GoalsFor[ix] - league.GoalsAgainst[ix];
            // A positive goal difference gets a plus sign, as in +7; zero and negative values
            // print as they are, 0 and -3.
            string[] values =
            {
                (pos + 1).ToString(), Club.GetName(clubID), league.GamesPld[ix].ToString(), league.GamesWon[ix].ToString(),
                league.GamesDrawn[ix].ToString(), lost.ToString(), league.GoalsFor[ix] + "-" + league.GoalsAgainst[ix],
                (goalDifference > 0 ? "+" : string.Empty) + goalDifference, points.ToString(), LastForm(league.Form[ix])
            };

            // A Row object must exist for each position from 0 to NumClubs minus one.
            Transform row = table.Find("Row" + pos);
            row.gameObject.SetActive(true);
            for (int c = 0; c < Columns.Length; c++)
            {
                row.Find(Columns[c]).GetComponent<Text>().text = values[c];
            }
            row.Find("Highlight").gameObject.SetActive(clubID == userClubID);
            // clubID is a new local on each pass, so each lambda opens its own club.
            SetListener(row.GetComponent<Button>(), () => UI.GetInstance().DrawClubScreen(clubID));
        }

        transform.Find("NoTable").gameObject.SetActive(numClubs == 0);
        transform.Find("NoTable").GetComponent<Text>().text = Translation.GetText("no-fixtures");

        Button fixtures = transform.Find("FixturesBtn").GetComponent<Button>();
        fixtures.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("fixtures");
        SetListener(fixtures, () =>
        {
            // GetMatchdayDate runs when the button is clicked, not when the screen is drawn.
            UI.GetInstance().ChangeScreen(Constants.SCREEN_ID_MATCHDAY_FIXTURES,
                new MatchdayResultsFixturesScreenStackOpts { date = GetMatchdayDate(leagueID) });
        });
    }

    private void DrawLeagueTabs(int leagueID)
    {
        Transform leagues = transform.Find("Leagues");
        HideRows(leagues, "League");
        int associationID = Game.instance.g_LeagueData[leagueID].AssociationID;
        // One tab per league of the same association, in division order. Each tab is found by its
        // league id, so a League<id> object must exist for each league.
        foreach (LeagueData data in Game.instance.g_LeagueData.Values.Where(l => l.AssociationID == associationID).OrderBy(l => l.Division))
        {
            int id = data.LeagueID;
            Transform tab = leagues.Find("League" + id);
            tab.gameObject.SetActive(true);
            tab.Find("Text").GetComponent<Text>().text = data.Name;
            tab.Find("Selected").gameObject.SetActive(id == leagueID);
            // id is a per-pass local, so each tab reopens this screen for its own league.
            SetListener(tab.GetComponent<Button>(), () => UI.GetInstance().ChangeScreen(Constants.SCREEN_ID_LEAGUE, id));
        }
    }

    /// <summary>
    /// The day of the league's latest played fixture, or of its next one before any is played.
    /// </summary>
    private static DateTime GetMatchdayDate(int leagueID)
    {
        DateTime latest = DateTime.MinValue;
        DateTime next = DateTime.MinValue;
        // A fixture with possession[0] not zero counts as played here. latest is overwritten each
        // time, so it ends at the last played set in schedule order, while next keeps only the
        // first unplayed one. With no matching fixtures, both stay MinValue and that date is
        // returned.
        foreach (FixtureSet set in Game.instance.g_season.Schedule.schedule.Sets)
        {
            foreach (Fixture fixture in set.Fixtures)
            {
                if (fixture.competitiontype != CompetitionType.League || fixture.competitionid != leagueID)
                {
                    continue;
                }
                if (fixture.possession[0] != 0)
                {
                    latest = set.Date;
                }
                else if (next == DateTime.MinValue)
                {
                    next = set.Date;
                }
            }
        }
        return (latest != DateTime.MinValue ? latest : next).Date;
    }

    private static string LastForm(string form)
    {
        // Keeps the last five characters, so WWDLWL becomes WDLWL; shorter strings come back
        // unchanged.
        return form.Length > 5 ? form.Substring(form.Length - 5) : form;
    }

    private static void SetListener(Button button, UnityEngine.Events.UnityAction onClick)
    {
        // Clearing first makes a redraw replace the handler instead of adding a second one.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(onClick);
    }

    private static void HideRows(Transform list, string prefix)
    {
        foreach (Transform row in list)
        {
            // Only children whose names start with prefix are hidden; others, such as Header, stay
            // visible.
            if (row.name.StartsWith(prefix))
            {
                row.gameObject.SetActive(false);
            }
        }
    }
}
