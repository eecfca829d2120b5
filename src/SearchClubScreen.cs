/*
 * Runs a club search screen. Update polls the input field every frame, and once the text has
 * changed and has at least three characters it starts the Search coroutine unless one is already
 * running. Search runs GetResults through a CielaSpike async coroutine, which reads the input on
 * the Unity thread and filters g_ClubData into the results field on a background thread.
 * drawSearchResults then builds up to 30 clickable rows. The static flags searched, searching and
 * searchChanged carry state between frames, and resetSearch and resetInput return the screen to
 * its empty input view.
 */
using System.Linq;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;
using CielaSpike;
using System.Collections.Generic;

public class SearchClubScreen : MonoBehaviour
{
    static Dictionary<int, LeagueData> leagueList = new Dictionary<int, LeagueData>();
    static Dictionary<int, CountryData> nationalityList = new Dictionary<int, CountryData>();
    /// <summary>
    /// PopulateClubs fills this with every entry of g_ClubData.
    /// </summary>
    static Dictionary<int, Club> clubList = new Dictionary<int, Club>();
    public static int clubID = 0;
    /// <summary>
    /// resetSearch clears this together with clubID.
    /// </summary>
    public static int[] selectedAmount = new int[10];
    public static bool searched = false;
    /// <summary>
    /// True while a Search coroutine runs; Update starts no new search in the meantime.
    /// </summary>
    public static bool searching = false;
    /// <summary>
    /// Stays true until a search can start. Text typed during a running search is therefore
    /// searched once that search ends.
    /// </summary>
    public static bool searchChanged = false;
    /// <summary>
    /// The last input text Update has seen, compared each frame to detect edits.
    /// </summary>
    protected string searchTerm = string.Empty;

    Dictionary<int, Club> results = new Dictionary<int, Club>();

	void Update()
	{

        GameObject screen = UI.screens[Constants.CLUB_SEARCH_SCREEN];
        GameObject container = screen.transform.Find("Container").gameObject;

        if (container.transform.Find("InputField").gameObject.GetComponent<InputField>().text != searchTerm)
        {
            searchChanged = true;
        }

        if (searchChanged)
        {
            searchTerm = container.transform.Find("InputField").gameObject.GetComponent<InputField>().text;
            // Three or more characters are needed, so "ab" starts nothing while "abc" does.
            if (container.transform.Find("InputField").gameObject.GetComponent<InputField>().text.Length > 2 && !searching)
            {
                StartCoroutine(Search());
                searched = true;
                searchChanged = false;
            }
        }

        // An empty field resets the screen and clears the input on every frame it stays empty.
        if (searchTerm == string.Empty && container.transform.Find("InputField").gameObject.GetComponent<InputField>().text.Length == 0)
        {
            resetSearch();
            resetInput();
        }
        else if (searched && searchTerm.Length < 3)
        {
            // Cutting the term below three characters after a search hides the results once,
            // because searched is cleared here.
            searched = false;
            resetSearch();
        }
    }

    /// <summary>
    /// Calls PopulateClubs twice, first with the association of the first managed club and then
    /// with that of the current user's club. Each call copies every club into clubList. The screen
    /// finishes with the results hidden and the input empty.
    /// </summary>
    public void drawSearchClubScreen()
    {

        PopulateClubs(Game.instance.ManagedClub[0].AssociationID);

        GameObject gameCanvas = GameObject.Find("OverlayCanvas");
        GameObject searchScreen = UI.screens[Constants.CLUB_SEARCH_SCREEN];
        GameObject container = searchScreen.transform.Find("Container").gameObject;

        container.transform.Find("TitlePanel/Text").GetComponent<Text>().text = Translation.GetText("club") + " " + Translation.GetText("search");

        Toast toaster = GameObject.Find("Toast").GetComponent<Toast>();

        searchScreen.transform.Find("ResetBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            resetSearch();
        });

        searchScreen.transform.Find("SearchBtn/Text").GetComponent<Text>().text = Translation.GetText("search");
        searchScreen.transform.Find("ResetBtn/Text").GetComponent<Text>().text = Translation.GetText("reset");

        container.transform.Find("InputField/Placeholder").GetComponentInChildren<Text>().text = Translation.GetText("enter-text");

        PopulateClubs(Game.instance.ManagedClub[Game.instance.g_currUser].AssociationID);

        resetSearch();
        resetInput();
    }

    /// <summary>
    /// Rebuilds clubList from g_ClubData, keyed by the same ids.
    /// </summary>
    public static void PopulateClubs(int associd)
    {
        clubList.Clear();
        foreach (int i in Game.instance.g_ClubData.Keys)
        {
            Club loop = Game.instance.g_ClubData[i];
            clubList.Add(i, loop);
        }

        GameObject gameCanvas = UI.screens[Constants.CLUB_SEARCH_SCREEN];
    }

    /// <summary>
    /// Finds the screen by its child name searchClubScreen under the game canvas. Clears clubID and
    /// selectedAmount, enables the search button again, and shows the input container with the
    /// results panel hidden.
    /// </summary>
    public static void resetSearch()
    {

        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchScreen = gameCanvas.transform.Find("searchClubScreen").gameObject;

        searchScreen.transform.Find("SearchResults/TitlePanel/Text").GetComponent<Text>().text = Translation.GetText("club") + " " + Translation.GetText("search");

        GameObject container = searchScreen.transform.Find("Container").gameObject;
        GameObject results = searchScreen.transform.Find("SearchResults").gameObject;

        searchScreen.transform.Find("SearchBtn").GetComponent<Button>().interactable = true;

        clubID = 0;
        Array.Clear(selectedAmount, 0, selectedAmount.Length);

        container.SetActive(true);
        results.SetActive(false);
    }

    public static void resetInput()
    {

        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchScreen = gameCanvas.transform.Find("searchClubScreen").gameObject;

        GameObject inputFieldObj = searchScreen.transform.Find("Container/InputField").gameObject;

        // Once the text is cleared, Update sees an empty term on the next frame and resets the
        // screen.
        inputFieldObj.GetComponent<InputField>().text = string.Empty;
    }

    /// <summary>
    /// Swaps the search button image for a spinner, clears results, and waits for GetResults to
    /// finish on its task. It then draws the results and restores the button.
    /// </summary>
    public IEnumerator Search()
    {
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchScreen = gameCanvas.transform.Find("searchClubScreen").gameObject;

        searching = true;
        searchScreen.transform.Find("SearchBtn/Image").gameObject.SetActive(false);
        searchScreen.transform.Find("SearchBtn/LoadSpin").gameObject.SetActive(true);

        // Cleared first, so results stays empty if the first filter in GetResults throws.
        results.Clear();

        Task task;
        this.StartCoroutineAsync(GetResults(), out task);
        yield return task.Wait();

        drawSearchResults(results);

        searchScreen.transform.Find("SearchBtn/LoadSpin").gameObject.SetActive(false);
        searchScreen.transform.Find("SearchBtn/Image").gameObject.SetActive(true);
        searching = false;
    }

    IEnumerator GetResults()
    {
        Game game = Game.instance;
        // The coroutine starts on a background thread. Game.instance is captured there, then
        // JumpToUnity moves to the main thread because Unity objects such as the input field and
        // spinner may only be touched there.
        yield return Ninja.JumpToUnity;

        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchScreen = gameCanvas.transform.Find("searchClubScreen").gameObject;

        GameObject container = searchScreen.transform.Find("Container").gameObject;

        searchScreen.transform.Find("SearchBtn/LoadSpin").gameObject.SetActive(true);

        GameObject ClubNameSearch = container.transform.Find("InputField").gameObject;
        string searchString = ClubNameSearch.GetComponent<InputField>().text.ToLower();

        // Returns to the background thread for the filtering.
        yield return Ninja.JumpBack;

        Dictionary<int, Club> club = game.g_ClubData;

        // Any exception is swallowed and results keeps its last value: empty if the first filter
        // fails, or every existing club if the name filter fails.
        try
        {
            // Keeps only ids for which Club.Exists holds, before narrowing by name.
            results = club.Where(kvp => Club.Exists(kvp.Key)).ToDictionary(i => i.Key, i => i.Value);

            searchString = Helpers.RemoveDiacritics( searchString );
            if (searchString != string.Empty)
            {
                // Both sides are lowercased and passed through Helpers.RemoveDiacritics, so the
                // match ignores case and finds the term anywhere in the name. Clubs with a null
                // name are skipped.
                results = results.Where(kvp => kvp.Value.Name != null && Helpers.RemoveDiacritics(kvp.Value.Name).ToLower().Contains(searchString)).ToDictionary(i => i.Key, i => i.Value);
            }
        }
        catch (Exception)
        {
        }

        yield return null;
    }

    static void drawSearchResults(Dictionary<int, Club> results)
    {

        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchScreen = gameCanvas.transform.Find("searchClubScreen").gameObject;

        GameObject container = searchScreen.transform.Find("Container").gameObject;
        GameObject searchResults = searchScreen.transform.Find("SearchResults").gameObject;

        GameObject resGrid = searchResults.transform.Find("ResultsContainer/ScrollView/Panel").gameObject;
        GameObject header = searchResults.transform.Find("Header").gameObject;
        GameObject resultsRow = resGrid.transform.Find("ClubRow").gameObject;
        GameObject noResultsRow = resGrid.transform.Find("NoClubRow").gameObject;

        header.transform.Find("ClubName").GetComponent<Text>().text = Translation.GetText("Squad-Club");
        header.transform.Find("ClubNation").GetComponent<Text>().text = Translation.GetText("nation");
        header.transform.Find("ClubLeague").GetComponent<Text>().text = Translation.GetText("league");

        noResultsRow.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("gn-No-Results");

        // Removes rows left from the previous search. Every child past the first two is destroyed,
        // starting from the last.
        for (int i = resGrid.transform.childCount, j = 2; i > j; i--)
        {
            GameObject row = resGrid.transform.GetChild(i - 1).gameObject;
            Destroy(row);
        }

        searchResults.SetActive(true);

        // At most 30 rows are shown, so 45 matches give 30 and 12 give 12.
        int maxResults = 30;
        int numResults = results.Count;

        if (maxResults > numResults)
        {
            maxResults = numResults;
        }

        int numShown = 0;

        if (maxResults > 0)
        {
            noResultsRow.SetActive(false);

            foreach (KeyValuePair<int, Club> entry in results)
            {
                if (maxResults <= numShown)
                {
                    break;
                }

                Club club = entry.Value;
                int clubID = entry.Key;

                int temp = 0;
                // Clubs whose name parses as an integer are skipped and not counted, so the loop
                // moves on until maxResults rows are shown. For example, 12 matches of which 2
                // have numeric names show 10 rows.
                if (int.TryParse(Club.GetName(clubID), out temp))
                {
                    continue;
                }

                GameObject row = GameObject.Instantiate(resultsRow);

                row.transform.SetParent(resGrid.transform);
                row.transform.localScale = resultsRow.transform.localScale;

                row.SetActive(true);

                //Current Date
                DateTime today = Game.instance.CurrentDate;

                // nationID holds the club's league data id, which gives the league column its
                // name.
                int nationID = Club.GetLeagueDataId((short)clubID);

                row.transform.Find("ClubName").GetComponent<Text>().text = Club.GetName(clubID);
                row.transform.Find("ClubLeague").GetComponent<Text>().text = LeagueData.GetName(nationID);
                row.transform.Find("ClubNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(Club.GetCountryDataID(clubID)));

                string clubImageFileName = Game.instance.g_ClubData[clubID].LogoFilename;

                // Loads the logo asynchronously on Game.instance into the row's ClubImage, using
                // cachedClubImages as its cache.
                Game.instance.StartCoroutine(
                    Game.instance.LoadImage(
                        Helpers.GetClubImageUrl(clubImageFileName),
                        clubImageFileName,
                        row.transform.Find("ClubImage").GetComponent<Image>(),
                        Game.instance.cachedClubImages,
                        "SM2018_club_image_cache",
                        "https://images.example/images/logos/clubs/"
                    )
                );

                // The lambda captures the loop-local clubID, which hides the static field, so each
                // row opens its own club.
                row.GetComponent<Button>().onClick.AddListener(() =>
                {
                    UI.GetInstance().DrawClubScreen(clubID);
                });

                numShown += 1;
            }

            // If none of the results are not CPU generated clubs
            if (numShown == 0)
            {
                noResultsRow.SetActive(true);
            }
        }
        else
        {
            noResultsRow.SetActive(true);
        }
    }

}
