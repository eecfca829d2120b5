/*
 * Shows every fixture of one game day, grouped by competition in the order the competitions first
 * appear. drawMatchdayFixtures walks the season's schedule sets once: it keeps the last earlier
 * day for Previous and stops at the first later day for Next, so these are the nearest days only
 * when Sets is in date order. Rows are existing child objects named Competition{i} and Fixture{i};
 * all are hidden before the needed ones are shown and filled. The static DrawFixtures fills one
 * competition's rows and can be called on its own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every fixture of one day, by competition: scores once played, kick-off times before. Previous
/// and Next step to the nearest days with fixtures.
/// </summary>
public class MatchdayResultsFixturesScreen : MonoBehaviour
{
    /// <summary>
    /// Without a date the screen shows today.
    /// </summary>
    public void drawMatchdayFixtures(MatchdayResultsFixturesScreenStackOpts opts)
    {
        // A default DateTime means no date was passed; .Date drops the time so the comparisons
        // below work on whole days.
        DateTime day = opts.date == default(DateTime) ? Game.instance.CurrentDate.Date : opts.date.Date;
        transform.Find("Title").GetComponent<Text>().text = Translation.GetText("fixtures") + " - " + day.ToString("ddd dd MMM yyyy");

        // This list keeps the competitions in first-seen order, because the dictionary's
        // enumeration order is not relied on.
        List<string> competitions = new List<string>();
        Dictionary<string, List<Fixture>> fixtures = new Dictionary<string, List<Fixture>>();
        // MinValue stands for no such day, and SetDayButton hides the button when it gets that
        // value.
        DateTime previous = DateTime.MinValue;
        DateTime next = DateTime.MinValue;
        foreach (FixtureSet set in Game.instance.g_season.Schedule.schedule.Sets)
        {
            if (set.Date.Date < day)
            {
                previous = set.Date.Date;
                continue;
            }
            if (set.Date.Date > day)
            {
                next = set.Date.Date;
                // Sets after the first later day are never read.
                break;
            }
            foreach (Fixture fixture in set.Fixtures)
            {
                string name = Helpers.getCompetitionName(fixture.competitiontype, fixture.competitionid, fixture.countryid);
                if (!fixtures.ContainsKey(name))
                {
                    competitions.Add(name);
                    fixtures[name] = new List<Fixture>();
                }
                fixtures[name].Add(fixture);
            }
        }

        Transform list = transform.Find("Competitions");
        // Hiding every child first means competitions left over from an earlier, fuller day do not
        // stay visible.
        foreach (Transform competition in list)
        {
            competition.gameObject.SetActive(false);
        }
        for (int i = 0; i < competitions.Count; i++)
        {
            Transform competition = list.Find("Competition" + i);
            competition.gameObject.SetActive(true);
            competition.Find("Title").GetComponent<Text>().text = competitions[i];
            DrawFixtures(competition.Find("Fixtures"), fixtures[competitions[i]]);
        }
        // The NoFixtures text shows only when no set matched the day.
        transform.Find("NoFixtures").gameObject.SetActive(competitions.Count == 0);
        transform.Find("NoFixtures").GetComponent<Text>().text = Translation.GetText("no-fixtures");

        SetDayButton("PreviousBtn", "previous", previous);
        SetDayButton("NextBtn", "next", next);
    }

    private void SetDayButton(string path, string textKey, DateTime day)
    {
        Button button = transform.Find(path).GetComponent<Button>();
        button.gameObject.SetActive(day != DateTime.MinValue);
        button.transform.Find("Text").GetComponent<Text>().text = Translation.GetText(textKey);
        // Old listeners are removed so that repeated redraws do not stack handlers. The lambda
        // captures this button's day, so a click redraws this same screen for that day.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => drawMatchdayFixtures(new MatchdayResultsFixturesScreenStackOpts { date = day }));
    }

    /// <summary>
    /// One Fixture{n} row a fixture under list: Home, Score ("v" and the kick-off time until it is
    /// played, then the score and any shoot-out) and Away.
    /// </summary>
    public static void DrawFixtures(Transform list, List<Fixture> fixtures)
    {
        foreach (Transform row in list)
        {
            row.gameObject.SetActive(false);
        }
        for (int i = 0; i < fixtures.Count; i++)
        {
            Fixture fixture = fixtures[i];
            Transform row = list.Find("Fixture" + i);
            row.gameObject.SetActive(true);
            row.Find("Home").GetComponent<Text>().text = Club.GetName(fixture.clubid[0]);
            row.Find("Away").GetComponent<Text>().text = Club.GetName(fixture.clubid[1]);

            string score;
            // A zero home possession is taken to mean the match is not played yet.
            if (fixture.possession[0] == 0)
            {
                score = "v " + fixture.Time.ToString("HH:mm");
            }
            else
            {
                score = fixture.score[0] + "-" + fixture.score[1];
                // The shoot-out is added only when penalties were scored. For example, score 1-1
                // with pens 4-3 gives "1-1", then the penalties-short text and "4-3" in brackets.
                if (fixture.pen[0] + fixture.pen[1] > 0)
                {
                    score += " (" + Translation.GetText("penalties-short") + " " + fixture.pen[0] + "-" + fixture.pen[1] + ")";
                }
            }
            row.Find("Score").GetComponent<Text>().text = score;
        }
    }
}
