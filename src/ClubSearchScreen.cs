/*
 * Drives a player search screen. Static setters, called from the option modals, store each chosen
 * filter in static fields, relabel that option's button and mark its slot in selectedAmount.
 * drawClubSearchScreen wires the option, search and reset buttons, then calls resetSearch, which
 * puts every filter back to its default. The search button starts search(), which runs getResults
 * as a Thread Ninja task; getResults hops to the Unity thread for UI reads and value checks and
 * narrows the game's player dictionary one filter at a time into results. drawSearchResults then
 * builds up to 30 rows named by player id, and the header sort methods reorder those rows in place
 * using one shared direction toggle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CielaSpike;

public class ClubSearchScreen : MonoBehaviour {

    /// <summary>
    /// Holds the chosen position's display name, not a number; getResults compares it with position
    /// strings, and both empty and the translated "any" mean no position filter.
    /// </summary>
    public static string positionID = string.Empty;
    /// <summary>
    /// Each of these IDs is 0 for no filter, and getResults tests it against zero before filtering;
    /// roleID is used as a bit mask against the player's position value.
    /// </summary>
    public static int roleID = 0;
    public static int natID = 0;
    public static int countryID = 0;
    public static int leagueID = 0;
    public static int clubID = 0;
    /// <summary>
    /// Inclusive rating bounds, applied only once SetRatingToSearch has set selectedAmount[6];
    /// resetSearch restores 61 and 99.
    /// </summary>
    public static int minRating = 61;
    public static int maxRating = 99;
    /// <summary>
    /// minAge is always applied as a lower bound, while a maxAge of 35 means no upper bound, which
    /// matches the "+" that SetAgeToSearch adds at 35.
    /// </summary>
    public static int minAge = 15;
    public static int maxAge = 35;
    /// <summary>
    /// Value bounds are kept in thousands: SetValueToSearch divides by 1000 and getResults
    /// multiplies back, and a maxVal of 99999 means no upper bound.
    /// </summary>
    public static int minVal = 0;
    public static int maxVal = 99999;
    /// <summary>
    /// Values 1 to 4 pick a case in the switch in getResults; 0, or any other value, adds no
    /// transfer filter.
    /// </summary>
    public static int transferStatus = 0;
    /// <summary>
    /// One slot per option: 0 position, 1 role, 2 nationality, 3 country, 4 league, 5 club, 6
    /// rating, 7 age, 8 value, 9 transfer status. The search button needs the slots to sum to 2 or
    /// more, or some name text, and slot 6 also switches the rating filter on.
    /// </summary>
    public static int[] selectedAmount = new int[10];
    /// <summary>
    /// True for the whole run of search(); the search button ignores clicks while it is set, so
    /// only one search runs at a time.
    /// </summary>
    public static bool searching = false;

    /// <summary>
    /// The leagues of the association last passed to PopulateLeagues, and the clubs of that
    /// association's first league; the league and club modals are handed these dictionaries.
    /// </summary>
    private static Dictionary<int, LeagueData> leagueList = new Dictionary<int, LeagueData>();
    private static Dictionary<int, Club> clubList = new Dictionary<int, Club>();
    /// <summary>
    /// Filled by getResults on the worker task and read by search() only after the task has
    /// finished.
    /// </summary>
    private Dictionary<int, PlayerData> results = new Dictionary<int, PlayerData>();
    private static Dictionary<int, CountryData> nationalityList;
    private List<int> playersAlreadyAdded;
    /// <summary>
    /// Sort direction shared by both sort methods and flipped on every header click; it starts at
    /// 1, so the first click sorts descending.
    /// </summary>
    private static int multiplyer = 1;

    /// <summary>
    /// Wires each option button to its modal and sets up the search and reset buttons and captions.
    /// It fills the league and club lists before any country is chosen, so the club modal has
    /// entries from the start.
    /// </summary>
    public void drawClubSearchScreen()
    {
        PopulateLeagues(Game.instance.ManagedClub[0].AssociationID);

        GameObject overlayCanvas = GameObject.Find("OverlayCanvas");
        GameObject playersearchcreate = UI.screens[screens.PLAYERSEARCH];
        GameObject container = playersearchcreate.transform.Find("Container").gameObject;

        container.transform.Find("TitlePanel/Text").GetComponent<Text>().text = Translation.GetText("player-search");

        Toast toast = GameObject.Find("Toast").GetComponent<Toast>();
        playersearchcreate.transform.Find("SearchBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // A search needs either selections summing to at least 2 or some name text. Example: a
            // role alone gives 1 and shows the toast; a role plus a nationality gives 2, and a
            // country alone also gives 2 because it counts double.
            if (selectedAmount.Sum() >= 2 || container.transform.Find("InputField").gameObject.GetComponent<InputField>().text != string.Empty)
            {
                // While a search is running, further clicks do nothing, not even the toast.
                if (!searching)
                {
                    StartCoroutine(search());
                }
            }
            else
            {
                if (!searching)
                {
                    toast.ShowToast(Translation.GetText("select-search-options"));
                }
            }
        });

        playersearchcreate.transform.Find("ResetBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            resetSearch();
        });

        playersearchcreate.transform.Find("SearchBtn/Text").GetComponent<Text>().text = Translation.GetText("search");
        playersearchcreate.transform.Find("ResetBtn/Text").GetComponent<Text>().text = Translation.GetText("reset");

        // Apply event handlers to all search button options
        Button[] playerSearchOptions = container.transform.Find("Panel").GetComponentsInChildren<Button>(true);
        foreach (Button button in playerSearchOptions)
        {
            // Clearing first keeps handlers from stacking when this method runs again; the true
            // flag also reaches buttons on inactive panels.
            button.onClick.RemoveAllListeners();
        }
        container.transform.Find("Panel/PositionSearch/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            ModalController.Instance().ShowPlayerPosModal();
        });

        container.transform.Find("Panel/RoleSearch/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            ModalController.Instance().ShowPlayerRolesModal();
        });

        container.transform.Find("Panel/NationalitySearch/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            ModalController.Instance().ShowPlayerNatModal();
        });

        container.transform.Find("Panel/CountrySearch/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            ModalController.Instance().ShowCountryModal();
        });

        container.transform.Find("Panel/LeagueSearch/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The modal is handed leagueList as PopulateLeagues last filled it, which is the
            // chosen country's leagues once a country is set.
            ModalController.Instance().ShowLeaguesModal(leagueList);
        });

        container.transform.Find("Panel/ClubSearch/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            ModalController.Instance().ShowClubsModal(clubList);
        });

        container.transform.Find("Panel/RatingSearch/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Passes the current bounds, which are the defaults 61 and 99 right after resetSearch.
            ModalController.Instance().ShowPlayerRatingModal(minRating, maxRating);
        });

        container.transform.Find("Panel/AgeSearch/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            ModalController.Instance().ShowPlayerAgeModal(minAge, maxAge);
        });

        container.transform.Find("Panel/TransferStatusSearch/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            ModalController.Instance().ShowTransferStatusModal();
        });

        container.transform.Find("Panel/ValueSearch/Button").GetComponent<Button>().onClick.AddListener(() =>
        {
            ModalController.Instance().ShowPlayerValueModal(minVal, maxVal);
        });

        //Pre set text to default search terms.
        container.transform.Find("Panel/LeagueSearch/Button").GetComponent<Button>().interactable = false;
        // These set the option captions. The button captions beneath them are set to any by
        // resetSearch at the end, and the league button stays disabled until SetCountryToSearch
        // enables it.
        container.transform.Find("Panel/PositionSearch/Text").GetComponent<Text>().text = Translation.GetText("position");
        container.transform.Find("Panel/NationalitySearch/Text").GetComponent<Text>().text = Translation.GetText("nationality");
        container.transform.Find("Panel/CountrySearch/Text").GetComponent<Text>().text = Translation.GetText("country");
        container.transform.Find("Panel/LeagueSearch/Text").GetComponent<Text>().text = Translation.GetText("league");
        container.transform.Find("Panel/AgeSearch/Text").GetComponent<Text>().text = Translation.GetText("Squad-Age");
        container.transform.Find("Panel/TransferStatusSearch/Text").GetComponent<Text>().text = Translation.GetText("transfer-status");
        container.transform.Find("Panel/ValueSearch/Text").GetComponent<Text>().text = Translation.GetText("Squad-Value");

        container.transform.Find("InputField/Placeholder").GetComponentInChildren<Text>().text = Translation.GetText("enter-text");

        // PopulateLeagues fills leagueList and clubList for the current user's club association
        // and sets leagueID. resetSearch then puts the IDs and labels back to any but leaves both
        // lists filled.
        PopulateLeagues(Game.instance.ManagedClub[Game.instance.g_currUser].AssociationID);
        resetSearch();

    }

    public static void SetPositionToSearch(int position, string positionName)
    {
        GameObject playersearchcreate = UI.screens[screens.PLAYERSEARCH];
        playersearchcreate.transform.Find("Container/Panel/PositionSearch/Button/Text").GetComponent<Text>().text = positionName;
        positionID = positionName;

        // The int argument plays no part; the slot is decided from the label text, so choosing the
        // translated "any" clears slot 0 and the option stops counting toward the two needed to
        // search.
        if (playersearchcreate.transform.Find("Container/Panel/PositionSearch/Button/Text").GetComponent<Text>().text != Translation.GetText("any"))
        {
            selectedAmount[0] = 1;
        }
        else
        {
            selectedAmount[0] = 0;
        }
    }
    /// <summary>
    /// Each setter from here on relabels its button, stores the value and marks its slot with 1,
    /// except where noted.
    /// </summary>
    public static void SetRoleToSearch(int role, string roleName)
    {
        GameObject playersearchcreate = UI.screens[screens.PLAYERSEARCH];
        playersearchcreate.transform.Find("Container/Panel/RoleSearch/Button/Text").GetComponent<Text>().text = roleName;
        roleID = role;
        selectedAmount[1] = 1;
    }
    public static void SetNatToSearch(int associd, string countryName)
    {
        GameObject playersearchcreate = UI.screens[screens.PLAYERSEARCH];
        playersearchcreate.transform.Find("Container/Panel/NationalitySearch/Button/Text").GetComponent<Text>().text = countryName;
        natID = associd;
        selectedAmount[2] = 1;
    }
    public static void SetCountryToSearch(int associd, string countryName)
    {
        GameObject playersearchcreate = UI.screens[screens.PLAYERSEARCH];
        countryID = associd;
        // Country counts 2 in selectedAmount, so a country on its own is enough to allow a search.
        // Choosing a country also enables the league button, over the country's leagues.
        selectedAmount[3] = 2;
        // PopulateLeagues refills leagueList and clubList for this country, writes its name on the
        // country button and sets leagueID to the first league. The two lines after it reset
        // league and club to 0, so the search is by country alone until a league or club is
        // picked.
        PopulateLeagues(associd);
        leagueID = 0;
        clubID = 0;
        playersearchcreate.transform.Find("Container/Panel/LeagueSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("any");
        playersearchcreate.transform.Find("Container/Panel/LeagueSearch/Button").GetComponent<Button>().interactable = true;
    }
    public static void SetLeagueIdToSearch(int leagueId, string leagueName)
    {
        GameObject playersearchcreate = UI.screens[screens.PLAYERSEARCH];
        playersearchcreate.transform.Find("Container/Panel/LeagueSearch/Button/Text").GetComponent<Text>().text = leagueName;
        leagueID = leagueId;
        selectedAmount[4] = 1;
    }
    public static void SetClubIdToSearch(int clubId, string clubName)
    {
        GameObject playersearchcreate = UI.screens[screens.PLAYERSEARCH];
        playersearchcreate.transform.Find("Container/Panel/ClubSearch/Button/Text").GetComponent<Text>().text = clubName;
        clubID = clubId;
        selectedAmount[5] = 1;
    }
    public static void SetRatingToSearch(int minRat, int maxRat)
    {
        GameObject playersearchcreate = UI.screens[screens.PLAYERSEARCH];
        // A single number when both ends match, otherwise "min-max"; for example 70 and 85 give
        // "70-85".
        playersearchcreate.transform.Find("Container/Panel/RatingSearch/Button/Text").GetComponent<Text>().text = minRat == maxRat ? minRat.ToString() : minRat.ToString() + "-" + maxRat.ToString();
        minRating = minRat;
        maxRating = maxRat;
        selectedAmount[6] = 1;
    }
    public static void SetAgeToSearch(int minA, int maxA)
    {
        GameObject playersearchcreate = UI.screens[screens.PLAYERSEARCH];
        playersearchcreate.transform.Find("Container/Panel/AgeSearch/Button/Text").GetComponent<Text>().text = minA == maxA ? minA.ToString() : minA.ToString() + "-" + maxA.ToString();
        // 35 is the open top of the age range, matching the maxAge test in getResults; for example
        // 20 and 35 give "20-35+".
        if (minA == 35 || maxA == 35)
        {
            playersearchcreate.transform.Find("Container/Panel/AgeSearch/Button/Text").GetComponent<Text>().text += "+";
        }
        minAge = minA;
        maxAge = maxA;
        selectedAmount[7] = 1;
    }
    public static void SetValueToSearch(int minA, int maxA)
    {
        GameObject playersearchcreate = UI.screens[screens.PLAYERSEARCH];
        // The label is built from the raw amounts, before they are reduced to thousands below.
        playersearchcreate.transform.Find("Container/Panel/ValueSearch/Button/Text").GetComponent<Text>().text = minA == maxA ? 
            Helpers.GetValueText(minA, true) : 
            Helpers.GetValueText(minA, true) + "-" + Helpers.GetValueText(maxA, true);
        // 99999 thousand is the open top of the value range, so the label gains a "+".
        if (minA / 1000 == 99999 || maxA / 1000 == 99999)
        {
            playersearchcreate.transform.Find("Container/Panel/ValueSearch/Button/Text").GetComponent<Text>().text += "+";
        }
        // Integer division by 1000: for example 250000 becomes 250 and is later tested as at least
        // 250000, while 1500 becomes 1 and is tested as 1000.
        minVal = minA/1000;
        maxVal = maxA/1000;
        selectedAmount[8] = 1;
    }
    public static void SetTransferStatusToSearch(int status)
    {
        GameObject playersearchcreate = UI.screens[screens.PLAYERSEARCH];

        // Status 0 clears slot 9, so "any" does not count toward a search, while 1 to 4 set it. A
        // status outside 0 to 4 leaves the label and slot unchanged but is still stored, and
        // getResults then applies no transfer filter.
        if (status == 0)
        {
            playersearchcreate.transform.Find("Container/Panel/TransferStatusSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("any");
            selectedAmount[9] = 0;
        }
        else if (status == 1)
        {
            playersearchcreate.transform.Find("Container/Panel/TransferStatusSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("not-listed");
            selectedAmount[9] = 1;
        }
        else if (status == 2)
        {
            playersearchcreate.transform.Find("Container/Panel/TransferStatusSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("transfer-listed");
            selectedAmount[9] = 1;
        }
        else if (status == 3)
        {
            playersearchcreate.transform.Find("Container/Panel/TransferStatusSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("loan-listed");
            selectedAmount[9] = 1;
        }
        else if (status == 4)
        {
            playersearchcreate.transform.Find("Container/Panel/TransferStatusSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("free-agent");
            selectedAmount[9] = 1;
        }
        
        transferStatus = status; 
    }

    /// <summary>
    /// Collects every league in g_LeagueData whose AssociationID matches, writes the country name
    /// and the first league's name on their buttons, fills clubList from that league and sets
    /// leagueID to it. First() needs at least one matching league, and "first" follows
    /// g_LeagueData's enumeration order.
    /// </summary>
    public static void PopulateLeagues(int associd)
    {
        // Cleared first because Add would throw on a league ID left over from the previous
        // association.
        leagueList.Clear();
        foreach (int id in Game.instance.g_LeagueData.Keys)
        {
            LeagueData league = Game.instance.g_LeagueData[id];
            if (league.AssociationID == associd)
            {
                leagueList.Add(id, league);
            }
        }
        GameObject playersearchcreate = UI.screens[screens.PLAYERSEARCH];
        playersearchcreate.transform.Find("Container/Panel/CountrySearch/Button/Text").GetComponent<Text>().text =
            CountryData.GetName(associd);
        playersearchcreate.transform.Find("Container/Panel/LeagueSearch/Button/Text").GetComponent<Text>().text =
            leagueList.First().Value.Name;
        PopulateClubs(leagueList.First().Value);
        leagueID = leagueList.First().Value.LeagueID;
    }

    /// <summary>
    /// Replaces clubList with the clubs whose IDs the league lists, looked up in g_ClubData. An ID
    /// missing there makes the indexer throw, and an ID listed twice makes Add throw.
    /// </summary>
    public static void PopulateClubs(LeagueData league)
    {
        clubList.Clear();
        foreach (int id in league.ClubIDs)
        {
            Club club = Game.instance.g_ClubData[id];
            clubList.Add(id, club);
        }
        GameObject playersearchcreate = UI.screens[screens.PLAYERSEARCH];
        playersearchcreate.transform.Find("Container/Panel/ClubSearch/Button/Text").GetComponent<Text>().text = "Any";
    }

    /// <summary>
    /// Shows the spinner, runs getResults as a background task, waits for it and then draws
    /// results. The wait is yielded inside a Unity coroutine, so the UI keeps updating while the
    /// filters run.
    /// </summary>
    public IEnumerator search()
    {
        // Set before any yield, so a click arriving while this search runs is ignored by the
        // button handler.
        searching = true;
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchScreen = gameCanvas.transform.Find("searchScreen").gameObject;
        GameObject searchButton = searchScreen.transform.Find("SearchBtn/Image").gameObject;
        GameObject searchSpinner = searchScreen.transform.Find("SearchBtn/LoadSpin").gameObject;

        // The button image is swapped for the spinner until the draw finishes; both are restored
        // afterwards.
        searchButton.SetActive(false);
        searchSpinner.SetActive(true);

        results.Clear();
        Task t;
        // StartCoroutineAsync starts getResults off the Unity thread and hands back its Task;
        // yielding t.Wait() resumes this coroutine once the task completes.
        this.StartCoroutineAsync(getResults(), out t);
        yield return t.Wait();

        // drawSearchResults creates and changes GameObjects, so it runs here after the task ends,
        // not inside it.
        drawSearchResults(results);
        searchSpinner.SetActive(false);
        searchButton.SetActive(true);

        searching = false;
        yield break;
    }

    /// <summary>
    /// Builds results through successive filters, each replacing the dictionary with a filtered
    /// copy. It starts on a worker thread, jumps to the Unity thread for the input field and
    /// spinner and again for the value filters, and jumps back for the rest.
    /// </summary>
    private IEnumerator getResults()
    {
        // Game.instance is read once, before the first jump, and reused by the filters below.
        Game game = Game.instance;
        // Unity objects may only be touched on the main thread, so the scene lookups and input
        // read below run after this jump.
        yield return Ninja.JumpToUnity;

        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchScreen = gameCanvas.transform.Find("searchScreen").gameObject;
        GameObject container = searchScreen.transform.Find("Container").gameObject;
        searchScreen.transform.Find("SearchBtn/LoadSpin").gameObject.SetActive(true);
        GameObject searchInput = container.transform.Find("InputField").gameObject;

        int[] positions = Constants.GetAllPlayerPositions();
        string searchString = searchInput.GetComponent<InputField>().text.ToLower();

        // Back on the worker thread for the player filters.
        yield return Ninja.JumpBack;

        // players is g_PlayerData itself; it stays unchanged because every filter builds a new
        // dictionary with ToDictionary.
        Dictionary<int, PlayerData> players = game.g_PlayerData;

        // The starting set: players accepted by PlayerData.PlayerExists whose Status is not 1.
        results = players.Where(kvp => PlayerData.PlayerExists(kvp.Key) && kvp.Value.Status != 1)
        .ToDictionary(i => i.Key, i => i.Value);

        // Name search
        searchString = Helpers.RemoveDiacritics(searchString);
        // The text was lowered and stripped of diacritics, and each name is treated the same way
        // before comparing. A player matches on forename, surname or "forename surname"; for
        // example "john s" can only match through the joined form. Players with a null forename or
        // surname are dropped whenever text is given.
        if (searchString != string.Empty)
        {
            results = results.Where(kvp => kvp.Value.Forename != null && kvp.Value.Surname != null && (
            Helpers.RemoveDiacritics(kvp.Value.Forename).ToLower().Contains(searchString) ||
            Helpers.RemoveDiacritics(kvp.Value.Surname).ToLower().Contains(searchString) ||
            Helpers.RemoveDiacritics(kvp.Value.Forename.ToLower() + " " + Helpers.RemoveDiacritics(kvp.Value.Surname.ToLower())).Contains(searchString)))
        .ToDictionary(i => i.Key, i => i.Value);
        }

        // Nat search
        if (natID != 0)
        {
            // Nationality compares the player's own CountryDataID, while the country filter below
            // goes through the player's club on the current date.
            results = results.Where(kvp => kvp.Value.CountryDataID == natID)
            .ToDictionary(i => i.Key, i => i.Value);
        }

        // Country search
        if (countryID != 0)
        {
            // Uses the association of the club the player is at on game.CurrentDate.
            results = results.Where(kvp => countryID == Club.GetAssociationID(Player.GetClubID(kvp.Key, game.CurrentDate)))
           .ToDictionary(i => i.Key, i => i.Value);
        }

        // Transfer statusSearch
        switch (transferStatus)
        {
            // 1 keeps players on neither the transfer list nor the loan list, 2 keeps those on the
            // transfer list and 3 keeps those on the loan list.
            case 1:
                results = results.Where(kvp => !Transfers.IsPlayerOnTransferList(kvp.Key, true) && !Transfers.isPlayerOnLoanList(kvp.Key))
           .ToDictionary(i => i.Key, i => i.Value);
                break;
            case 2:
                results = results.Where(kvp => Transfers.IsPlayerOnTransferList(kvp.Key, true))
           .ToDictionary(i => i.Key, i => i.Value);
                break;
            case 3:
                results = results.Where(kvp => Transfers.isPlayerOnLoanList(kvp.Key))
           .ToDictionary(i => i.Key, i => i.Value);
                break;
            case 4:
                // Status 4 overwrites the static clubID with 0 and keeps players whose club ID on
                // the current date is 0 and whose age is under 37. The club filter below then does
                // not run, and the cleared club stays cleared for later searches.
                clubID = 0;
                results = results.Where(kvp => clubID == Player.GetClubID(kvp.Key, game.CurrentDate) && Player.GetAge(kvp.Key) < 37)
               .ToDictionary(i => i.Key, i => i.Value);
                break;
        }

        // League search
        if (leagueID != 0)
        {
            // League also goes through the player's current club, so the country, league and club
            // filters each narrow the set further.
            results = results.Where(kvp => leagueID == Club.GetLeagueDataId(Player.GetClubID(kvp.Key, game.CurrentDate)))
           .ToDictionary(i => i.Key, i => i.Value);
        }

        // Club, role and rating search (rating once chosen: its default range leaves out 60)
        if (clubID != 0)
        {
            results = results.Where(kvp => clubID == Player.GetClubID(kvp.Key, game.CurrentDate)).ToDictionary(i => i.Key, i => i.Value);
        }
        if (roleID != 0)
        {
            // A player passes if any bit of their position value is also set in roleID; for
            // example roleID 6 lets through position values that have bit value 2 or 4.
            results = results.Where(kvp => (Player.GetPosition(kvp.Key) & roleID) != 0).ToDictionary(i => i.Key, i => i.Value);
        }
        // Rating bounds apply only once slot 6 has been set by SetRatingToSearch.
        if (selectedAmount[6] != 0)
        {
            results = results.Where(kvp => kvp.Value.Rating >= minRating && kvp.Value.Rating <= maxRating).ToDictionary(i => i.Key, i => i.Value);
        }

        // Age search
        results = results.Where(kvp => Player.GetAge(kvp.Key) >= minAge)
            .ToDictionary(i => i.Key, i => i.Value);

        // minAge was applied just above even at its default, so players under 15 never appear. A
        // maxAge of 35 means no upper limit, so a 38-year-old passes with the default range.
        if (maxAge != 35)
        {
            results = results.Where(kvp => Player.GetAge(kvp.Key) <= maxAge)
            .ToDictionary(i => i.Key, i => i.Value);
        }

        // The two value filters run on the Unity thread, between this jump and the next.
        yield return Ninja.JumpToUnity;

        // Value search
        results = results.Where(kvp => Player.GetValue(kvp.Key, default(bool), Game.instance.CurrentDate) >= minVal*1000)
            .ToDictionary(i => i.Key, i => i.Value);

        // A maxVal of 99999 means no upper limit; otherwise, for example, a maxVal of 500 keeps
        // values up to 500000.
        if (maxVal != 99999)
        {
            results = results.Where(kvp => Player.GetValue(kvp.Key, default(bool), Game.instance.CurrentDate) <= maxVal*1000)
            .ToDictionary(i => i.Key, i => i.Value);
        }

        yield return Ninja.JumpBack;

        // Position search
        if (positionID != string.Empty && positionID != Translation.GetText("any"))
        {
            // A player passes if their primary position string equals positionID, or if
            // checkPositions finds positionID among their listed positions.
            results = results.Where(kvp => Helpers.GetPlayerPositionString(Player.GetPosition(kvp.Key, true)) == positionID || this.checkPositions(kvp.Key, positionID))
           .ToDictionary(i => i.Key, i => i.Value);
        }

        // Sort by rating
        results = results.OrderByDescending(kvp => kvp.Value.Rating).ToDictionary(i => i.Key, i => i.Value);


        // results now holds the dictionary rebuilt from the rating-descending sequence, and
        // drawSearchResults takes rows in its enumeration order.
        yield return null;
    }

    private static Dictionary<int, PlayerData> attributesSearch(Dictionary<int, PlayerData> resultsIn)
    {
        return resultsIn;
    }

    // Draws the search results
    private static void drawSearchResults(Dictionary<int, PlayerData> results)
    {
        // Replaces the rows with at most 30 new ones, hides the option panel and ties the header
        // sort buttons to this results dictionary.
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchScreen = gameCanvas.transform.Find("searchScreen").gameObject;
        GameObject container = searchScreen.gameObject.transform.Find("Container").gameObject;
        GameObject resultsScreen = searchScreen.gameObject.transform.Find("SearchResults").gameObject;
        GameObject resultsPanel = resultsScreen.gameObject.transform.Find("ResultsContainer/ScrollView/Panel").gameObject;
        GameObject header = resultsScreen.gameObject.transform.Find("Header").gameObject;
        GameObject template = resultsPanel.transform.Find("PlayerRow").gameObject;
        GameObject noresults = resultsPanel.transform.Find("NoPlayersRow").gameObject;

        // Stop searchbutton until screen has dismissed.
        searchScreen.transform.Find("SearchBtn").GetComponent<Button>().interactable = false;

        header.transform.Find("PlayerPos/Text").GetComponent<Text>().text = Translation.GetText("Squad-Position");
        header.transform.Find("PlayerName/Text").GetComponent<Text>().text = Translation.GetText("Squad-Name");
        header.transform.Find("PlayerClub/Text").GetComponent<Text>().text = Translation.GetText("Squad-Club");
        header.transform.Find("PlayerAge/Text").GetComponent<Text>().text = Translation.GetText("Squad-Age");
        header.transform.Find("PlayerNation/Text").GetComponent<Text>().text = Translation.GetText("Squad-Nat");
        header.transform.Find("PlayerValue/Text").GetComponent<Text>().text = Translation.GetText("Squad-Value");
        noresults.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("gn-No-Results");

        // Cleared before adding, so each header click sorts only the latest results and not every
        // earlier set.
        header.transform.Find("PlayerPos").GetComponent<Button>().onClick.RemoveAllListeners();
        header.transform.Find("PlayerName").GetComponent<Button>().onClick.RemoveAllListeners();
        header.transform.Find("PlayerClub").GetComponent<Button>().onClick.RemoveAllListeners();
        header.transform.Find("PlayerValue").GetComponent<Button>().onClick.RemoveAllListeners();
        header.transform.Find("PlayerAge").GetComponent<Button>().onClick.RemoveAllListeners();
        header.transform.Find("PlayerNation").GetComponent<Button>().onClick.RemoveAllListeners();

        header.transform.Find("PlayerPos").GetComponent<Button>().onClick.AddListener(() =>
        {
            sortListByInt("Pos", results);
        });
        header.transform.Find("PlayerName").GetComponent<Button>().onClick.AddListener(() =>
        {
            sortListByString("PlayerName", results);
        });
        header.transform.Find("PlayerClub").GetComponent<Button>().onClick.AddListener(() =>
        {
            sortListByString("ClubName", results);
        });
        header.transform.Find("PlayerValue").GetComponent<Button>().onClick.AddListener(() =>
        {
            sortListByInt("Value", results);
        });
        header.transform.Find("PlayerAge").GetComponent<Button>().onClick.AddListener(() =>
        {
            sortListByInt("Age", results);
        });
        header.transform.Find("PlayerNation").GetComponent<Button>().onClick.AddListener(() =>
        {
            sortListByInt("Nat", results);
        });

        // childCount is read once before the loop. Children from index 2 on are rows from earlier
        // draws and are destroyed, while the first two stay, which is why new rows and the sort
        // methods start at sibling index 2.
        for (int i = resultsPanel.transform.childCount, j = 2; j < i; j++)
        {
            GameObject obj = resultsPanel.transform.GetChild(j).gameObject;
            Destroy(obj);
        }

        container.SetActive(false);
        resultsScreen.SetActive(true);
        // The smaller of 30 and the result count; for example 12 results give 12, and 500 give 30.
        int maxNoOfRecords = 30;
        int numberOfResults = results.Count;
        if (maxNoOfRecords > numberOfResults) { maxNoOfRecords = numberOfResults; }


        int counter = 0;
        // Empty List
        if (maxNoOfRecords > 0)
        {
            noresults.SetActive(false);
            Dictionary<int, PlayerData>.Enumerator enumerator = results.GetEnumerator();
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, PlayerData> pair = enumerator.Current;
                // Enumeration runs through every result even after 30 rows are drawn; this test is
                // what stops further rows.
                if (maxNoOfRecords > counter)
                {
                    PlayerData p = pair.Value;
                    int playerID = pair.Key;
                    int value = 0;
                    // A player whose name parses as a whole number is skipped without drawing or
                    // counting, so a later player takes its place among the 30.
                    if (Int32.TryParse(Player.GetName(playerID), out value))
                        continue;
                    GameObject row = GameObject.Instantiate(template);
                    row.transform.SetParent(resultsPanel.transform);
                    // SetParent keeps world position by default, which can change the local scale,
                    // so the template's scale is applied afterwards.
                    row.transform.localScale = template.transform.localScale; // set size
                    row.SetActive(true);

                    Color posColour = Player.GetPositionColour(playerID);
                    // Each row's GameObject name is the player's id. The sort methods find rows
                    // with transform.Find by that id, so it must match the id used there.
                    row.name = playerID.ToString();
                    row.transform.Find("POSImage").GetComponent<Image>().color = posColour;
                    row.transform.Find("PlayerPos").GetComponent<Text>().color = posColour;
                    row.transform.Find("PlayerPos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true));
                    row.transform.Find("PlayerClub").GetComponent<Text>().text = Club.GetName(Player.GetClubID(playerID));
                    row.transform.Find("PlayerName").GetComponent<Text>().text = Player.GetName(playerID);
                    row.transform.Find("PlayerAge").GetComponent<Text>().text = Player.GetAge(playerID).ToString();
                    row.transform.Find("PlayerNation").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(PlayerData.GetCountryDataID(playerID)));
                    row.transform.Find("PlayerValue").GetComponent<Text>().text = Helpers.GetValueText((int)Player.GetValue(playerID), true);
                    // playerID is a new local on each pass, so each row's handler opens its own
                    // player's page.
                    row.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        UI.GetInstance().ShowPlayerPage(playerID);
                    });
                    counter++;
                }
            }
            // Reached when every candidate was skipped by the name check; the empty row is then
            // shown even though results was not empty.
            if (counter == 0)
            {
                noresults.SetActive(true);
            }
        }
        else
        {
            // No results at all, so only the empty row shows.
            noresults.SetActive(true);
        }
    }

    // Sorts the list of players via the columnname given by using the strings inside.
    public static void sortListByString(string ColumnName, Dictionary<int, PlayerData> results)
    {
        // Collects names or club names for the first 30 entries of results, sorts them in the
        // direction set by the flipped multiplyer and moves each matching row to index i + 2.
        // Entries that have no drawn row are passed over by the null check. For example, two
        // clicks on the name column give descending, then ascending order.
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchScreen = gameCanvas.transform.Find("searchScreen").gameObject;
        GameObject container = searchScreen.gameObject.transform.Find("Container").gameObject;
        GameObject resultsScreen = searchScreen.gameObject.transform.Find("SearchResults").gameObject;
        GameObject resultsPanel = resultsScreen.gameObject.transform.Find("ResultsContainer/ScrollView/Panel").gameObject;
        Dictionary<int, string> sortableResults = new Dictionary<int, string>();
        int counter = 0;
        foreach (KeyValuePair<int, PlayerData> pair in results)
        {
            if (counter < 30)
            {
                int playerID = pair.Key;
                if (ColumnName == "PlayerName")
                {
                    sortableResults.Add(playerID, Player.GetName(playerID));
                }
                else if (ColumnName == "ClubName")
                {
                    sortableResults.Add(playerID, Club.GetName(Player.GetClubID(playerID)));
                }
                counter++;
            }
            else
            {
                continue;
            }
        }
        List<KeyValuePair<int, string>> sortedResults = sortableResults.ToList();
        // Flipped before sorting, so clicks alternate direction; because the field is shared, a
        // click on another column carries on the alternation.
        multiplyer *= -1;
        sortedResults.Sort((x, y) => multiplyer * x.Value.CompareTo(y.Value));

        for (int i = 0; i < sortedResults.Count; i++)
        {
            int playerID = sortedResults[i].Key;
            Transform row = resultsPanel.transform.Find(playerID.ToString());
            // Offsetting by 2 keeps the panel's first two children ahead of all rows.
            if (row != null) row.SetSiblingIndex(i + 2);
        }
    }

    // sorts the current list of players by the column name given.
    private static void sortListByInt(string ColumnName, Dictionary<int, PlayerData> results)
    {
        // Same scheme as sortListByString, but keyed by the raw position value, the value on the
        // current date, the age or the country ID. A column name outside these four adds nothing,
        // so no rows move.
        Dictionary<int, int> sortableResults = new Dictionary<int, int>();
        int counter = 0;
        foreach (KeyValuePair<int, PlayerData> pair in results)
        {
            if (counter < 30)
            {
                int playerID = pair.Key;
                if (ColumnName == "Pos")
                {
                    // Sorts by the numeric position value, not by the position text shown in the
                    // row.
                    sortableResults.Add(playerID, Player.GetPosition(playerID));
                }
                else if (ColumnName == "Value")
                {
                    // The value is cast to int before comparing.
                    sortableResults.Add(playerID, (int)Player.GetValue(playerID, default(bool), Game.instance.CurrentDate));
                }
                else if (ColumnName == "Age")
                {
                    sortableResults.Add(playerID, (int)Player.GetAge(playerID));
                }
                else if (ColumnName == "Nat")
                {
                    sortableResults.Add(playerID, (int)PlayerData.GetCountryDataID(playerID));
                }
                counter++;
            }
            else
            {
                continue;
            }
        }
        List<KeyValuePair<int, int>> sortedResults = sortableResults.ToList();
        multiplyer *= -1;
        sortedResults.Sort((x, y) => multiplyer * x.Value.CompareTo(y.Value));

        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchScreen = gameCanvas.transform.Find("searchScreen").gameObject;
        GameObject container = searchScreen.gameObject.transform.Find("Container").gameObject;
        GameObject resultsScreen = searchScreen.gameObject.transform.Find("SearchResults").gameObject;
        GameObject resultsPanel = resultsScreen.gameObject.transform.Find("ResultsContainer/ScrollView/Panel").gameObject;

        for (int i = 0; i < sortedResults.Count; i++)
        {
            int playerID = sortedResults[i].Key;
            Transform row = resultsPanel.transform.Find(playerID.ToString());
            if (row != null) row.SetSiblingIndex(i + 2);
        }

    }

    // Hides the search results and resets the fields of the search.
    public static void resetSearch()
    {
        // Restores every filter to the same defaults as the field initialisers, clears all ten
        // slots and the name text, sets each option caption to any and switches back from the
        // results to the option panel.
        GameObject gameCanvas = UI.GetInstance().gameCanvas;
        GameObject searchscreen = gameCanvas.transform.Find("searchScreen").gameObject;
        searchscreen.transform.Find("SearchResults/TitlePanel/Text").GetComponent<Text>().text = Translation.GetText("player-search");
        GameObject container = searchscreen.transform.Find("Container").gameObject;
        GameObject resultsScreen = searchscreen.transform.Find("SearchResults").gameObject;
        // The league button stays disabled until a country is chosen again.
        container.transform.Find("Panel/LeagueSearch/Button").GetComponent<Button>().interactable = false;
        // Re-enables the search button that drawSearchResults disables.
        searchscreen.transform.Find("SearchBtn").GetComponent<Button>().interactable = true;
        GameObject input = searchscreen.transform.Find("Container/InputField").gameObject;
        positionID = string.Empty;
        roleID = 0;
        natID = 0;
        countryID = 0;
        leagueID = 0;
        clubID = 0;
        minRating = 61;
        maxRating = 99;
        minAge = 15;
        maxAge = 35;
        minVal = 0;
        maxVal = 99999;
        transferStatus = 0;
        Array.Clear(selectedAmount, 0, 10);
        input.GetComponent<InputField>().text = string.Empty;
        container.transform.Find("Panel/PositionSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("any");
        container.transform.Find("Panel/RoleSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("any");
        container.transform.Find("Panel/NationalitySearch/Button/Text").GetComponent<Text>().text = Translation.GetText("any");
        container.transform.Find("Panel/CountrySearch/Button/Text").GetComponent<Text>().text = Translation.GetText("any");
        container.transform.Find("Panel/LeagueSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("any");
        container.transform.Find("Panel/ClubSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("any");
        container.transform.Find("Panel/RatingSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("any");
        container.transform.Find("Panel/AgeSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("any");
        container.transform.Find("Panel/ValueSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("any");
        container.transform.Find("Panel/TransferStatusSearch/Button/Text").GetComponent<Text>().text = Translation.GetText("any");


        container.SetActive(true);
        resultsScreen.SetActive(false);
    }

    /// <summary>
    /// Shows every player accepted by PlayerExists who is on the transfer list, without the option
    /// filters, the Status check or the rating sort. resetSearch runs first, so the filters are
    /// back at their defaults when drawSearchResults hides the option panel.
    /// </summary>
    public void drawTransferList()
    {
        resetSearch();
        Dictionary<int, PlayerData> transferList = Game.instance.g_PlayerData;
        transferList = transferList.Where(kvp => PlayerData.PlayerExists(kvp.Key)).
            ToDictionary(i => i.Key, i => i.Value);
        transferList = transferList.Where(kvp => Transfers.IsPlayerOnTransferList(kvp.Key, true))
           .ToDictionary(i => i.Key, i => i.Value);
        drawSearchResults(transferList);
    }

    /// <summary>
    /// Same as drawTransferList, using the loan list.
    /// </summary>
    public void drawLoanList()
    {
        resetSearch();
        Dictionary<int, PlayerData> loanList = Game.instance.g_PlayerData;
        loanList = loanList.Where(kvp => PlayerData.PlayerExists(kvp.Key)).
            ToDictionary(i => i.Key, i => i.Value);
        loanList = loanList.Where(kvp => Transfers.isPlayerOnLoanList(kvp.Key))
           .ToDictionary(i => i.Key, i => i.Value);
        drawSearchResults(loanList);
    }

    /// <summary>
    /// Returns true when pos is one of the comma-separated entries in the player's full position
    /// string. The split runs only when that string differs from the primary one, whose match the
    /// position filter already tests; for example, with a full string "A,B" and a primary "A", "B"
    /// returns true.
    /// </summary>
    public bool checkPositions(int playerID, string pos)
    {
        string positions = Helpers.GetPlayerPositionString(Player.GetPosition(playerID));
        if (positions != Helpers.GetPlayerPositionString(Player.GetPosition(playerID, true)))
        {
            string[] arr = positions.Split(',');
            foreach (string e in arr)
            {
                if (e == pos)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
