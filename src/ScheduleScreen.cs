/*
 * Builds a club's schedule by walking every fixture set of the current season in order and keeping
 * the fixtures that involve the club. Each match fills the next FixtureN row with its date,
 * competition, opponent and home or away, and a result cell. GetResultText works the result out
 * from the club's side.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A club's fixtures of the season in date order: results for those played, kick-off times for
/// the rest.
/// </summary>
public class ScheduleScreen : MonoBehaviour
{
    /// <summary>
    /// Club id 0 is the managed club.
    /// </summary>
    public void drawScheduleScreen(int clubID)
    {
        if (clubID == 0)
        {
            // Resolves the managed club before the title and fixture filter use the id.
            clubID = Game.GetCurrentUserClubID();
        }

        transform.Find("Title").GetComponent<Text>().text = Club.GetName(clubID) + " - " + Translation.GetText("schedule");

        Transform list = transform.Find("Fixtures");
        // Hides every row first, so rows left over from a club with more fixtures don't stay on
        // screen.
        foreach (Transform row in list)
        {
            row.gameObject.SetActive(false);
        }

        int count = 0;
        foreach (FixtureSet set in Game.instance.g_season.Schedule.schedule.Sets)
        {
            foreach (Fixture fixture in set.Fixtures)
            {
                if (!Fixture.IsFixtureForClub(fixture, clubID))
                {
                    continue;
                }

                // clubid[0] is the home club, so the club's side index is 0 at home and 1 away;
                // the opponent is at the other index.
                bool home = fixture.clubid[0] == clubID;
                // Rows are used in order Fixture0, Fixture1, …, so one row must exist for each of
                // the club's fixtures.
                Transform row = list.Find("Fixture" + count++);
                row.gameObject.SetActive(true);
                row.Find("Date").GetComponent<Text>().text = set.Date.ToString("ddd dd MMM yyyy");
                row.Find("Competition").GetComponent<Text>().text = Helpers.getCompetitionName(fixture.competitiontype, fixture.competitionid, fixture.countryid);
                row.Find("Opponent").GetComponent<Text>().text = Club.GetName(fixture.clubid[home ? 1 : 0])
                    + " (" + Translation.GetText(home ? "home" : "away") + ")";
                row.Find("Result").GetComponent<Text>().text = GetResultText(fixture, home ? 0 : 1, set.Date.ToString("HH:mm"));
            }
        }

        // The no-fixtures label shows only when no row was filled.
        transform.Find("NoFixtures").gameObject.SetActive(count == 0);
        transform.Find("NoFixtures").GetComponent<Text>().text = Translation.GetText("no-fixtures");
    }

    /// <summary>
    /// W, D or L and the score with the club's goals first (and a shoot-out's), or the kick-off
    /// time while unplayed.
    /// </summary>
    private static string GetResultText(Fixture fixture, int side, string kickOff)
    {
        // A fixture whose possession[0] is 0 counts as unplayed and shows only its kick-off time.
        if (fixture.possession[0] == 0)
        {
            return kickOff;
        }

        int own = fixture.score[side];
        int other = fixture.score[1 - side];
        // Any penalty goals mark a shoot-out, and then the penalties decide W/D/L. Example: side
        // 0, score {1,1}, pen {4,5} gives own 4 and other 5, so "l 1-1" followed by the short
        // penalties text and "4-5".
        bool shootOut = fixture.pen[0] + fixture.pen[1] > 0;
        int ownDecider = shootOut ? fixture.pen[side] : own;
        int otherDecider = shootOut ? fixture.pen[1 - side] : other;
        string outcome = ownDecider > otherDecider ? "w" : ownDecider == otherDecider ? "d" : "l";
        // The score is always written with the club's goals first. Example: away side 1 with score
        // {2,1} gives own 1 and other 2, so "l 1-2".
        string text = Translation.GetText(outcome) + " " + own + "-" + other;
        if (shootOut)
        {
            text += " (" + Translation.GetText("penalties-short") + " " + fixture.pen[side] + "-" + fixture.pen[1 - side] + ")";
        }
        return text;
    }
}
