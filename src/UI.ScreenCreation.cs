/*
 * Creates the game's screens on demand and switches between them. A table maps screen IDs to
 * prefab paths; CreateScreen instantiates one inactive under gameCanvas, records it in screens and
 * screenStartPos, applies per-prefab setup and binds it to its typed field. ChangeScreen pushes
 * onto the back stack unless going back, creates the screen if needed, activates it alone, then
 * runs OverlaySpecifics and ScreenSpecifics. The file also labels and wires the start menu, builds
 * the second side bars' tabs once per side bar object, and binds the desktop side bar's buttons
 * and tabs to ChangeScreen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class UI : MonoBehaviour
{
    public enum SCREEN_INDEX
    {
        /// <summary>
        /// The value equals TACTICS_SCREEN, so casting it to int gives the screen ID used by
        /// screens and CreateScreen.
        /// </summary>
        TACTICS = Constants.TACTICS_SCREEN
    }

    /// <summary>
    /// Named aliases of three screen ID constants, usable wherever an int screen ID is expected.
    /// </summary>
    public static class Screens
    {
        public const int LeagueView = Constants.LEAGUE_TABLES_SCREEN;
        public const int Cup = Constants.CUP_SCREEN;
        public const int ContinentalComp = Constants.CONTINENTAL_COMP_SCREEN;
    }

    void Start()
    {
        // The scene assigns no overlay elements: CheckForOverlayElement instantiates the top bar
        // and side bar under OverlayCanvas when they are first needed.
        topBar = null;
        sideBar = null;
        // SetupUI therefore runs while topBar and sideBar are both null.
        SetupUI();
    }

    /// <summary>
    /// Several IDs share one prefab: squad, schedule, transfers and stadium for the managed and the
    /// other club, plus the two overview IDs. Each ID still gets its own instance. An ID missing
    /// from this table, other than the start screen, cannot be created.
    /// </summary>
    private static readonly Dictionary<int, string> screenPrefabs = new Dictionary<int, string>
    {
        { Constants.FINANACE_SCREEN, "Screens/ClubFinancesScreenMobile" },
        { Constants.CLUB_PICKER_SCREEN, "Screens/ClubPickerScreenMobile" },
        { Constants.CLUB_INBOX_SCREEN, "Screens/ClubInboxScreenMobile" },
        { Constants.CLUB_OVERVIEW_SCREEN, "Screens/ClubOverviewScreenMobile" },
        { Constants.WORLD_SCREEN, "Screens/ClubWorldScreenMobile" },
        { Constants.SEARCH_SCREEN, "Screens/ClubSearchScreenMobile" },
        { Constants.CLUB_SCREEN, "Screens/ClubScreenMobile" },
        { Constants.SHOP_SCREEN, "Screens/ShopScreenMobile" },
        { Constants.SQUAD_SCREEN, "Screens/SquadScreenMobile" },
        { Constants.SCHEDULE_SCREEN, "Screens/ScheduleScreenMobile" },
        { Constants.LEAGUE_TABLES_SCREEN, "Screens/LeagueTablesScreenMobile" },
        { Constants.TRAINING_SCREEN, "Screens/Facilities/TrainingScreen" },
        { Constants.TACTICS_SCREEN, "Screens/TacticsScreenMobile" },
        { Constants.MANAGER_SCREEN, "Screens/ManagerScreen" },
        { Constants.PLAYER_COMPARE_SCREEN, "Screens/PlayerCompareScreenMobile" },
        { Constants.CONTINENTAL_COMP_SCREEN, "Screens/ContinentalCompScreenMobile" },
        { Constants.MATCHDAY_RESULTS_SCREEN, "Screens/MatchDayResultsFixturesScreenMobile" },
        { Constants.SCOUT_SCREEN, "Screens/Facilities/ScoutScreen" },
        { Constants.COUNTRY_PICKER_SCREEN, "Screens/CountryPickerScreen" },
        { Constants.MANAGER_TRAITS_SCREEN, "Screens/ManagerTraitsScreenMobile" },
        { Constants.UNMANAGEABLE_CLUB_OVERVIEW_SCREEN, "Screens/UnmanageableOverviewScreenMobile" },
        { Constants.UNMANAGED_SQUAD_SCREEN, "Screens/SquadScreenMobile" },
        { Constants.CLUB_LIST_SCREEEN, "Screens/ClubListScreenMobile" },
        { Constants.MATCH_PREVIEW_SCREEEN, "Screens/MatchPreviewScreen" },
        { Constants.MATCH_REPORT_SCREEEN, "Screens/MatchReportScreen" },
        { Constants.CUP_DRAW_SCREEN, "Screens/CupDrawScreenMobile" },
        { Constants.UNMANAGED_OVERVIEW_SCREEN, "Screens/UnmanageableOverviewScreenMobile" },
        { Constants.UNMANAGED_SCHEDULE_SCREEN, "Screens/ScheduleScreenMobile" },
        { Constants.UNMANAGED_TRANSFERS_SCREEN, "Screens/ClubTransferScreenMobile" },
        { Constants.CLUB_TRANSFERS_SCREEN, "Screens/ClubTransferScreenMobile" },
        { Constants.YOUTH_SCREEN, "Screens/Facilities/YouthScreen" },
        { Constants.MEDICAL_SCREEN, "Screens/Facilities/MedicalScreen" },
        { Constants.STADIUM_SCREEN, "Screens/Facilities/StadiumScreen" },
        { Constants.ASSISTANT_SCREEN, "Screens/Facilities/AssistantScreen" },
        { Constants.FACILITIES_OVERVIEW_SCREEN, "Screens/FacilitiesOverviewScreen" },
        { Constants.TRANSFER_SCREEN, "Screens/TransferScreen" },
        { Constants.CUP_SCREEN, "Screens/CupScreenMobile" },
        { Constants.UNMANAGED_STADIUM_SCREEN, "Screens/Facilities/StadiumScreen" },
        { Constants.CLUB_SEARCH_SCREEN, "Screens/SearchClubScreenMobile" },
        { Constants.COMMUNITY_SCREEN, "Screens/CommunityScreenMobile" },
        { Constants.SCHEDULE_DEBUG_SCREEN, "Debug/ScheduleDebugScreen" }
    };

    /// <summary>
    /// The start screen is part of the scene; every other screen is instantiated from its prefab
    /// under gameCanvas, inactive, registered in screens and bound to its typed field.
    /// </summary>
    public void CreateScreen(int screenID)
    {
        GameObject screen;

        if (screenID == Constants.ScreenType.StartScreen)
        {
            // The start screen already exists in the scene, so it is found rather than
            // instantiated and is left in its current active state.
            screen = GameObject.Find("GameCanvas").transform.Find("StartScreen").gameObject;
        }
        else if (screenPrefabs.ContainsKey(screenID))
        {
            // Passing false as worldPositionStays places the instance by its prefab's local
            // transform under gameCanvas.
            screen = Instantiate(Resources.Load<GameObject>(screenPrefabs[screenID]), gameCanvas.transform, false);
            screen.name = GetScreenObjectName(screenID);
            // New screens start hidden; ChangeScreen activates the one requested.
            screen.SetActive(false);
        }
        else
        {
            // Nothing is registered for an unknown ID, so each later
            // CheckForAndCreateScreenIfNeeded tries again, and ChangeScreen to it leaves every
            // screen hidden.
            Debug.LogError("No screen prefab for screen ID " + screenID);
            return;
        }

        // The indexer overwrites any earlier entry, so recreating a screen replaces the stale or
        // destroyed one.
        screens[screenID] = screen;
        // Stores the local position the screen had right after creation, before any slide moves
        // it.
        screenStartPos[screenID] = screen.transform.localPosition;
        // Runs before the typed binding below, so the tactics screen's formation boxes are grouped
        // before InitTacticsScreen runs.
        AddPrefabContent(screenID, screen);

        // The start, club, country picker and both other-club overview screens have no case here
        // and are reachable only through screens.
        switch (screenID)
        {
            case Constants.FINANACE_SCREEN:
                financeScreen = screen.GetComponent<FinanceScreen>();
                break;
            case Constants.CLUB_PICKER_SCREEN:
                clubPickerScreen = screen.GetComponent<ClubPickerScreen>();
                break;
            case Constants.CLUB_INBOX_SCREEN:
                inboxScreen = screen.GetComponent<InboxScreen>();
                break;
            case Constants.CLUB_OVERVIEW_SCREEN:
                overviewScreen = screen.GetComponent<OverviewScreen>();
                break;
            case Constants.WORLD_SCREEN:
                clubWorldScreen = screen.GetComponent<ClubWorldScreen>();
                break;
            case Constants.SEARCH_SCREEN:
                searchScreen = screen.GetComponent<ClubSearchScreen>();
                break;
            case Constants.SHOP_SCREEN:
                shopScreen = screen.GetComponent<ShopScreen>();
                break;
            case Constants.SQUAD_SCREEN:
                squadScreen = screen.GetComponent<Squad>();
                break;
            case Constants.SCHEDULE_SCREEN:
                scheduleScreen = screen.GetComponent<ScheduleScreen>();
                break;
            case Constants.LEAGUE_TABLES_SCREEN:
                leagueTablesScreen = screen.GetComponent<LeagueTablesScreen>();
                break;
            case Constants.TRAINING_SCREEN:
                trainingScreen = screen.GetComponent<TrainingScreen>();
                break;
            case Constants.TACTICS_SCREEN:
                tacticsScreen = screen.GetComponent<TacticsScreen>();
                // The tactics screen is initialised once, when it is created, not on each visit.
                tacticsScreen.InitTacticsScreen();
                break;
            case Constants.MANAGER_SCREEN:
                managerScreen = screen.GetComponent<ManagerScreen>();
                break;
            case Constants.PLAYER_COMPARE_SCREEN:
                playerCompareScreen = screen.GetComponent<PlayerCompareScreen>();
                break;
            case Constants.CONTINENTAL_COMP_SCREEN:
                continentalCompScreen = screen.GetComponent<ContinentalCompScreen>();
                break;
            case Constants.MATCHDAY_RESULTS_SCREEN:
                matchdayResultsFixturesScreen = screen.GetComponent<MatchdayResultsFixturesScreen>();
                break;
            case Constants.SCOUT_SCREEN:
                scoutScreen = screen.GetComponent<ScoutScreen>();
                break;
            case Constants.MANAGER_TRAITS_SCREEN:
                managerTraitsScreen = screen.GetComponent<ManagerTraitsScreen>();
                break;
            case Constants.UNMANAGED_SQUAD_SCREEN:
                // Both squad IDs use the Squad component, each bound to its own instance.
                unmanagedSquadScreen = screen.GetComponent<Squad>();
                break;
            case Constants.CLUB_LIST_SCREEEN:
                clubListScreen = screen.GetComponent<ClubListScreen>();
                break;
            case Constants.MATCH_PREVIEW_SCREEEN:
                matchPreviewScreen = screen.GetComponent<MatchPreviewScreen>();
                break;
            case Constants.MATCH_REPORT_SCREEEN:
                matchReportScreen = screen.GetComponent<MatchReportScreen>();
                break;
            case Constants.CUP_DRAW_SCREEN:
                cupDrawScreen = screen.GetComponent<CupDrawScreen>();
                break;
            case Constants.UNMANAGED_SCHEDULE_SCREEN:
                unmanagedScheduleScreen = screen.GetComponent<ScheduleScreen>();
                break;
            case Constants.UNMANAGED_TRANSFERS_SCREEN:
                unmanagedTransfersScreen = screen.GetComponent<ClubTransfersScreen>();
                break;
            case Constants.CLUB_TRANSFERS_SCREEN:
                clubTransfersScreen = screen.GetComponent<ClubTransfersScreen>();
                break;
            case Constants.YOUTH_SCREEN:
                youthScreen = screen.GetComponent<YouthScreen>();
                break;
            case Constants.MEDICAL_SCREEN:
                medicalScreen = screen.GetComponent<MedicalScreen>();
                break;
            case Constants.STADIUM_SCREEN:
                stadiumScreen = screen.GetComponent<StadiumScreen>();
                break;
            case Constants.ASSISTANT_SCREEN:
                assistantScreen = screen.GetComponent<AssistantScreen>();
                break;
            case Constants.FACILITIES_OVERVIEW_SCREEN:
                faciltiiesOverviewScreen = screen.GetComponent<FacilitiesOverviewScreen>();
                break;
            case Constants.TRANSFER_SCREEN:
                transferScreen = screen.GetComponent<TransferScreen>();
                break;
            case Constants.CUP_SCREEN:
                cupScreen = screen.GetComponent<CupScreen>();
                break;
            case Constants.UNMANAGED_STADIUM_SCREEN:
                unmanagedStadiumScreen = screen.GetComponent<StadiumScreen>();
                break;
            case Constants.CLUB_SEARCH_SCREEN:
                searchClubScreen = screen.GetComponent<SearchClubScreen>();
                break;
            case Constants.COMMUNITY_SCREEN:
                communityScreen = screen.GetComponent<CommunityScreen>();
                break;
            case Constants.SCHEDULE_DEBUG_SCREEN:
                scheduleDebugScreen = screen.GetComponent<ScheduleDebugScreen>();
                break;
        }
    }

    /// <summary>
    /// A tactics screen's formation boxes (the main scene's and the match scene's) are clones of
    /// the panel's template box, which belongs to the panel's toggle group: one box is on at a time.
    /// </summary>
    public static void GroupFormationBoxes(Transform tacticsScreen)
    {
        Transform formationPanel = tacticsScreen.Find("FormationOptions/FormationContent/ScrollView/FormationPanel");
        // Assigns the template's Toggle to the panel's ToggleGroup, so every clone made from the
        // template afterwards belongs to the same group.
        formationPanel.Find("FormationBox").GetComponent<Toggle>().group = formationPanel.GetComponent<ToggleGroup>();
    }

    /// <summary>
    /// What the screens' prefabs hold beyond what their code finds by path: the hidden row
    /// templates of the search results (the template first, then the no-results row) and the
    /// stadium builder with its model.
    /// </summary>
    private static void AddPrefabContent(int screenID, GameObject screen)
    {
        // Only the two search screens, the tactics screen and the two stadium screens need extra
        // setup; every other ID falls through.
        switch (screenID)
        {
            case Constants.SEARCH_SCREEN:
                AddHiddenRows(screen.transform.Find("SearchResults/ResultsContainer/ScrollView/Panel"), "PlayerRow", "NoPlayersRow");
                // The search button's loading spinner starts hidden.
                screen.transform.Find("SearchBtn/LoadSpin").gameObject.SetActive(false);
                break;
            case Constants.CLUB_SEARCH_SCREEN:
                AddHiddenRows(screen.transform.Find("SearchResults/ResultsContainer/ScrollView/Panel"), "ClubRow", "NoClubRow");
                screen.transform.Find("SearchBtn/LoadSpin").gameObject.SetActive(false);
                break;
            case Constants.TACTICS_SCREEN:
                GroupFormationBoxes(screen.transform);
                break;
            case Constants.STADIUM_SCREEN:
            case Constants.UNMANAGED_STADIUM_SCREEN:
                Transform builder = screen.transform.Find("StadiumBuilder");
                builder.GetComponent<StadiumBuilder>();
                builder.Find("Model").GetComponent<StadiumBuilderModel>();
                // The stadium builder's edit panel starts hidden on both stadium screens.
                builder.Find("EditPanel").gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Hides every named row under the panel. At least one name must be passed, because the first
    /// name is looked up on its own before the loop.
    /// </summary>
    private static void AddHiddenRows(Transform panel, params string[] rows)
    {
        panel.Find(rows[0]).GetComponent<Button>();
        foreach (string row in rows)
        {
            panel.Find(row).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The two search screens are looked up under gameCanvas by their field names; the others are
    /// named after their prefab without the Mobile suffix, the other club's copies of the club
    /// screens with an Opp prefix.
    /// </summary>
    private static string GetScreenObjectName(int screenID)
    {
        switch (screenID)
        {
            case Constants.UNMANAGED_SQUAD_SCREEN:
            case Constants.UNMANAGED_SCHEDULE_SCREEN:
            case Constants.UNMANAGED_TRANSFERS_SCREEN:
            case Constants.UNMANAGED_STADIUM_SCREEN:
                // The name is built from the managed club's matching screen, so
                // UNMANAGED_SQUAD_SCREEN becomes "Opp" + "SquadScreen" = "OppSquadScreen", and the
                // stadium one becomes "OppStadiumScreen".
                return "Opp" + GetScreenObjectName(screenID == Constants.UNMANAGED_SQUAD_SCREEN ? Constants.SQUAD_SCREEN
                    : screenID == Constants.UNMANAGED_SCHEDULE_SCREEN ? Constants.SCHEDULE_SCREEN
                    : screenID == Constants.UNMANAGED_TRANSFERS_SCREEN ? Constants.CLUB_TRANSFERS_SCREEN : Constants.STADIUM_SCREEN);
        }
        if (screenID == Constants.SEARCH_SCREEN)
        {
            return "searchScreen";
        }
        if (screenID == Constants.CLUB_SEARCH_SCREEN)
        {
            return "searchClubScreen";
        }

        // Reached only from CreateScreen after its ContainsKey check, or through the Opp branch
        // with a managed screen ID that is in the table.
        string path = screenPrefabs[screenID];
        // Keeps the part after the last '/': "Screens/Facilities/TrainingScreen" gives
        // "TrainingScreen", and "Screens/SquadScreenMobile" gives "SquadScreenMobile" before the
        // suffix is cut.
        string name = path.Substring(path.LastIndexOf('/') + 1);
        if (name.EndsWith("Mobile"))
        {
            name = name.Substring(0, name.Length - "Mobile".Length);
        }
        return name;
    }

    public void CheckForAndCreateScreenIfNeeded(int screenID)
    {
        // Unity's == null is also true for a destroyed object, so a destroyed screen is created
        // again.
        if (!screens.ContainsKey(screenID) || screens[screenID] == null)
        {
            CreateScreen(screenID);
        }
    }

    /// <summary>
    /// Pushes the screen (unless going back), shows it alone, then sets up the chrome and draws it.
    /// </summary>
    public void ChangeScreen(int screenID, object opts)
    {
        // Does its work at most once per side bar object, so calling it on every screen change is
        // cheap.
        SetupSecondSideBars();

        // Back navigation sets backBtnPressed, so returning to a screen does not push it onto the
        // stack again.
        if (!backBtnPressed)
        {
            AddToStack(screenID, opts);
        }

        CheckForAndCreateScreenIfNeeded(screenID);

        // Only the requested screen is left active; entries whose object is null are skipped.
        foreach (KeyValuePair<int, GameObject> screen in screens)
        {
            if (screen.Value != null)
            {
                screen.Value.SetActive(screen.Key == screenID);
            }
        }

        g_currentscreen = screenID;

        OverlaySpecifics(screenID);
        ScreenSpecifics(screenID, opts);

        // Cleared after every change, so the next forward navigation pushes onto the stack again.
        backBtnPressed = false;
    }

    public void ChangeScreen(int screenID, bool slideIn)
    {
        // The null opts argument selects the object overload, so the screen is fully drawn before
        // any slide begins.
        ChangeScreen(screenID, null);

        // The slide runs only if the screen was registered, which a failed CreateScreen leaves
        // undone.
        if (slideIn && screens.ContainsKey(screenID))
        {
            StartCoroutine(SlideScreenTransition(screens[screenID], screenID));
        }
    }

    /// <summary>
    /// The start menu holds what the desktop one does (Continue panel with the newest save, Load,
    /// Facebook connect, data-pack disclaimer, version), so that draws it; the menu's buttons are
    /// then labelled and joined to the mobile handlers.
    /// </summary>
    public void DrawStartScreen()
    {
        CheckForAndCreateScreenIfNeeded(Constants.ScreenType.StartScreen);
        GameObject screen = screens[Constants.ScreenType.StartScreen];
        // Activated directly, not through ChangeScreen, so showing the start menu pushes nothing
        // onto the back stack and hides no other screen.
        screen.SetActive(true);
        DrawDesktopStartScreen();

        // Each button gets its translated label and a single click handler; old listeners are
        // removed, so redrawing the menu never stacks handlers.
        SetStartMenuButton(screen, "BackPanel/NewGameButton", "new-game", OnNewGameClicked);
        SetStartMenuButton(screen, "BackPanel/LoadGameButton", "load-game", OnSaveLoadClicked);
        SetStartMenuButton(screen, "BackPanel/SettingsBtn", "settings", OnSettingsClicked);
        SetStartMenuButton(screen, "BackPanel/ShareBtn", "share", OnShareClicked);
        SetStartMenuButton(screen, "FacebookConnect/FBButton", "facebook-connect", OnFacebookLoginClicked);
        // Only the Continue button's label is set here; its click listeners are left unchanged.
        screen.transform.Find("BackPanel/ContinuePanel/ContinueGameButton/Text").GetComponent<Text>().text = Translation.GetText("continue");

        Button dataPacks = screen.transform.Find("BackPanel/DataPackDisclaimer").GetComponent<Button>();
        dataPacks.onClick.RemoveAllListeners();
        dataPacks.onClick.AddListener(OnDataPacksClicked);
    }

    private static void SetStartMenuButton(GameObject screen, string path, string textKey, UnityAction onClick)
    {
        Button button = screen.transform.Find(path).GetComponent<Button>();
        button.transform.Find("Text").GetComponent<Text>().text = Translation.GetText(textKey);
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(onClick);
    }

    /// <summary>
    /// The tabs of each second side bar, in the order of the indexes ScreenSpecifics selects
    /// (TabsBlue.TabSelectedIndex), with their labels. An empty label marks a slot without a tab
    /// of its own: it stays hidden.
    /// </summary>
    private static readonly Dictionary<SecondSideBars, string[][]> secondSideBarTabs = new Dictionary<SecondSideBars, string[][]>
    {
        { SecondSideBars.ClubTabs, new[] {
            new[] { "SquadTab", "squad" }, new[] { "TacticsTab", "tactics" }, new[] { "ScheduleTab", "schedule" },
            new[] { "ClubTransfersTab", "transfers" }, new[] { "PlayerCompareTab", "" }, new[] { "FinanceTab", "finance" },
            new[] { "ManagerTab", "manager" } } },
        { SecondSideBars.FacilitiesTabs, new[] {
            new[] { "Overview", "overview" }, new[] { "Training", "training" }, new[] { "Scouting", "scouting" },
            new[] { "Stadium", "stadium" }, new[] { "Youth", "youth-academy" } } },
        { SecondSideBars.CompTabs, new[] {
            new[] { "LeagueTab", "league" }, new[] { "CupTab", "cup" }, new[] { "CupTab2", "cup" },
            new[] { "ShieldTab", "cup" }, new[] { "SuperCupTab", "cup" } } },
        { SecondSideBars.TransferTabs, new[] {
            new[] { "AllTransfers", "transfers" }, new[] { "TransferList", "transfer-list" }, new[] { "LoanList", "loan-list" },
            new[] { "ShortList", "shortlist" }, new[] { "FreeTransfer", "free-agent" } } },
        { SecondSideBars.ShopTabs, new[] {
            new[] { "Bundles", "bundles" }, new[] { "Cash", "cash" }, new[] { "Points", "points" },
            new[] { "Credits", "credits" }, new[] { "Spotlight", "spotlight" } } },
        { SecondSideBars.SettingsTab, new string[0][] },
        { SecondSideBars.SearchTabs, new[] {
            new[] { "SearchPlayer", "player-search" }, new[] { "SearchWorld", "world" }, new[] { "SearchClub", "club" } } },
        { SecondSideBars.OppClubTabs, new[] {
            new[] { "SquadTab", "squad" }, new[] { "ScheduleTab", "schedule" }, new[] { "ClubTransfersTab", "transfers" },
            new[] { "OverviewTab", "" }, new[] { "StadiumTab", "stadium" } } },
        { SecondSideBars.CommunityTabs, new string[0][] }
    };

    /// <summary>
    /// Each entry is a path under the side bar's Menu and the text key for the Text child at that
    /// path; Community is labelled separately in SetupNavBarDesktop.
    /// </summary>
    private static readonly string[][] mainMenuButtons =
    {
        new[] { "Panel/Club", "club" }, new[] { "Panel/Facilities", "facilities" }, new[] { "Panel/Competitions", "competitions" },
        new[] { "Panel/Transfers", "transfers" }, new[] { "Panel/Shop", "shop" }, new[] { "Panel/Search", "search" },
        new[] { "Settings", "settings" }, new[] { "Close", "close" }
    };

    /// <summary>
    /// The side bar object last set up; a newly instantiated side bar is a different object and
    /// triggers setup again.
    /// </summary>
    private GameObject secondSideBarsBuiltFor;

    /// <summary>
    /// Gives each second side bar of the current side bar its TabsBlue and its tabs in index order
    /// (tabs made earlier by a lookup are moved into place), and labels the menu buttons. Runs once
    /// per side bar object.
    /// </summary>
    private void SetupSecondSideBars()
    {
        // Returns early when there is no side bar yet, when this side bar is already done, or when
        // secondSideBars has no ClubTabs entry yet.
        if (sideBar == null || secondSideBarsBuiltFor == sideBar || !secondSideBars.ContainsKey(SecondSideBars.ClubTabs))
        {
            return;
        }
        secondSideBarsBuiltFor = sideBar;

        foreach (KeyValuePair<SecondSideBars, string[][]> bar in secondSideBarTabs)
        {
            // Every group listed in secondSideBarTabs must also be a key of secondSideBars, or the
            // lookup throws.
            GameObject barObject = secondSideBars[bar.Key];
            barObject.GetComponent<TabsBlue>();
            for (int i = 0; i < bar.Value.Length; i++)
            {
                Transform tab = barObject.transform.Find(bar.Value[i][0]);
                // Tabs are reordered to match the table; for example, PlayerCompareTab goes to
                // index 4 of the club tabs and is then hidden because its label is empty. Groups
                // with no tabs, such as settings and community, skip the loop.
                tab.SetSiblingIndex(i);
                tab.GetComponent<Button>();
                // Every tab starts without its Selected marker; ScreenSpecifics marks the current
                // one.
                tab.Find("Selected").gameObject.SetActive(false);
                if (bar.Value[i][1] == string.Empty)
                {
                    tab.gameObject.SetActive(false);
                }
                else
                {
                    tab.Find("Text").GetComponent<Text>().text = Translation.GetText(bar.Value[i][1]);
                }
            }
        }

        Transform menu = sideBar.transform.Find("Menu");
        foreach (string[] button in mainMenuButtons)
        {
            menu.Find(button[0] + "/Text").GetComponent<Text>().text = Translation.GetText(button[1]);
        }
        // The back button is labelled here as well, once per side bar object.
        sideBar.transform.Find("BackBtn/Text").GetComponent<Text>().text = Translation.GetText("back");
    }

    /// <summary>
    /// The desktop side bar: a menu button opens its section's screen, as the mobile drawer's
    /// does, and shows the section's tabs beside the bar (ShowTabs); the tabs open the screens the
    /// mobile side tabs open (the competition tabs are DrawCompTabs'). Listeners are replaced, not
    /// stacked.
    /// </summary>
    public void SetupNavBarDesktop()
    {
        // The user's club ID is read once and captured by the competition handler and the closing
        // DrawCompTabs call.
        int clubID = Game.GetCurrentUserClubID();
        Transform menu = sideBar.transform.Find("Menu");
        // The bool overload with false opens the squad screen without a slide.
        SetDesktopMenuButton(menu, "Panel/Club", CLUB_TAB_DISPLAY, () => ChangeScreen(UIScreens.SquadMenu, false));
        SetDesktopMenuButton(menu, "Panel/Facilities", FACILITIES_TAB_DISPLAY, () => ChangeScreen(UIScreens.FacilitiesMenu));
        SetDesktopMenuButton(menu, "Panel/Competitions", COMPETITIONS_TAB_DISPLAY, () =>
        {
            ChangeScreen(UIScreens.CompetitionsMenu);
            // Runs after the competitions screen opens, switching its menu to the user's club's
            // country and league.
            ChangeCompMenuToMatchCountry(Club.GetCountryDataID(clubID), Club.GetLeagueDataId((short)clubID));
        });
        SetDesktopMenuButton(menu, "Panel/Transfers", TRANSFERS_TAB_DISPLAY, () => ChangeScreen(UIScreens.TransferMenu, TransferScreen.ScreenTypes.TransferList));
        SetDesktopMenuButton(menu, "Panel/Shop", SHOP_TAB_DISPLAY, () => ChangeScreen(UIScreens.ShopScreen, ShopScreen.ScreenTypes.Bundles));
        SetDesktopMenuButton(menu, "Panel/Search", SEARCH_TAB_DISPLAY, () =>
        {
            ChangeScreen(UIScreens.PlayerSearchScreen);
            ClubSearchScreen.resetSearch();
        });
        SetDesktopMenuButton(menu, "Panel/Community", COMMUNITY_TAB_DISPLAY, () => ChangeScreen(UIScreens.CommunityScreen));
        UIRows.SetText(menu, "Panel/Community/Text", Translation.GetText("community-page-heading"));
        // The Community button is wired and labelled in every case but shown only when
        // isChinaBuild is false.
        menu.Find("Panel/Community").gameObject.SetActive(!isChinaBuild);
        SetDesktopMenuButton(menu, "Settings", SETTINGS_TAB_DISPLAY, () => ModalController.Instance().ShowSettingsModal());
        // settingsBlob is assigned before UpdateSupportBlobImages is called.
        settingsBlob = menu.Find("Settings/Blob").gameObject;
        UpdateSupportBlobImages(false);

        Transform bar = sideBar.transform;
        UIRows.SetButton(bar.Find("ClubTabs/SquadTab"), null, () => ChangeScreen(UIScreens.SquadMenu));
        UIRows.SetButton(bar.Find("ClubTabs/TacticsTab"), null, () => ChangeScreen(UIScreens.Tactics));
        UIRows.SetButton(bar.Find("ClubTabs/ScheduleTab"), null, () => ChangeScreen(UIScreens.FixturesList));
        UIRows.SetButton(bar.Find("ClubTabs/ClubTransfersTab"), null, () => ChangeScreen(UIScreens.ClubTransfers));
        UIRows.SetButton(bar.Find("ClubTabs/FinanceTab"), null, () => ChangeScreen(UIScreens.Finance));
        UIRows.SetButton(bar.Find("ClubTabs/ManagerTab"), null, () => ChangeScreen(UIScreens.ManagerScreen, ManagerScreen.ScreenTypes.Profile));

        UIRows.SetButton(bar.Find("FacilitiesTabs/Overview"), null, () => ChangeScreen(UIScreens.FacilitiesMenu));
        // facilityScreens[i] pairs with facility tab i + 1, because tab 0 is Overview, bound
        // above; for example, i = 0 gives Training and i = 3 gives Youth.
        int[] facilityScreens = { UIScreens.TrainingScreen, UIScreens.ScoutFacilityScreen, UIScreens.StadiumScreen, UIScreens.YouthStadiumScreen };
        for (int i = 0; i < facilityScreens.Length; i++)
        {
            // A copy per iteration; without it, every lambda would capture the shared loop
            // variable i and read its final value.
            int screenID = facilityScreens[i];
            UIRows.SetButton(bar.Find("FacilitiesTabs/" + secondSideBarTabs[SecondSideBars.FacilitiesTabs][i + 1][0]), null,
                () => ChangeScreen(screenID, new FacilityScreenStackOpts { forceScreen = 2 }));
        }

        for (int i = 0; i < secondSideBarTabs[SecondSideBars.ShopTabs].Length; i++)
        {
            // Tab index i is cast to ShopScreen.ScreenTypes, so the tab table and that enum must
            // list their entries in the same order; for example, i = 2 opens the Points view.
            ShopScreen.ScreenTypes type = (ShopScreen.ScreenTypes)i;
            UIRows.SetButton(bar.Find("ShopTabs/" + secondSideBarTabs[SecondSideBars.ShopTabs][i][0]), null, () => ChangeScreen(UIScreens.ShopScreen, type));
        }
        for (int i = 0; i < secondSideBarTabs[SecondSideBars.TransferTabs].Length; i++)
        {
            // Tab index i is cast to TransferScreen.ScreenTypes, whose order AllTransfers to
            // FreeTransferList matches the tab table.
            TransferScreen.ScreenTypes type = (TransferScreen.ScreenTypes)i;
            UIRows.SetButton(bar.Find("TransfersTabs/" + secondSideBarTabs[SecondSideBars.TransferTabs][i][0]), null, () => ChangeScreen(UIScreens.TransferMenu, type));
        }

        UIRows.SetButton(bar.Find("SearchTabs/SearchPlayer"), null, () =>
        {
            ChangeScreen(UIScreens.PlayerSearchScreen);
            // The player search is reset after its screen opens, the same way the Search menu
            // button does it.
            ClubSearchScreen.resetSearch();
        });
        UIRows.SetButton(bar.Find("SearchTabs/SearchWorld"), null, () => ChangeScreen(UIScreens.PlayerWorldSearchScreen));
        UIRows.SetButton(bar.Find("SearchTabs/SearchClub"), null, () =>
        {
            ChangeScreen(UIScreens.ClubSearchScreen);
            SearchClubScreen.resetSearch();
        });

        // The competition tabs are drawn from the club's association ID and league, once per
        // setup.
        DrawCompTabs(Club.GetAssociationID(clubID), Club.GetLeagueDataId((short)clubID));
    }

    private void SetDesktopMenuButton(Transform menu, string path, int tabs, UnityAction onClick)
    {
        // Every menu button first runs its own action, then shows its section's tab group, so the
        // screen change cannot hide the group just shown.
        UIRows.SetButton(menu.Find(path), null, () =>
        {
            onClick();
            ShowTabs(tabs);
        });
    }

    /// <summary>
    /// Maps each *_TAB_DISPLAY value to its second side bar group; a value not listed, such as 0,
    /// has no group.
    /// </summary>
    private static readonly Dictionary<int, SecondSideBars> desktopTabGroups = new Dictionary<int, SecondSideBars>
    {
        { CLUB_TAB_DISPLAY, SecondSideBars.ClubTabs }, { FACILITIES_TAB_DISPLAY, SecondSideBars.FacilitiesTabs },
        { COMPETITIONS_TAB_DISPLAY, SecondSideBars.CompTabs }, { TRANSFERS_TAB_DISPLAY, SecondSideBars.TransferTabs },
        { SEARCH_TAB_DISPLAY, SecondSideBars.SearchTabs }, { COMMUNITY_TAB_DISPLAY, SecondSideBars.CommunityTabs },
        { SHOP_TAB_DISPLAY, SecondSideBars.ShopTabs }, { SETTINGS_TAB_DISPLAY, SecondSideBars.SettingsTab }
    };

    /// <summary>
    /// Shows the desktop side bar's tab group of a *_TAB_DISPLAY value, and no other; 0 hides
    /// them all. The next screen change hides it again (ToggleSideBarTabs).
    /// </summary>
    public void ShowTabs(int tabs)
    {
        // The requested value is stored and the open sub menu hidden even when no group matches,
        // which is how 0 hides them all.
        showTabs = tabs;
        HideSelectedSubMenu();
        SecondSideBars group;
        if (desktopTabGroups.TryGetValue(tabs, out group))
        {
            secondSideBars[group].SetActive(true);
        }
    }
}
