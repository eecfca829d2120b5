using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CielaSpike;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The new-career picker: the country list (its own screen), then the clubs of one league of the
/// chosen country. The same object holds the LoadingPanel that Game.Init and Save.LoadData report
/// to through UI.SetLoadingScreenStatus.
/// </summary>
public class ClubPickerScreen : MonoBehaviour
{
    public void DrawCountryList()
    {
        UI.GetInstance().CheckForAndCreateScreenIfNeeded(Constants.COUNTRY_PICKER_SCREEN);
        GameObject countryPicker = UI.screens[Constants.COUNTRY_PICKER_SCREEN];

        countryPicker.transform.Find("Title").GetComponent<Text>().text = Translation.GetText("choose-country");
        SetButton(countryPicker.transform.Find("BackBtn"), Translation.GetText("back"), () =>
        {
            countryPicker.SetActive(false);
            UI.GetInstance().DrawStartScreen();
        });

        Transform list = countryPicker.transform.Find("Countries");
        HideRows(list);
        foreach (int countryID in GetPlayableCountries())
        {
            int id = countryID;
            int leagueID = GetLeagues(id)[0];
            SetButton(list.Find("Country" + id), CountryData.GetName(id), () =>
            {
                Game.instance.StartCoroutine(GrabImagesThenShowClubPicker(leagueID, id, true));
            });
        }

        countryPicker.SetActive(true);
    }

    /// <summary>
    /// Loads the league's club badges first so the list shows complete. From the start menu the
    /// picker then shows that league; otherwise (a save loading) only the badge cache is filled.
    /// </summary>
    public IEnumerator GrabImagesThenShowClubPicker(int leagueID, int countryID, bool fromMainMenu)
    {
        List<short> clubIDs = Game.instance.g_LeagueData[leagueID].ClubIDs;
        if (fromMainMenu)
        {
            UI.screens[Constants.COUNTRY_PICKER_SCREEN].SetActive(false);
            transform.Find("LoadingPanel").gameObject.SetActive(false);
            DrawHeader(leagueID, countryID);
            HideRows(transform.Find("Clubs"));
        }

        Transform list = transform.Find("Clubs");

        foreach (short clubID in clubIDs)
        {
            string logo = Game.instance.g_ClubData[clubID].LogoFilename;
            Image badge = list.Find("Club" + clubID + "/Logo").GetComponent<Image>();
            yield return Game.instance.StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(logo), logo, badge,
                Game.instance.cachedClubImages, Constants.CLUB_ASSET_FOLDER, Constants.CLUB_IMAGE_URL));
        }

        if (!fromMainMenu)
        {
            yield break;
        }

        foreach (short clubID in clubIDs.OrderByDescending(c => Club.GetReputation(c)))
        {
            int id = clubID;
            Transform row = list.Find("Club" + id);
            SetButton(row, null, () => { Game.instance.StartCoroutine(StartNewCareer(id)); });
            row.Find("Name").GetComponent<Text>().text = Club.GetName(id);
            row.Find("Rating").GetComponent<Text>().text = Translation.GetText("rating") + ": " + Helpers.getClubPlayersRating(id);
            row.SetAsLastSibling();
        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// The title, Back to the countries, and a tab for each league of the country.
    /// </summary>
    private void DrawHeader(int leagueID, int countryID)
    {
        transform.Find("Title").GetComponent<Text>().text = Translation.GetText("choose-club") + ": " + CountryData.GetName(countryID);
        SetButton(transform.Find("BackBtn"), Translation.GetText("back"), () =>
        {
            gameObject.SetActive(false);
            DrawCountryList();
        });

        Transform leagues = transform.Find("Leagues");
        HideRows(leagues);
        foreach (int otherLeagueID in GetLeagues(countryID))
        {
            int id = otherLeagueID;
            SetButton(leagues.Find("League" + id), LeagueData.GetName(id), () =>
            {
                Game.instance.StartCoroutine(GrabImagesThenShowClubPicker(id, countryID, true));
            });
            leagues.Find("League" + id + "/Selected").gameObject.SetActive(id == leagueID);
        }
    }

    /// <summary>
    /// Sets what Game.Init reads (the countries to play and the save slot of the career), runs it
    /// on a Thread Ninja task behind the loading panel, then enters the game on the club's
    /// overview with the tutorial.
    /// </summary>
    private IEnumerator StartNewCareer(int clubID)
    {
        Game.instance.ChosenCountries = GetPlayableCountries();
        Save.currentSlot = GetNewCareerSlot();
        PlayerPrefs.SetInt(Constants.SHOW_TUTORIAL_KEY, 1);
        Tutorial.ResetStage();

        transform.Find("BackBtn").gameObject.SetActive(false);
        transform.Find("Leagues").gameObject.SetActive(false);
        transform.Find("Clubs").gameObject.SetActive(false);
        GameObject loadingPanel = transform.Find("LoadingPanel").gameObject;
        loadingPanel.SetActive(true);
        loadingPanel.transform.Find("ProgressBar").gameObject.SetActive(true);
        loadingPanel.transform.Find("LoadSpin").gameObject.SetActive(false);
        UI.SetLoadingScreenStatus(Translation.GetText("loading"), 0f);

        Task task;
        this.StartCoroutineAsync(Game.instance.Init(clubID), out task);
        yield return task.Wait();

        transform.Find("Leagues").gameObject.SetActive(true);
        transform.Find("Clubs").gameObject.SetActive(true);
        transform.Find("BackBtn").gameObject.SetActive(true);
        loadingPanel.SetActive(false);

        if (task.State == TaskState.Error)
        {
            Helpers.ShowToast(Translation.GetText("dialog-error"));
            gameObject.SetActive(false);
            UI.GetInstance().DrawStartScreen();
            yield break;
        }

        gameObject.SetActive(false);
        UI ui = UI.GetInstance();
        ui.DrawInGameUI();
        ui.UpdateTopBar();

        Game.instance.tutorial.InitTutorial();
        Game.instance.tutorial.DrawCurrentStage();
    }

    /// <summary>
    /// Countries whose associations have leagues in the data, by name.
    /// </summary>
    private static List<int> GetPlayableCountries()
    {
        return Game.instance.g_LeagueData.Values.Select(l => (int)l.AssociationID).Distinct()
            .Where(id => Game.instance.g_CountryData.ContainsKey(id))
            .OrderBy(id => CountryData.GetName(id)).ToList();
    }

    private static List<int> GetLeagues(int countryID)
    {
        return Game.instance.g_LeagueData.Where(l => l.Value.AssociationID == countryID)
            .OrderBy(l => l.Value.Division).Select(l => l.Key).ToList();
    }

    /// <summary>
    /// The first empty save slot, or the one saved longest ago when all are used.
    /// </summary>
    private static int GetNewCareerSlot()
    {
        Dictionary<int, SaveMetadata> saves = Save.GetSaveGameSlotMetadata();
        int numSlots = 1;
        if (PlayerPrefs.GetString("prefserversaveslots") != string.Empty)
        {
            numSlots = int.Parse(PlayerPrefs.GetString("prefserversaveslots"));
        }
        for (int slot = 0; slot < numSlots; slot++)
        {
            if (!saves.ContainsKey(slot))
            {
                return slot;
            }
        }
        return saves.OrderBy(s => s.Value.SaveDate).First().Key;
    }

    private static void SetButton(Transform row, string text, UnityEngine.Events.UnityAction onClick)
    {
        row.gameObject.SetActive(true);
        if (text != null)
        {
            row.Find("Text").GetComponent<Text>().text = text;
        }
        Button button = row.GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(onClick);
    }

    private static void HideRows(Transform list)
    {
        foreach (Transform row in list)
        {
            row.gameObject.SetActive(false);
        }
    }
}
