using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A domestic cup: every round drawn so far with its ties and results, and the winner once the
/// final is played.
/// </summary>
public class CupScreen : MonoBehaviour
{
    public void drawCupScreen(Cup cup)
    {
        transform.Find("Title").GetComponent<Text>().text = Helpers.getCompetitionName(CompetitionType.Cup, cup.CompetitionID, cup.AssocID);

        bool finished = cup.Turn.Count == cup.NumRounds && cup.InCup.Count == 1;
        transform.Find("Status").GetComponent<Text>().text = finished
            ? Translation.GetText("cup-winner") + ": " + Club.GetName(cup.InCup[0])
            : Translation.GetText("clubs-left") + ": " + cup.InCup.Count;

        Transform rounds = transform.Find("Rounds");
        foreach (Transform round in rounds)
        {
            round.gameObject.SetActive(false);
        }
        for (int t = 0; t < cup.Turn.Count; t++)
        {
            Transform round = rounds.Find("Round" + t);
            round.gameObject.SetActive(true);
            round.Find("Title").GetComponent<Text>().text = GetRoundName(cup, t) + " - " + cup.Turn[t].Date.ToString("ddd dd MMM yyyy");
            MatchdayResultsFixturesScreen.DrawFixtures(round.Find("Fixtures"), cup.Turn[t].Fixture);
        }
    }

    /// <summary>
    /// Final, semi-final and quarter-final by the rounds left after turn; earlier rounds by number.
    /// </summary>
    public static string GetRoundName(Cup cup, int turn)
    {
        switch (cup.NumRounds - turn)
        {
            case 1:
                return Translation.GetText("string-cup-final");
            case 2:
                return Translation.GetText("string-cup-semi-final");
            case 3:
                return Translation.GetText("string-cup-quarter-final");
            default:
                return Translation.TemplateReplace(Translation.GetText("cup-round"), new System.Collections.Generic.Dictionary<string, string> { { "Round", (turn + 1).ToString() } });
        }
    }
}
