using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The draw of a domestic cup round (its ties) or of a continental competition (its groups, drawn
/// a club at a time, or the first knockout ties). compid is the continental competition whose draw
/// is still being shown, -1 when none; pressing Continue finishes it at once.
/// </summary>
public class CupDrawScreen : MonoBehaviour
{
    private const float SECONDS_PER_CLUB = 0.5f;

    public int compid = -1;

    private Coroutine groupDraw;

    public void drawGroupDrawScreen(ContinentalComp comp)
    {
        StopGroupDraw();
        compid = comp.competitionid;
        transform.Find("Title").GetComponent<Text>().text = comp.name + " - " + Translation.GetText("cup-draw");
        DrawButtons();

        transform.Find("Ties").gameObject.SetActive(comp.groups.Count == 0);
        transform.Find("Groups").gameObject.SetActive(comp.groups.Count > 0);
        transform.Find("Status").gameObject.SetActive(false);
        if (comp.groups.Count == 0)
        {
            MatchdayResultsFixturesScreen.DrawFixtures(transform.Find("Ties"), comp.cup.Turn.Count > 0 ? comp.cup.Turn[0].Fixture : new List<Fixture>());
            compid = -1;
            return;
        }

        Transform groups = transform.Find("Groups");
        foreach (Transform group in groups)
        {
            group.gameObject.SetActive(false);
        }
        for (int g = 0; g < comp.groups.Count; g++)
        {
            Transform group = groups.Find("Group" + g);
            group.gameObject.SetActive(true);
            group.Find("Title").GetComponent<Text>().text = ContinentalCompScreen.GetGroupName(g);
            foreach (Transform row in group)
            {
                row.gameObject.SetActive(row.name == "Title");
            }
        }
        groupDraw = StartCoroutine(RevealGroups(comp));
    }

    /// <summary>
    /// Pot by pot, one club into each group in turn.
    /// </summary>
    private IEnumerator RevealGroups(ContinentalComp comp)
    {
        int clubsPerGroup = 0;
        foreach (CupGroup group in comp.groups)
        {
            clubsPerGroup = Mathf.Max(clubsPerGroup, group.clubid.Count);
        }
        for (int pot = 0; pot < clubsPerGroup; pot++)
        {
            for (int g = 0; g < comp.groups.Count; g++)
            {
                if (pot < comp.groups[g].clubid.Count)
                {
                    yield return new WaitForSeconds(SECONDS_PER_CLUB);
                    ShowGroupClub(g, pot, comp.groups[g].clubid[pot]);
                }
            }
        }
        groupDraw = null;
        compid = -1;
    }

    private void ShowGroupClub(int group, int slot, int clubID)
    {
        Transform row = transform.Find("Groups/Group" + group + "/Club" + slot);
        row.gameObject.SetActive(true);
        row.GetComponent<Text>().text = Club.GetName(clubID);
    }

    /// <summary>
    /// Shows every group as drawn and ends the draw.
    /// </summary>
    public void finishContinentalDraw()
    {
        StopGroupDraw();
        ContinentalComp comp;
        if (compid != -1 && Game.instance.g_continentalCompetitions.TryGetValue(compid, out comp))
        {
            for (int g = 0; g < comp.groups.Count; g++)
            {
                for (int slot = 0; slot < comp.groups[g].clubid.Count; slot++)
                {
                    ShowGroupClub(g, slot, comp.groups[g].clubid[slot]);
                }
            }
        }
        compid = -1;
    }

    /// <summary>
    /// drawDone: the cup's latest round has been drawn and its ties are shown; otherwise the clubs
    /// still in the cup wait for the draw.
    /// </summary>
    public void drawCupDrawScreen(Cup cup, bool drawDone)
    {
        StopGroupDraw();
        compid = -1;
        string title = Helpers.getCompetitionName(CompetitionType.Cup, cup.CompetitionID, cup.AssocID);
        if (drawDone && cup.Turn.Count > 0)
        {
            title += " - " + CupScreen.GetRoundName(cup, cup.Turn.Count - 1);
        }
        transform.Find("Title").GetComponent<Text>().text = title + " - " + Translation.GetText("cup-draw");
        DrawButtons();

        transform.Find("Groups").gameObject.SetActive(false);
        transform.Find("Ties").gameObject.SetActive(drawDone);
        transform.Find("Status").gameObject.SetActive(!drawDone);
        if (drawDone)
        {
            MatchdayResultsFixturesScreen.DrawFixtures(transform.Find("Ties"), cup.Turn.Count > 0 ? cup.Turn[cup.Turn.Count - 1].Fixture : new List<Fixture>());
        }
        else
        {
            List<string> clubs = new List<string>();
            foreach (int clubID in cup.InCup)
            {
                clubs.Add(Club.GetName(clubID));
            }
            transform.Find("Status").GetComponent<Text>().text = Translation.GetText("draw-not-made") + " " + string.Join(", ", clubs.ToArray());
        }
    }

    /// <summary>
    /// The top bar is hidden here: Continue goes on with the game, Close back to the overview.
    /// </summary>
    private void DrawButtons()
    {
        Button continueBtn = transform.Find("ContinueBtn").GetComponent<Button>();
        continueBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("continue");
        continueBtn.onClick.RemoveAllListeners();
        continueBtn.onClick.AddListener(() => Game.instance.StartCoroutine(UI.GetInstance().ContinueButtonClick(continueBtn)));

        Button closeBtn = transform.Find("CloseBtn").GetComponent<Button>();
        closeBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("close");
        closeBtn.onClick.RemoveAllListeners();
        closeBtn.onClick.AddListener(() =>
        {
            finishContinentalDraw();
            UI.GetInstance().ChangeScreen(Constants.SCREEN_ID_OVERVIEW, null);
        });
    }

    private void StopGroupDraw()
    {
        if (groupDraw != null)
        {
            StopCoroutine(groupDraw);
            groupDraw = null;
        }
    }
}
