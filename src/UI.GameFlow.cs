/*
 * Drives the game's main flow: advancing the calendar with the continue button, drawing the
 * desktop start screen with its continue-from-save panel, starting a new game or loading a save,
 * and refreshing the top bar and its count blobs. Long work such as Game.Continue and
 * Save.LoadData runs through StartCoroutineAsync, and the calling coroutine waits on the returned
 * Task before it touches the UI again. The overlay canvas LoadSpinner is shared: the continue path
 * and ShowGenericLoading turn it on, UpdateLoadingSpinnerText swaps its logo for the in-game date,
 * and the restore and hide paths turn it off. Most state lives on Game.instance (matchday flow
 * position, screen stack, name pack IDs, manager points), which these methods read and change.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Globalization;
using Facebook.Unity;
using CielaSpike;

public partial class UI: MonoBehaviour
{
    /// <summary>
    /// Coroutine for the continue button. It advances the game one step on a background task, then
    /// restores the button and hides the spinner. The error report modal appears at most once per
    /// run, because hasShownErrorReportBugModal is set at the same moment, so a later request is
    /// skipped.
    /// </summary>
    public IEnumerator ContinueButtonClick(Button continueButton)
    {
        if(Game.instance.showErrorReportBugModal && !Game.instance.hasShownErrorReportBugModal)
        {
            // show error report modal
            ModalController.Instance().showSendErrorReportModal();
            Game.instance.showErrorReportBugModal = false;
            Game.instance.hasShownErrorReportBugModal = true;
            // Waits one frame so the modal can appear; the continue still goes ahead afterwards,
            // because the modal does not block this coroutine.
            yield return null;
        }

        // Cleared on every continue press, so the static flag only ever covers the step being
        // advanced now.
        RandomEvent.MEDIA_QUESTION_SENT_TODAY = false;

        // The check relies on the enum's declared order: PreMatchday, or any position at or after
        // Cup, disables the button. Any of these except PostMatchday also shows the spinner with
        // the logo and the "loading" text.
        if (Game.instance.g_matchday_flowpos == Game.MatchdayFlowPos.PreMatchday 
            || Game.instance.g_matchday_flowpos >= Game.MatchdayFlowPos.Cup)
        {
            if (Game.instance.g_matchday_flowpos != Game.MatchdayFlowPos.PostMatchday)
            {
                overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(true);
                GameObject.Find("OverlayCanvas").transform.Find("LoadSpinner/LoadingPanel/Text").GetComponent<Text>().text = Translation.GetText("loading");
                overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(true);
            }
            

            continueButton.interactable = false;
        }

        // The interstitial is loaded here, before the slow Continue, so that it can be shown after
        // the wait further down.
        if (Game.instance.g_matchday_flowpos == Game.MatchdayFlowPos.PostMatchday && g_currentscreen == Constants.ScreenType.MatchSimulationScreen
            && Game.enableInHouseInterstitial)
        {
            AdsController.Instance.LoadInterstitial();
        }

        // On the training screen, when training can run, the spinner just shown is hidden again,
        // while the button stays disabled.
        if (g_currentscreen == Constants.ScreenType.TrainingScreen
            && Training.CanTrainingBeRun())
        {
            overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(false);
        }

        bool showInterstitial = false;

        // Closing a visible match report brings back the top bar and marks that an interstitial
        // should follow once the continue completes.
        if (Game.instance.matchReportVisible == true)
        {
            instance.topBar.gameObject.SetActive(true);
            Game.instance.matchReportVisible = false;
            showInterstitial = true;
        }

        Task task;
        // StartCoroutineAsync hands back a Task for the Continue enumerator, and yielding
        // task.Wait() suspends this coroutine until the task ends. Everything below therefore runs
        // only after the game state has advanced.
        this.StartCoroutineAsync(Game.instance.Continue(), out task);
        yield return task.Wait();

        if (showInterstitial && Game.enableInHouseInterstitial)
        {
            AdsController.Instance.ShowInterstitial();
        }

        // restore continue button
        continueButton.interactable = true;
        // Also hides GameCalendar, which UpdateLoadingSpinnerText may have turned on. The next
        // show path re-enables the logo.
        var spinner = overlayCanvas.transform.Find("LoadSpinner").gameObject;
        if (spinner.activeSelf)
        {
            overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/GameCalendar").gameObject.SetActive(false);
            spinner.SetActive(false);           
        }
    }

    /// <summary>
    /// Callback form of the same restore step. It finds the button by its TopBar/ContinueBtn path
    /// instead of taking it as a parameter, and it never reads result.
    /// </summary>
    void DoneContinuing(object result)
    {
        // restore continueBtn
        Button continueButton = overlayCanvas.transform.Find("TopBar/ContinueBtn").GetComponent<Button>();
        continueButton.interactable = true;
        var spinner = overlayCanvas.transform.Find("LoadSpinner").gameObject;
        if (spinner.activeSelf)
        {
            overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/GameCalendar").gameObject.SetActive(false);
            spinner.SetActive(false);           
        }
    }

    /// <summary>
    /// Converts the stored PrefLang to a culture name by swapping underscores for hyphens, so
    /// "fr_FR" becomes "fr-FR". "en-EN" is mapped to "en-GB" first. The time uses the 12-hour
    /// "hh:mm tt" pattern, so 14:30 shows as 02:30 with the culture's PM designator, unlike the
    /// 24-hour top bar.
    /// </summary>
    public void UpdateLoadingSpinnerText()
    {
        string currentLanguage = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        if (currentLanguage == "en-EN")
        {
            currentLanguage = "en-GB";
        }

        string gameDate = Game.instance.CurrentDate.ToString("ddd dd MMM yyyy",
        CultureInfo.CreateSpecificCulture(currentLanguage));

        string gameTime = Game.instance.CurrentDate.ToString("hh:mm tt",
        CultureInfo.CreateSpecificCulture(currentLanguage));
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(false);
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/GameCalendar").gameObject.SetActive(true);
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/GameCalendar/Game Date").GetComponentInChildren<Text>().text = gameDate;
        overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/GameCalendar/Game Time").GetComponentInChildren<Text>().text = gameTime;
    }

    /// <summary>
    /// Holds activation until progress reaches 0.9, the point where Unity stops reporting progress
    /// while allowSceneActivation is false, then lets the single-mode load replace the current
    /// scene.
    /// </summary>
    IEnumerator ChangeScene(string sceneName)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
        async.allowSceneActivation = false;

        while (async.progress < 0.9f)
        {
            yield return null;
        }

        async.allowSceneActivation = true;
    }

    /// <summary>
    /// The last screenStack entry is the current screen. With Count 3, i is 1: the UI moves to
    /// screenStack[1] with its options, and RemoveFromStack(2) drops the old top. A stack of one
    /// entry does nothing. backBtnPressed is already true while ChangeScreen runs.
    /// </summary>
    public void BackButton()
    {
        if(Game.instance.screenStack.Count > 1)
        {
            var i = Game.instance.screenStack.Count -2;
            backBtnPressed = true;
            ChangeScreen(Game.instance.screenStack[i],Game.instance.screenStackOpts[i]);
            if(Game.instance.screenStack.Count > 0)
            {
                g_currentscreen = Game.instance.screenStack[i];
                RemoveFromStack(i+1);
            }
        }
    }

    /// <summary>
    /// Each button's listeners are cleared before one is added, so redrawing the start screen never
    /// stacks duplicate handlers. The exit button is always hidden here.
    /// </summary>
    public void DrawDesktopStartScreen()
    {
        Debug.Log("+++ DrawDesktopStartScreen()");
        GameObject screen = screens[Constants.ScreenType.StartScreen];
        Button newGameButton = screen.transform.Find("BackPanel/NewGameButton").GetComponent<Button>();
        Button loadGameButton = screen.transform.Find("BackPanel/LoadGameButton").GetComponent<Button>();
        Button continueGameButton = screen.transform.Find("BackPanel/ContinuePanel/ContinueGameButton").GetComponent<Button>();
        Button settingsBtn = screen.transform.Find("BackPanel/SettingsBtn").GetComponent<Button>();
        Button shareBtn = screen.transform.Find("BackPanel/ShareBtn").GetComponent<Button>();
        Button exitButton = screen.transform.Find("BackPanel/ExitBtn").GetComponent<Button>();
        Button fbButton = screen.transform.Find("FacebookConnect/FBButton").GetComponent<Button>();

        newGameButton.onClick.RemoveAllListeners();
        newGameButton.onClick.AddListener(() => { StartCoroutine(NewGameCoroutineDesktop()); });

        loadGameButton.onClick.RemoveAllListeners();
        loadGameButton.onClick.AddListener(() => { ModalController.Instance().ShowSaveLoadModal(isLoading: true, showYesNoButtons: false); });

        settingsBtn.onClick.RemoveAllListeners();
        settingsBtn.onClick.AddListener(() => { ModalController.Instance().ShowSettingsModal(); });

        exitButton.gameObject.SetActive(false);

        shareBtn.onClick.RemoveAllListeners();
        shareBtn.onClick.AddListener(() => { ShareController.ShareLink(Application.systemLanguage.ToString()); });

        // A stored Facebook ID other than "0" counts as already connected, and the connect panel
        // is hidden. A missing key or "0" leaves the login button wired up.
        if (PlayerPrefs.HasKey(Constants.PREF_FACEBOOK_ID) && PlayerPrefs.GetString(Constants.PREF_FACEBOOK_ID).ToLower() != "0")
        {
            screen.transform.Find("FacebookConnect").gameObject.SetActive(false);
        }
        else
        {
            fbButton.onClick.RemoveAllListeners();
            fbButton.onClick.AddListener(() =>
            {
                FacebookManager.FacebookLogin(onComplete: (loginSuccess, loginResult) =>
                {
                    if (loginSuccess)
                    {                        
                        // After a successful login the email is requested. Its presence in the
                        // result dictionary sets verified to 1; otherwise an empty string and 0
                        // are sent. The reward call runs in both cases.
                        FacebookManager.GetEmailAddress(onComplete: (emailSuccess, emailResult) =>
                        {
                            Debug.Log("+++ test03");
                            IGraphResult result = emailResult as IGraphResult;
                            IDictionary<string, object> dict = result.ResultDictionary;
                            string emailString = string.Empty;
                            int verified = 0; // unverified by default
                            if (dict.ContainsKey("email")) {
                                emailString = dict["email"] as string;
                                verified = 1; // email given by Facebook is verified by Facebook
                            }
                            else
                            {
                                emailString = string.Empty;
                            }


                                FacebookManager.AwardFacebookLoginReward(emailString, verified);
                        });

                    }
                });
            });
        }

        // With no save slots, both the continue panel and the load button are hidden.
        var saves = Save.GetSaveGameSlotMetadata();
        if (saves.Count == 0) // If there are no saves then don't draw continue
        {
            screen.transform.Find("BackPanel/ContinuePanel").gameObject.SetActive(false);
            screen.transform.Find("BackPanel/LoadGameButton").gameObject.SetActive(false);
        }
        else
        {
            // saveID indexes into saves for every field below, and the continue listener captures
            // it, so that button always loads the slot that was most recent when the screen was
            // drawn.
            int saveID = Save.GetMostRecentSaveID(saves);

            GameObject continuePanel = screen.transform.Find("BackPanel/ContinuePanel").gameObject;

            GameObject nameBar = continuePanel.transform.Find("TeamNameBar").gameObject;
            continuePanel.transform.Find("Teamname").GetComponent<Text>().text = saves[saveID].Name;

            continuePanel.transform.Find("GameDate").GetComponent<Text>().text = Translation.GetText("Game-Date") + ": " + saves[saveID].GameDate.ToString("dd/MM/yyyy");
            continuePanel.transform.Find("TeamInfo/Position").GetComponent<Text>().text = Translation.GetText("position") + ": " + saves[saveID].LeaguePosition.ToString();
            continuePanel.transform.Find("SaveDate").GetComponent<Text>().text = Translation.GetText("saved-on") + ": " + saves[saveID].SaveDate.ToString("dd/MM/yyyy");
            continuePanel.transform.Find("TeamInfo/Cash").GetComponent<Text>().text = Translation.GetText("cash") + ": " + Helpers.GetValueText(saves[saveID].Balance, true);

            // The metadata already holds the badge name, so if it isn't blank load the image from it,
            // otherwise use the club's logo or fall back to a default image
            if (saves[saveID].ClubBadge != string.Empty)
            {
                string clubLogo = saves[saveID].ClubBadge;
                StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(clubLogo), clubLogo, continuePanel.transform.Find("Image").GetComponent<Image>(),
                    Game.instance.cachedClubImages, Constants.CLUB_ASSET_FOLDER, Constants.CLUB_IMAGE_URL));
            }
            else if (Game.instance.g_ClubData.ContainsKey(saves[saveID].clubId))
            {
                string clubLogo = Game.instance.g_ClubData[saves[saveID].clubId].LogoFilename;
                StartCoroutine(Game.instance.LoadImage(Helpers.GetClubImageUrl(clubLogo), clubLogo, continuePanel.transform.Find("Image").GetComponent<Image>(),
                    Game.instance.cachedClubImages, Constants.CLUB_ASSET_FOLDER, Constants.CLUB_IMAGE_URL));
            }
            else
            {
                continuePanel.transform.Find("ClubBadge").GetComponent<Image>().sprite = Resources.Load<Sprite>("noimagefoundclub");
            }

            screen.transform.Find("BackPanel/ContinuePanel").gameObject.SetActive(true);
            continueGameButton.onClick.RemoveAllListeners();
            // Started on Game.instance, so the load coroutine runs on the Game object rather than
            // this UI component.
            continueGameButton.onClick.AddListener(() => { Game.instance.StartCoroutine(LoadSaveGameButtonClickHandler(saveID)); });

            screen.transform.Find("BackPanel/LoadGameButton").gameObject.SetActive(true);
        }

        // The "Data Pack" token in the translated template is replaced with the translated pack
        // name, and a web link to DATA_PACK_URL is appended. Tapping anywhere on the text opens
        // the same URL.
        screen.transform.Find("BackPanel/DataPackDisclaimer").GetComponent<Text>().text = Translation.TemplateReplace(Translation.GetText("data-pack-disclaimer"), new Dictionary<string, string>
                    {
                        {"Data Pack", Translation.GetText("datapack") }
                    }) + " " + Helpers.GetLinkText(Translation.GetText("more-info"), Helpers.LinkTextType.Web, Constants.DATA_PACK_URL);
        screen.transform.Find("BackPanel/DataPackDisclaimer").GetComponent<Button>().onClick.RemoveAllListeners();
        screen.transform.Find("BackPanel/DataPackDisclaimer").GetComponent<Button>().onClick.AddListener(() => { Application.OpenURL(Constants.DATA_PACK_URL); });

        // iPhone builds show a fixed version string; all other platforms show Application.version.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            screen.transform.Find("GameVersionText").GetComponent<Text>().text = "1.04.03";
        }
        else
        {
            screen.transform.Find("GameVersionText").GetComponent<Text>().text = Application.version;
        }
    }

    /// <summary>
    /// Creates the club picker and loading screens on first use, then swaps the start screen for
    /// the loading screen. It waits for the end of the frame so the loading screen is drawn before
    /// the name pack work and DrawCountryList run on this thread.
    /// </summary>
    IEnumerator NewGameCoroutine()
    {
        if (!screens.ContainsKey(Constants.ScreenType.ClubPickerScreen))
        {
            CreateScreen(Constants.ScreenType.ClubPickerScreen);
        }

        if (!screens.ContainsKey(Constants.ScreenType.LoadingScreen))
        {
            CreateScreen(Constants.ScreenType.LoadingScreen);
        }
        screens[Constants.ScreenType.StartScreen].SetActive(false);
        screens[Constants.ScreenType.LoadingScreen].SetActive(true);
        screens[Constants.ScreenType.LoadingScreen].transform.Find("BackBtn").gameObject.SetActive(false);

        yield return new WaitForEndOfFrame();

        // Handle input of data packs here
        if (Game.instance.DatabaseNamePackID != Game.instance.CurrentNamePackID && Game.instance.DatabaseNamePackID != -1)
        {
            Game.instance.ChangeNamePack(Game.instance.DatabaseNamePackID);
        }
        else if(Game.instance.DatabaseNamePackID == -1) // The data pack is not in the database so check the pref
        {
            int namePackID = PlayerPrefs.GetInt("selectednamepackid");

            // Check for legacy data packs - we're going to force users to start the game again we don't have time to do something more complex due to patches
            if (namePackID == 16)
            {
                Game.instance.ChangeNamePack(16, "Ultra World Pack");
            }
            else
            {
                Game.instance.UnloadDataPack();
            }
        }

        clubPickerScreen.DrawCountryList();
        screens[Constants.ScreenType.LoadingScreen].SetActive(false);
    }

    /// <summary>
    /// Desktop variant: it also turns on LoadingPanel, and it switches the name pack whenever the
    /// database and current IDs differ, with no separate -1 branch.
    /// </summary>
    IEnumerator NewGameCoroutineDesktop()
    {
        if (!screens.ContainsKey(Constants.ScreenType.ClubPickerScreen))
        {
            CreateScreen(Constants.ScreenType.ClubPickerScreen);
        }

        if (!screens.ContainsKey(Constants.ScreenType.LoadingScreen))
        {
            CreateScreen(Constants.ScreenType.LoadingScreen);
        }
        screens[Constants.ScreenType.StartScreen].SetActive(false);
        screens[Constants.ScreenType.LoadingScreen].SetActive(true);
        screens[Constants.ScreenType.LoadingScreen].transform.Find("BackBtn").gameObject.SetActive(false);
        screens[Constants.ScreenType.LoadingScreen].transform.Find("LoadingPanel").gameObject.SetActive(true);

        yield return new WaitForEndOfFrame();

        // Handle input of data packs here
        if (Game.instance.DatabaseNamePackID != Game.instance.CurrentNamePackID)
        {
            Game.instance.ChangeNamePack(Game.instance.DatabaseNamePackID);
        }

        clubPickerScreen.DrawCountryList();
        screens[Constants.ScreenType.LoadingScreen].SetActive(false);
    }

    /// <summary>
    /// Loads a save slot on a background task while the ClubPickerScreen loading panel shows
    /// progress. On failure it goes back to the start screen (a career stays on screen), and on
    /// success it draws the in-game UI and the inbox.
    /// </summary>
    public IEnumerator LoadSaveGameButtonClickHandler(int slotID)
    {
        // Draw the loading screen here
        screens[Constants.ScreenType.StartScreen].SetActive(false);
        

        // The back button and loading panel are found by name under the ClubPickerScreen object,
        // which must therefore be in the scene. SetLoadingScreenStatus writes its progress to this
        // same panel.
        CheckForAndCreateScreenIfNeeded(Constants.ScreenType.LoadingScreen);
        screens[Constants.ScreenType.LoadingScreen].SetActive(true);

        GameObject backBtn = GameObject.Find("ClubPickerScreen").transform.Find("BackBtn").gameObject;
        GameObject loadingPanel = GameObject.Find("ClubPickerScreen").transform.Find("LoadingPanel").gameObject;

        backBtn.SetActive(false);
        loadingPanel.SetActive(true);
        loadingPanel.transform.Find("ProgressBar").gameObject.SetActive(true);
        loadingPanel.transform.Find("LoadSpin").gameObject.SetActive(false);
        loadingPanel.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("loading-save-game");


        // A slot other than -1 means a game is already loaded, so the sidebar coroutine is started
        // as well.
        if (Save.currentSlot != -1)
        {
            StartCoroutine(ShowHideSidebar());
        }

        // Download the club logo first so that it can play while the club picker screen is shown
        if(Game.forceClubImageUpdate)
        {
            // Reads this slot's metadata to get the club's league and country, and starts the club
            // image download on Game.instance, running alongside the save load. With null metadata
            // it is skipped.
            var metaData = Save.LoadMetaData(slotID);
            if (metaData != null)
            {
                var leagueID = Club.GetLeagueDataId((short)metaData.clubId);
                var countryID = Club.GetCountryDataID(metaData.clubId);

                Game.instance.StartCoroutine(clubPickerScreen.GrabImagesThenShowClubPicker(leagueID, countryID, fromMainMenu: false));
            }
        }

        Task task;
        // LoadData reports failure through the static Save.LoadGameFailure flag, not through the
        // Task, so the flag is checked after the wait.
        this.StartCoroutineAsync(Save.LoadData(slotID), out task);
        yield return task.Wait();

        if (Save.LoadGameFailure)
        {
            // Reset first so the next load starts clean.
            Save.LoadGameFailure = false;
            Helpers.ShowToast(Translation.GetText("load-game-failed"));
            loadingPanel.SetActive(false);
            // The start screen comes back only when no slot was loaded before; otherwise the
            // current in-game screens stay visible.
            screens[Constants.ScreenType.StartScreen].SetActive(Save.currentSlot == -1);
            screens[Constants.ScreenType.LoadingScreen].SetActive(false);
        }
        else
        {
            screens[Constants.ScreenType.LoadingScreen].SetActive(false);

            DrawInGameUI();
            UpdateTopBar();

            CheckForAndCreateScreenIfNeeded(Constants.ScreenType.InboxScreen);
            inboxScreen.DrawInboxScreen();

            // Runs after the inbox is drawn, so a sacked manager sees the job offers modal on top
            // of the restored UI.
            if (Game.instance.ManagedClub[Game.instance.g_currUser].sacked)
            {
                ModalController.Instance().showSackedJobOffersModal();
            }
        }
    }

    /// <summary>
    /// The overlayCanvas test uses Unity's object truthiness, so an unassigned or destroyed canvas
    /// skips both lookups.
    /// </summary>
    public void ShowGenericLoading()
    {
        if (overlayCanvas)
        {
            overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(true);
            overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the spinner but re-enables its logo, so the next show starts with the logo.
    /// </summary>
    public void HideGenericLoading()
    {
        if (overlayCanvas)
        {
            overlayCanvas.transform.Find("LoadSpinner").gameObject.SetActive(false);
            overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Static, so the loader can call it without a UI reference; it looks the panel up by name
    /// every time. An empty text keeps the current label. The progress is written straight to
    /// Image.fillAmount, and the default 0 empties the bar.
    /// </summary>
    public static void SetLoadingScreenStatus(string text, float progress = 0.0f)
    {
        GameObject loadingPanel = GameObject.Find("ClubPickerScreen").transform.Find("LoadingPanel").gameObject;
        if (text != string.Empty)
            loadingPanel.transform.Find("Text").GetComponent<Text>().text = text;
        loadingPanel.transform.Find("ProgressBar/Image").GetComponent<Image>().fillAmount = progress;
    }

    /// <summary>
    /// Callback form of the load result handling. Unlike the coroutine, on failure it always shows
    /// the start screen.
    /// </summary>
    void DoneLoading(object result)
    {
        if (Save.LoadGameFailure)
        {
            Save.LoadGameFailure = false;
            Helpers.ShowToast(Translation.GetText("load-game-failed"));
            GameObject loadingPanel = GameObject.Find("ClubPickerScreen").transform.Find("LoadingPanel").gameObject;
            loadingPanel.SetActive(false);
            screens[Constants.ScreenType.StartScreen].SetActive(true);
            screens[Constants.ScreenType.LoadingScreen].SetActive(false);
        }
        else
        {
            screens[Constants.ScreenType.LoadingScreen].SetActive(false);

            DrawInGameUI();
            UpdateTopBar();

            CheckForAndCreateScreenIfNeeded(Constants.ScreenType.InboxScreen);
            inboxScreen.DrawInboxScreen();
        }
    }

    public void setInGame(bool set)
    {
        inGame = set;
    }

    /// <summary>
    /// Marks the UI as in-game and makes sure the top and side bars exist. When returning from a
    /// matchday, the current screen stays and the limited-time offer check is skipped.
    /// </summary>
    public void DrawInGameUI()
    {

        inGame = true;
        CheckForOverlayElement(Constants.OverlayElement.TOP_BAR);
        
        CheckForOverlayElement(Constants.OverlayElement.SIDE_BAR);

        if (!Game.instance.ReturningFromMatchday)
        {
            ChangeScreen(Constants.ScreenType.MainScreen);
        }

        if (Game.CanHaveSpecialOffer() && !Game.instance.ReturningFromMatchday)
        {

            ModalController.Instance().showLimitedTimeOffer(Game.GetSpecialOfferDate());
        }

    }

    /// <summary>
    /// Uses the same PrefLang-to-culture conversion as the spinner, but shows the time in 24-hour
    /// "HH:mm".
    /// </summary>
    public void UpdateTopBar()
    {
        Game game = Game.instance;

        Translation.TranslateTopBar(topBar);

        string currentLanguage = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
        if (currentLanguage == "en-EN")
        {
            currentLanguage = "en-GB";
        }

        topBar.transform.Find("GameCalendar").transform.Find("Game Date").GetComponentInChildren<Text>().text = game.CurrentDate.ToString("ddd dd MMM yyyy",
        CultureInfo.CreateSpecificCulture(currentLanguage)); 
        topBar.transform.Find("GameCalendar").transform.Find("Game Time").GetComponentInChildren<Text>().text = game.CurrentDate.ToString(
        "HH:mm", CultureInfo.CreateSpecificCulture(currentLanguage));

        topBar.transform.Find("ClubPoints/star/starlevel").GetComponentInChildren<Text>().text = game.ManagerLevel.ToString();
        // ManagerLevel indexes the points table, and the bar's maximum is that level's entry; at
        // level 2 it is CONST_MANAGER_LEVEL_POINTS[2]. Any level at or past the table's length
        // shows a full bar labelled "maximum" instead.
        if (game.ManagerLevel < Constants.CONST_MANAGER_LEVEL_POINTS.Length)
        {
            topBar.transform.Find("ClubPoints/progbar/pointstext").GetComponentInChildren<Text>().text = Helpers.GetManagerLevelProgressText(game.ManagerPoints, game.ManagerLevel);
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().maxAmount = Constants.CONST_MANAGER_LEVEL_POINTS[game.ManagerLevel];
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().currentAmount = game.ManagerPoints;
        }
        else
        {
            topBar.transform.Find("ClubPoints/progbar/pointstext").GetComponentInChildren<Text>().text = Translation.GetText("maximum");
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().maxAmount = 1.0f;
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().currentAmount = 1.0f;
        }

        topBar.transform.Find("ClubPoints/managerName").GetComponent<Text>().text = ManagerData.GetName(0);
        topBar.transform.Find("CurrencyBar/ClubCash/TeamMoney").GetComponent<Text>().text = Helpers.GetValueText(Game.instance.ManagedClub[Game.instance.g_currUser].Balance, true);
        
        // number has to have comma every 3 digits even if it's 1 billion -> eg. 1,000,000,000
        string coinValue = String.Format("{0:#,###0}", Game.instance.SMCredits);

        topBar.transform.Find("CurrencyBar/SMCredits/CoinAmount").GetComponent<Text>().text = $"{coinValue}";
        topBar.transform.Find("CurrencyBar/Clubpoints/TeamMoney").GetComponent<Text>().text = Game.instance.ClubPoints.ToString();

        Debug.Log("+++ UpdateTopBar:" + coinValue);
    }

    /// <summary>
    /// Updates the facilities tab blob only while the overview screen is current; on other screens
    /// it does nothing.
    /// </summary>
    public void UpdateClubPointsBlobs()
    {
        int clubPoints = Game.instance.ClubPoints;

        if (g_currentscreen == Constants.ScreenType.OverviewScreen)
        {
            GameObject facilitiesBlob = overviewScreen.transform.Find("Headers/FacilitiesTab/ClubPointsBlob").gameObject;
            UpdateCountBlob(facilitiesBlob, Game.instance.ClubPoints);
        }
    }

    /// <summary>
    /// Refreshes blobs only for the four facility-related screens; other screens are left
    /// unchanged.
    /// </summary>
    public void UpdateFacilitiesBlobs()
    {
        if (g_currentscreen == Constants.ScreenType.OverviewScreen)
        {
            overviewScreen.UpdateFacilitiesBlobs();
        }
        else if (g_currentscreen == Constants.ScreenType.YouthAcademyScreen)
        {
            UpdateFacilitiesSideBarBlobs();
        }
        else if (g_currentscreen == Constants.ScreenType.ScoutScreen)
        {
            UpdateFacilitiesSideBarBlobs();
            scoutScreen.UpdateScoutBlobs();
        }
        else if (g_currentscreen == Constants.ScreenType.TrainingScreen)
        {
            UpdateFacilitiesSideBarBlobs();
        }
    }

    public void UpdateFacilitiesSideBarBlobs()
    {
        // Ensures the side bar exists before its child paths are searched. The facilities menu
        // blob is optional and null-checked, but the three tab blobs below are expected to exist.
        CheckForOverlayElement(Constants.OverlayElement.SIDE_BAR);

        GameObject facilitiesTabs = overlayCanvas.transform.Find("SideBar/FacilitiesTabs").gameObject;

        Transform facilitiesBlobTransform = overlayCanvas.transform.Find("SideBar/Menu/Panel/Facilities/FacilitiesBlob");
        if (facilitiesBlobTransform != null)
        {
            int numFacilitiesBlobs = Facilities.GetFacilitiesBlobCount();
            UI.GetInstance().UpdateCountBlob(facilitiesBlobTransform.gameObject, numFacilitiesBlobs);
        }

        int numTrainingBlobs = Training.GetNumTraingingBlobs();

        GameObject TrainingBlob = facilitiesTabs.transform.Find("Training/TrainingBlob").gameObject;
        UpdateCountBlob(TrainingBlob, numTrainingBlobs);

        int numScoutingBlobs = Scouting.GetNumScoutingBlobs();
        GameObject scoutingBlob = facilitiesTabs.transform.Find("Scouting/ScoutBlob").gameObject;
        UpdateCountBlob(scoutingBlob, numScoutingBlobs);

        int numUnviewedYouthPlayers = YouthAcademy.GetNumUnviewedYouthPlayers();
        GameObject youthBlob = facilitiesTabs.transform.Find("Youth/YouthBlob").gameObject;
        UpdateCountBlob(youthBlob, numUnviewedYouthPlayers);
    }


    /// <summary>
    /// Only a positive count shows the blob with its number; zero or a negative count hides it.
    /// </summary>
    public void UpdateCountBlob(GameObject messageBlob, int count)
    {
        if (count > 0)
        {
            messageBlob.transform.Find("Text").GetComponent<Text>().text = count.ToString();
            messageBlob.SetActive(true);
        }
        else
        {
            messageBlob.SetActive(false);
        }
    }

    /// <summary>
    /// Animates the points text from the pre-award value up to the current one over about one
    /// second, while the bar itself jumps straight to the target. With 150 points and 50 added, it
    /// starts at 100 and shows 125 halfway. Mathf.Lerp clamps t, so the last frame shows exactly
    /// the target. Both branches clear topBarManagerPointsIncreasing at the end.
    /// </summary>
    public IEnumerator IncreaseManagerPointsNumber()
    {
        Game game = Game.instance;
        if (game.ManagerLevel < Constants.CONST_MANAGER_LEVEL_POINTS.Length)
        {
            float time = 0;
            int startMP = game.ManagerPoints - addedManagerPoints;
            int targetMP = game.ManagerPoints;
            int currentMP = Mathf.RoundToInt(Mathf.Lerp(startMP, targetMP, time));
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().maxAmount = Constants.CONST_MANAGER_LEVEL_POINTS[game.ManagerLevel];
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().currentAmount = targetMP;

            while (time < 1f)
            {
                time += Time.deltaTime / 1f;
                currentMP = Mathf.RoundToInt(Mathf.Lerp(startMP, targetMP, time));
                topBar.transform.Find("ClubPoints/progbar/pointstext").GetComponentInChildren<Text>().text = Helpers.GetManagerLevelProgressText(currentMP, game.ManagerLevel);
                yield return new WaitForEndOfFrame();
            }
        }
        else
        {
            topBar.transform.Find("ClubPoints/progbar/pointstext").GetComponentInChildren<Text>().text = Translation.GetText("maximum");
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().maxAmount = 1.0f;
            topBar.transform.Find("ClubPoints/progbar").GetComponent<ProgressBar>().currentAmount = 1.0f;
        }
        topBarManagerPointsIncreasing = false;
    }

    private void ManagerPointsLevelUp()
    {
    }
}
