using System.Linq;
using UnityEngine;

/// <summary>
/// The world by country: every country with leagues, and the leagues of the chosen one; a league
/// opens its clubs (the club list), where a club opens its page.
/// </summary>
public class ClubWorldScreen : MonoBehaviour
{
    /// <summary>
    /// Country id 0 is the managed club's country.
    /// </summary>
    public void DrawClubWorldScreen(int countryID)
    {
        if (countryID == 0)
        {
            countryID = Club.GetAssociationID(Game.GetCurrentUserClubID());
        }

        UIRows.SetText(transform, "Title", CountryData.GetName(countryID));
        Transform countries = transform.Find("Countries");
        UIRows.HideRows(countries);
        foreach (int id in Game.instance.g_LeagueData.Values.Select(l => (int)l.AssociationID).Distinct()
            .Where(c => Game.instance.g_CountryData.ContainsKey(c)).OrderBy(c => CountryData.GetName(c)))
        {
            int country = id;
            Transform row = UIRows.ShowRow(countries, "Country" + id);
            UIRows.SetButton(row, CountryData.GetName(id), () => UI.GetInstance().ChangeScreen(Constants.WORLD_SCREEN, country));
            row.Find("Selected").gameObject.SetActive(id == countryID);
        }

        Transform leagues = transform.Find("Leagues");
        UIRows.HideRows(leagues);
        foreach (LeagueData league in Game.instance.g_LeagueData.Values.Where(l => l.AssociationID == countryID).OrderBy(l => l.Division))
        {
            int leagueID = league.LeagueID;
            UIRows.SetButton(UIRows.ShowRow(leagues, "League" + leagueID), league.Name,
                () => UI.GetInstance().ChangeScreen(Constants.SCREEN_ID_SEARCH_CLUB_LIST, leagueID));
        }
    }
}
