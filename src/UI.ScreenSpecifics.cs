/*
 * Routes screen changes to per-screen drawing code and sets up the UI around each screen for this
 * partial UI MonoBehaviour. ScreenSpecifics takes a screen id and an opts object whose runtime
 * type depends on that id, draws the matching screen, selects its tab in the mobile second side
 * bar, and finally points the top bar at either the managed club or an opposing club.
 * OverlaySpecifics shows the top bar, side bar and back button, then picks which second side bar
 * tab group is shown for the screen. The static dictionaries screens, bottomBars and
 * secondSideBars hold the GameObjects looked up by these methods. Buttons bound in DrawClubScreen
 * and setUnmanagedClubBottomBarOnclicks read the shared oppClubID field when clicked, so they
 * follow whichever opposing club was set last.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.Analytics;

public partial class UI : MonoBehaviour {

    private static bool isFirstDraw = true;


    /// <summary>
    /// Screen GameObjects keyed by screen id. Indexing is direct, so the SCREEN_ID_INBOX entry used
    /// by ScreenSpecifics and the SPLASH_SCREEN entry used by hideScreens must be registered before
    /// those paths run, or a KeyNotFoundException is thrown.
    /// </summary>
    public static Dictionary<int, GameObject> screens = new Dictionary<int, GameObject>();
    /// <summary>
    /// Bottom bar objects keyed by enum. ChangeBottomBar checks ContainsKey and skips bars that are
    /// not registered, but setUnmanagedClubBottomBarOnclicks indexes UNMANAGED_CLUB_BOTTOM_BAR
    /// directly, so that bar must be present.
    /// </summary>
    public static Dictionary<Constants.ScreenBottomBars, GameObject> bottomBars = new Dictionary<Constants.ScreenBottomBars, GameObject>();

    /// <summary>
    /// Side bar tab groups keyed by SecondSideBars. ScreenSpecifics indexes it with currentSideBar
    /// to reach the TabsBlue component, and HideSideBarTabsForOutsideClub indexes the OppClubTabs
    /// entry.
    /// </summary>
    public static Dictionary<SecondSideBars, GameObject> secondSideBars = new Dictionary<SecondSideBars, GameObject>();


    /// <summary>
    /// Coroutine that moves the screen left by its own rect width, so it must be started with
    /// StartCoroutine. Time advances by deltaTime / 0.3 each frame, giving about 0.3 seconds in
    /// total. At 60 fps deltaTime is about 0.0167, which adds about 0.056 per frame, or roughly 18
    /// frames. Vector3.Lerp clamps t to 1, so the last frame lands exactly on newPos even when time
    /// overshoots. The target z is set to 0 whatever the starting z was.
    /// </summary>
    public IEnumerator SlideScreen(GameObject screen){
		float width = screen.GetComponent<RectTransform>().rect.width;
		
		// The start position is captured once, so every frame lerps from the same origin rather
		// than from the position reached on the previous frame.
		Vector3 orginalPos = screen.transform.localPosition;
		Vector3 newPos = new Vector3(screen.transform.localPosition.x-width,screen.transform.localPosition.y, 0);
		
		float time = 0;
		
		while(time < 1){
			time += Time.deltaTime/ 0.3f; //time it takes to slide out
			
			screen.transform.localPosition = Vector3.Lerp(orginalPos, newPos, time);
			// Yields once per frame, so each loop iteration advances the slide by a single frame.
			yield return new WaitForEndOfFrame();
		}
	}


    public void ReadMessage(int messageId){

    }
    
    public void ShowPlayerPage(int playerID)
    {
        ModalController.Instance().ShowPlayerProfileModal(playerID);
    }

    /// <summary>
    /// Opens a club's pages. The first managed club is sent to its own squad screen, and the method
    /// returns without touching oppClubID. Any other club becomes oppClubID, and the OppClubTabs
    /// buttons are rebound. Each button runs RemoveAllListeners before AddListener, so repeated
    /// calls replace the handler instead of stacking several ChangeScreen calls on one click.
    /// </summary>
    public void DrawClubScreen(int clubID)
    {
        if (clubID == Game.instance.ManagedClub[0].ClubID)
        {
            ChangeScreen(Constants.SCREEN_ID_SQUAD);

            return;
        }

        oppClubID = clubID;

        // The squad tab's delegate captures the local clubID parameter. The schedule, transfers
        // and stadium delegates read the oppClubID field when clicked, so they use whatever club
        // was stored most recently.
        Button btn1 = overlayCanvas.transform.Find("SideBar/OppClubTabs/SquadTab").GetComponent<Button>();
        btn1.onClick.RemoveAllListeners();
        btn1.onClick.AddListener(delegate() {
            this.ChangeScreen(Constants.SCREEN_ID_OPPOSTION_SQUAD, new SquadScreenStackOpts() {clubID = clubID});
        });

        Button btn2 = overlayCanvas.transform.Find("SideBar/OppClubTabs/ScheduleTab").GetComponent<Button>();
        btn2.onClick.RemoveAllListeners();
        btn2.onClick.AddListener(delegate() {
            this.ChangeScreen(Constants.SCREEN_ID_OPP_SCHEDULE, oppClubID);
        });

        Button btn3 = overlayCanvas.transform.Find("SideBar/OppClubTabs/ClubTransfersTab").GetComponent<Button>();
        btn3.onClick.RemoveAllListeners();
        btn3.onClick.AddListener(delegate() {
            this.ChangeScreen(Constants.SCREEN_ID_OPP_TRANSFERS, oppClubID);
        });

        // The stadium tab is found through sideBar rather than through overlayCanvas's "SideBar"
        // path.
        Button stadiumTabBtn = sideBar.transform.Find("OppClubTabs/StadiumTab").GetComponent<Button>();
        stadiumTabBtn.onClick.RemoveAllListeners();
        stadiumTabBtn.onClick.AddListener(delegate() {
            ChangeScreen(Constants.SCREEN_ID_OPP_CLUB_STADIUM, new StadiumScreenStackOpts() {clubID = oppClubID});
        });

        // The club transfers tab starts hidden here. HideSideBarTabsForOutsideClub turns it back
        // on for clubs whose association is in ChosenCountries.
        btn3.gameObject.SetActive(false);
        this.ChangeScreen(Constants.SCREEN_ID_OPPOSTION_SQUAD, new SquadScreenStackOpts(){clubID = clubID});
    }

    /// <summary>
    /// Draws the screen for screenID, where opts carries screen-specific data such as a boxed enum,
    /// an int, a bool, a list or a *ScreenStackOpts object. A cast to the wrong type throws
    /// InvalidCastException. Unboxing a null opts for an int or bool case throws, so most cases
    /// check for null first. clubID starts as the first managed club, is overwritten only by the
    /// opposition cases, and then decides which club the top bar shows. Ids with no case get only
    /// the top bar update.
    /// </summary>
    public void ScreenSpecifics(int screenID, object opts)
    {
        PlayerScreenStackOpts playerOpts = null;
        int clubID = Game.instance.ManagedClub[0].ClubID;
        int teamPitch;

        switch (screenID)
        {
            case Constants.SCREEN_ID_MANAGER:
                // Manager screen: on mobile, a non-null opts of type ManagerScreen.ScreenTypes
                // draws that view and selects second side bar tab 6.
                if (!Game.isDesktop)
                {
                    if (opts != null)
                    {
                        ManagerScreen.ScreenTypes managerScreenType = (ManagerScreen.ScreenTypes)opts;
                        managerScreen.DrawManagerScreen(managerScreenType);

                        if (!Game.isDesktop)
                        {
                            ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(6);
                        }
                    }
                }
                else
                {
                    if (opts != null)
                    {
                        ManagerScreen.ScreenTypes managerScreenType = (ManagerScreen.ScreenTypes)opts;
                        managerScreen.DrawManagerScreen(managerScreenType);

                        if (!Game.isDesktop)
                        {
                            ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(5);
                        }
                    }
                }
                break;
            // Shop: the selected tab index is the enum's integer value, so the tab order in the
            // shop side bar must follow ShopScreen.ScreenTypes. For example, a type whose
            // underlying value is 2 selects tab 2.
            case Constants.SCREEN_ID_SHOP:
                if(opts != null) {
                    ShopScreen.ScreenTypes screenType = (ShopScreen.ScreenTypes)opts;
                    shopScreen.DrawShopScreen(screenType);

                    if(!Game.isDesktop) {
                        ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex((int)screenType);
                    }
                }
            
                //@Analytics
                if(opts != null)
                {
                    // Each shop visit sends one event to both AppsFlyerPluginWrapper and Unity
                    // Analytics, named after the shop section. Types not listed below are reported
                    // with the Bundles event.
                    ShopScreen.ScreenTypes screenType = (ShopScreen.ScreenTypes)opts;
                    if (screenType == ShopScreen.ScreenTypes.Spotlight)
                    {
                        // The PlayerPrefs key is written right after the first report, so the
                        // "visited" spotlight event is sent once per device, while the per-visit
                        // event below fires every time.
                        if (!PlayerPrefs.HasKey("prefanalyticsvisitedshopspotlight"))
                        {
                            AppsFlyerPluginWrapper.TrackEvent("VisitedShopSpotlight", "true");
                            Analytics.CustomEvent("VisitedShopSpotlight");
                            PlayerPrefs.SetInt("prefanalyticsvisitedshopspotlight", 1);
                        }

                        AppsFlyerPluginWrapper.TrackEvent("VisitShopSpotlight", "true");
                        Analytics.CustomEvent("VisitShopSpotlight");
                    }
                    else if(screenType == ShopScreen.ScreenTypes.Bundles)
                    {
                        AppsFlyerPluginWrapper.TrackEvent("VisitShopBundles", "true");
                        Analytics.CustomEvent("VisitShopBundles");
                    }
                    else if(screenType == ShopScreen.ScreenTypes.Cash)
                    {
                        AppsFlyerPluginWrapper.TrackEvent("VisitShopCash", "true");
                        Analytics.CustomEvent("VisitShopCash");
                    }
                    else if(screenType == ShopScreen.ScreenTypes.Points)
                    {
                        AppsFlyerPluginWrapper.TrackEvent("VisitShopPoints", "true");
                        Analytics.CustomEvent("VisitShopPoints");
                    }
                    else if(screenType == ShopScreen.ScreenTypes.Credits)
                    {
                        AppsFlyerPluginWrapper.TrackEvent("VisitShopCredits", "true");
                        Analytics.CustomEvent("VisitShopCredits");
                    }
                    else
                    {
                        AppsFlyerPluginWrapper.TrackEvent("VisitShopBundles", "true");
                        Analytics.CustomEvent("VisitShopBundles");
                    }
                }
                else
                {
                    // With no opts, the first-ever shop visit is reported once through its own
                    // PlayerPrefs flag, and every visit is then reported as a Bundles visit.
                    if (!PlayerPrefs.HasKey("prefanalyticsvisitedshop"))
                    {
                        AppsFlyerPluginWrapper.TrackEvent("VisitedShop", "true");
                        Analytics.CustomEvent("VisitedShop");
                        PlayerPrefs.SetInt("prefanalyticsvisitedshop", 1);
                    }

                    AppsFlyerPluginWrapper.TrackEvent("VisitShopBundles", "true");
                    Analytics.CustomEvent("VisitShopBundles");
                }
            

                break;
            // Transfers: as in the shop case, the tab index equals the TransferScreen.ScreenTypes
            // value, and nothing is drawn when opts is null.
            case Constants.SCREEN_ID_TRANSFERS:
                if(opts != null) {
                    TransferScreen.ScreenTypes screenType = (TransferScreen.ScreenTypes)opts;
                    transferScreen.drawScreen(screenType);

                    if(!Game.isDesktop) {
                        ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex((int)screenType);
                    }
                }
                break;
            // Facilities overview is drawn every time, selects tab 0 on mobile, and reports a
            // first visit once, gated by its PlayerPrefs key.
            case Constants.SCREEN_ID_FACILITES:
                faciltiiesOverviewScreen.DrawFacilitiesOverviewScreen();

                if (!Game.isDesktop)
                {
                    ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(0);
                }

                //@Analytics
                if (!PlayerPrefs.HasKey("prefanalyticsvisitedfacilities"))
                {
                    AppsFlyerPluginWrapper.TrackEvent("VisitedFacilities", "true");
                    Analytics.CustomEvent("VisitedFacilities");
                    PlayerPrefs.SetInt("prefanalyticsvisitedfacilities", 1);
                }
                //@Analytics
                break;
            // Training: unlockables are redrawn first. A FacilityScreenStackOpts.forceScreen picks
            // the sub-panel, and without opts it falls back to TRAINING_PANEL.
            case Constants.SCREEN_ID_TRAINING:
                trainingScreen.RedrawAllUnlockedUnlockables(false);

                if (!Game.isDesktop)
                {
                    ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(1);
                }

                if (opts != null)
                {
                    FacilityScreenStackOpts facilityOpt = (FacilityScreenStackOpts)opts;

                    trainingScreen.switchScreens(facilityOpt.forceScreen);
                }
                else
                {
                    trainingScreen.switchScreens((int)TrainingScreen.Screens.TRAINING_PANEL);
                }
                break;
            // Scout selects tab 2. It opens forceScreen from FacilityScreenStackOpts, or the
            // agenda view when opts is null.
            case Constants.SCREEN_ID_SCOUT:

                if (!Game.isDesktop)
                {
                    ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(2);
                }

                if (opts != null)
                {
                    FacilityScreenStackOpts facilityOpt = (FacilityScreenStackOpts)opts;

                    scoutScreen.switchScreens(facilityOpt.forceScreen);
                }
                else
                {
                    scoutScreen.switchScreens((int)ScoutScreen.screens.agenda);
                }
                break;
            // Stadium selects tab 3 on mobile and opens sub-screen forceScreen, or sub-screen 1
            // when opts is null. The second argument is false in both branches.
            case Constants.SCREEN_ID_STADIUM:
                if (!Game.isDesktop)
                {
                    ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(3);
                }

                if (opts != null)
                {
                    FacilityScreenStackOpts facilityOpt = (FacilityScreenStackOpts)opts;
                    stadiumScreen.SwitchScreens(facilityOpt.forceScreen, false);
                }
                else
                {
                    stadiumScreen.SwitchScreens(1, false);
                }

                // Replaces the top bar page name with the name of the managed club's stadium,
                // looked up through its stadium data id.
                topBar.transform.Find("PageName").GetComponent<Text>().text = StadiumData.GetName( Club.GetStadiumDataID(clubID) );

                StadiumBuilderModel stadiumModel = stadiumScreen.GetComponentInChildren<StadiumBuilderModel>(true);
                StadiumBuilder stadiumBuilder = stadiumScreen.GetComponentInChildren<StadiumBuilder>(true);
                // Leaves the builder's edit mode and closes the part picker, so reopening the
                // stadium always starts in the non-editing state.
                if (stadiumModel.inEditMode)
                    stadiumBuilder.ToggleEditScreen();

                stadiumModel.HideStadiumPartPickerModal();

                if ((stadiumScreen.GetComponentInChildren<StadiumGenerator>(true)) != null)
                {
                    // The stadium is regenerated for ManagedClub[g_currUser], not for the
                    // ManagedClub[0] id held in clubID. This only happens when a StadiumGenerator
                    // exists somewhere under the screen, including inactive children.
                    stadiumScreen.GetComponentInChildren<StadiumGenerator>(true).GenerateStadium(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID, false, true); //reset stadium
                }


                stadiumScreen.drawStadiumScreen();
                break;
            case Constants.MANAGER_TRAITS_SCREEN:
                managerTraitsScreen.DrawManagerTraitsScreen();
                break;
            // Youth redraws unlockables, selects tab 4, and opens forceScreen or the ACADEMY panel
            // by default.
            case Constants.SCREEN_ID_YOUTH:
                youthScreen.RedrawAllUnlockedUnlockables(false);

                if (!Game.isDesktop)
                {
                    ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(4);
                }

                if (opts != null)
                {
                    FacilityScreenStackOpts facilityOpt = (FacilityScreenStackOpts)opts;

                    youthScreen.SwitchScreens(facilityOpt.forceScreen);

                    
                }
                else
                {
                    youthScreen.SwitchScreens((int)YouthScreen.Screens.ACADEMY);
                }
                break;
            case Constants.SCREEN_ID_MEDICAL:
                medicalScreen.RedrawAllUnlockedUnlockables(false);
                break;
            
            // Matchday fixtures are drawn only when MatchdayResultsFixturesScreenStackOpts is
            // supplied.
            case Constants.SCREEN_ID_MATCHDAY_FIXTURES:
                if (opts != null)
                {
                    MatchdayResultsFixturesScreenStackOpts resultOpts = (MatchdayResultsFixturesScreenStackOpts)opts;
                    matchdayResultsFixturesScreen.drawMatchdayFixtures(resultOpts);
                }
                break;
            case Constants.SCREEN_ID_CONTINENTAL_COMP:
                // Casting a null reference to a class type is allowed and gives null, so this line
                // is safe to reach before the null check below.
                ContinentalCompScreenStackOpts contOpts = (ContinentalCompScreenStackOpts)opts;

                    if (opts != null)
                    {
                        continentalCompScreen.drawContinentalCompScreen(contOpts.CompID);

                        //Select Cont Competition tab
                        int i = 0;
                        // Finds the competition's position in the dictionary's enumeration order
                        // to name its tab. For example, if the matching competition is enumerated
                        // third, i is 2 and the tab object "ContinentalCup2" is selected. If
                        // nothing matches, i ends equal to the number of competitions.
                        foreach (ContinentalComp comp in Game.instance.g_continentalCompetitions.Values)
                        {
                            if (comp.competitionid == contOpts.CompID)
                            {
                                break;
                            }
                            i++;
                        }

                        if (!Game.isDesktop)
                        {
                            ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelected(secondSideBars[currentSideBar].transform.Find("ContinentalCup" + i).gameObject);
                        }
                    }

                break;
            case Constants.SCREEN_ID_INBOX:
                inboxScreen.DrawInbox();
                break;
            // Activates the inbox screen object directly. Without opts the inbox is redrawn.
            case Constants.SCREEN_ID_MESSAGE:
                screens[Constants.SCREEN_ID_INBOX].SetActive(true);
                if (opts != null)
                {
                    InboxScreenStackOpts inOpts = (InboxScreenStackOpts)opts;
                }
                else
                {
                    inboxScreen.DrawInbox();
                }
                break;
            // The managed squad always draws ManagedClub[0] and selects tab 0 on mobile, whatever
            // opts holds.
            case Constants.SCREEN_ID_SQUAD:
                squadScreen.DrawSquad(Game.instance.ManagedClub[0].ClubID);

                if (!Game.isDesktop)
                {
                    ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(0); //Show squad tab
                }
                break;
            case Constants.SCREEN_ID_OPPOSTION_SQUAD:
                // This case needs a non-null SquadScreenStackOpts. Its clubID feeds both the top
                // bar, through clubID, and the bound tab and bottom bar buttons, through
                // oppClubID.
                SquadScreenStackOpts sqOpts = (SquadScreenStackOpts)opts;
                clubID = sqOpts.clubID;
                oppClubID = sqOpts.clubID;

                if (!Game.isDesktop)
                {
                    ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(0); //Show squad tab
                }

                unmanagedSquadScreen.DrawSquad(clubID);
                break;
            case Constants.SCREEN_ID_OPP_CLUB_STADIUM:
                // Opposing stadium: needs StadiumScreenStackOpts. It selects tab 4, draws that
                // club's stadium and shows its stadium name in the page title.
                StadiumScreenStackOpts stadOpts = (StadiumScreenStackOpts)opts;
                clubID = stadOpts.clubID;
                oppClubID = stadOpts.clubID;

                ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(4); //Show stadium tab
                unmanagedStadiumScreen.drawStadiumScreenUnmanaged(clubID);

                topBar.transform.Find("PageName").GetComponent<Text>().text = StadiumData.GetName( Club.GetStadiumDataID(clubID) );
                break;
            case Constants.SCREEN_ID_TACTICS:
                // The redraw flag is set before drawing, so DrawTacticsScreen runs with redraw
                // already on.
                tacticsScreen.redraw = true;
                tacticsScreen.DrawTacticsScreen();

                if (!Game.isDesktop)
                {
                    ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(1);
                }
                break;
            case Constants.SCREEN_ID_LEAGUE:
                // When returning with the back button, the league table is not redrawn and the tab
                // is not reselected. Otherwise opts is a boxed int passed straight through,
                // defaulting to 0.
                if (!backBtnPressed)
                {
                    if (opts != null)
                    {
                        leagueTablesScreen.drawLeagueTablesScreen((int)opts);
                    }
                    else
                    {
                        leagueTablesScreen.drawLeagueTablesScreen(0);
                    }

                    if (!Game.isDesktop)
                    {
                        ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(0);
                    }
                }
                break;
            case Constants.SCREEN_ID_SCHEDULE:
                // Back navigation skips redrawing the schedule, but on mobile tab 2 is still
                // selected.
                if (!backBtnPressed) { scheduleScreen.drawScheduleScreen(0); }

                if (!Game.isDesktop)
                {
                    ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(2);
                }
                break;
            case Constants.SCREEN_ID_FINANCE:
                if (!Game.isDesktop)
                {
                    if (!backBtnPressed) { financeScreen.drawFinanceScreen(); }
                    ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(5);
                }
                else
                {
                    if (!backBtnPressed) { financeScreen.drawFinanceScreen(); }
                }
                break;
            case Constants.WORLD_SCREEN:
                // opts, when given, must be a boxed int. Otherwise 0 is passed.
                clubWorldScreen.DrawClubWorldScreen(opts != null ? (int)opts : 0);
                if (!Game.isDesktop) { ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(1); }
                break;
            case Constants.SCREEN_ID_SEARCH_CLUB_LIST:
                if (!backBtnPressed)
                {
                    // The club list is drawn only on forward navigation with a boxed int in opts.
                    if (opts != null) { clubListScreen.drawClubList((int)opts); }
                }
                break;
            case Constants.CLUB_SEARCH_SCREEN:
                searchClubScreen.drawSearchClubScreen();
                if (!Game.isDesktop) { ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(2); }
                break;
            case Constants.SCREEN_ID_MATCH_REPORT:
                if (opts != null)
                {
                    // The report is drawn for the fixture carried by MatchReportScreenStackOpts.
                    MatchReportScreenStackOpts repOpts = (MatchReportScreenStackOpts)opts;
                    matchReportScreen.DrawMatchReport(repOpts.fixture);
                }
                break;
            case Constants.SCREEN_ID_MATCH_PREVIEW:
                if (opts != null) { MatchPreviewScreenStackOpts prevOpts = (MatchPreviewScreenStackOpts)opts; matchPreviewScreen.DrawMatchPreview();}
                break;
            case Constants.SCREEN_ID_OVERVIEW:
                // The shared overview screen gets 0 here, while the opposition overview passes the
                // boxed int from opts.
                overviewScreen.DrawOverviewScreen(0);
                break;
            case Constants.SCREEN_ID_OPPOSTION_OVERVIEW:
                if (opts != null) { overviewScreen.DrawOverviewScreen((int)opts); }
                break;
            case Constants.SCREEN_ID_OPP_SCHEDULE:
                if (opts != null) {
                    // opts is a boxed club id. Copying it into clubID makes the top bar show that
                    // club.
                    clubID = (int)opts;
                    unmanagedScheduleScreen.drawScheduleScreen((int)opts);

                    if (!Game.isDesktop)
                    {
                        ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(1);
                    }
                }
                break;
            case Constants.SCREEN_ID_OPP_TRANSFERS:
                if (opts != null)
                {
                    // As with the opposition schedule, the boxed club id in opts drives both the
                    // drawing and the top bar.
                    clubID = (int)opts;
                    unmanagedTransfersScreen.DrawClubTransfers((int)opts);

                    if (!Game.isDesktop)
                    {
                        ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(2);
                    }
                }

                break;
            case Constants.SCREEN_ID_CUP_DRAW:
                if (opts != null)
                {
                    // Dispatch uses exact runtime types, so a subclass of ContinentalComp or Cup
                    // matches neither branch and nothing is drawn.
                    if (opts.GetType() == typeof(ContinentalComp))
                    {
                        cupDrawScreen.drawGroupDrawScreen((ContinentalComp)opts);
                    }
                    else if (opts.GetType() == typeof(Cup))
                    {
                        Cup cup = ((Cup)opts);
                        // The second argument is true when the cup's draw is not due.
                        cupDrawScreen.drawCupDrawScreen((Cup)opts, !cup.DrawIsDue);
                    }
                }
                break;
            case Constants.SCREEN_ID_SEARCH_CLUBS:
                searchScreen.drawClubSearchScreen();

                if (opts != null) {
                    // opts chooses the list after the search screen is drawn: true shows the
                    // transfer list, false shows the loan list.
                    bool isTransferSearch = (bool)opts;
                    if(isTransferSearch) { searchScreen.drawTransferList(); } else { searchScreen.drawLoanList(); }
                }

                if (!Game.isDesktop)
                {
                    ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(0); //select search tab
                }
                break;
            case Constants.SCREEN_ID_SEARCH_LOAN:
                if (!Game.isDesktop)
                {
                    ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(1); //select search tab
                }
                break;
            case Constants.SCREEN_ID_SEARCH_TRANSFER:
                if (!Game.isDesktop)
                {
                    ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(2); //select search tab
                }
                break;
            case Constants.SCREEN_ID_CLUB_TRANSFERS:
                clubTransfersScreen.DrawClubTransfers(0);

                if (!Game.isDesktop)
                {
                    ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(3);
                }
                break;
            case Constants.SCREEN_ID_CUP:
                if (opts != null)
                {
                    Cup cup = (Cup)opts;
                    cupScreen.drawCupScreen(cup);

                    if (!Game.isDesktop)
                    {
                        ((TabsBlue)secondSideBars[currentSideBar].GetComponent("TabsBlue")).TabSelectedIndex(cup.CompetitionID + 1);
                    }
                }
                break;
            case Constants.SCREEN_ID_PLAYER_COMPARE:
                // opts must be a List<int> with at least two player ids, and only the first two
                // are compared. A shorter list throws ArgumentOutOfRangeException.
                if (opts != null) { List<int> compareOpts = (List<int>)opts; playerCompareScreen.DrawPlayerCompareScreen(compareOpts[0], compareOpts[1]); }
                break;
        }

        //Update top bar and drawScreen
        if (!Game.instance.ReturningFromMatchday)
        {
            // While returning from matchday the top bar is left untouched. Otherwise
            // IsOppositionClubScreen decides whether it shows clubID as an unmanaged club or shows
            // the managed club.
            if (IsOppositionClubScreen(screenID))
            {
                topBar.GetComponent<TopBar>().ShowUnmanagedClub(clubID);
            }
            else
            {
                topBar.GetComponent<TopBar>().ShowManagedClub();
            }
        }
    }

    /// <summary>
    /// Sets up the UI around the screen before or after it is drawn. It caches the desktop Menu
    /// panel, translates the page title, shows the back button, then maps groups of screen ids to a
    /// second side bar tab group. Mobile keeps the back button under "SideBar/BackBtn", and desktop
    /// keeps it under the Menu panel.
    /// </summary>
    public void OverlaySpecifics(int screenID, int clubID = 0)
    {
        Menu = overlayCanvas.transform.Find("SideBar/Menu/Panel").gameObject;
        // Starts true so that a missing topBar does not trigger the error log below.
        bool foundPageName = true;

        //Show or hide topBar and update it, but don't worry if it doesn't exist
        if (topBar != null)
        {
            topBar.SetActive(true);
            // The translation call reports whether screenID has a screen name, which feeds the
            // error log below.
            foundPageName = Translation.TranslateScreenName(topBar.transform.Find("PageName").gameObject, screenID);
        }

        if (!foundPageName)
        {
            Debug.LogError("Screen ID '" + screenID + "' not found in Constants.ScreenNames!");
        }

        if (!Game.isDesktop)
        {
            if (overlayCanvas.transform.Find("SideBar/BackBtn") != null) { overlayCanvas.transform.Find("SideBar/BackBtn").gameObject.SetActive(true); }
        }
        else
        {
            if (Menu.transform.Find("BackBtn") != null) { Menu.transform.Find("BackBtn").gameObject.SetActive(true); }
        }

        topBar.SetActive(true);
        sideBar.SetActive(true);

        switch (screenID) 
		{
            case Constants.SCREEN_ID_SQUAD:
		    case Constants.SCREEN_ID_SCHEDULE:
			case Constants.SCREEN_ID_TACTICS:
			case Constants.SCREEN_ID_MANAGER:
			case Constants.SCREEN_ID_PLAYER_COMPARE:
			case Constants.SCREEN_ID_CLUB_TRANSFERS:
			case Constants.SCREEN_ID_FINANCE:
                // Club-related screens share the ClubTabs group.
                ToggleSideBarTabs(SecondSideBars.ClubTabs);
				break;
			case Constants.SCREEN_ID_TRAINING:
			case Constants.SCREEN_ID_SCOUT:
			case Constants.SCREEN_ID_YOUTH:
			case Constants.SCREEN_ID_MEDICAL:
			case Constants.SCREEN_ID_STADIUM:
			case 44:
			case Constants.SCREEN_ID_FACILITES:
                // Facility screens use FacilitiesTabs and refresh the side bar blobs after
                // switching.
                ToggleSideBarTabs(SecondSideBars.FacilitiesTabs);
                UpdateFacilitiesSideBarBlobs();
                break;

			case Constants.SCREEN_ID_LEAGUE:
			case Constants.SCREEN_ID_CONTINENTAL_COMP:
			case Constants.SCREEN_ID_CUP:
                ToggleSideBarTabs(SecondSideBars.CompTabs);
                break;
            case Constants.SCREEN_ID_TRANSFERS:
                ToggleSideBarTabs(SecondSideBars.TransferTabs);
                break;
			case Constants.SCREEN_ID_COMMUNITY:
                ToggleSideBarTabs(SecondSideBars.CommunityTabs);
				break;
			case Constants.SCREEN_ID_SHOP:
                ToggleSideBarTabs(SecondSideBars.ShopTabs);
				break;
			case Constants.SCREEN_ID_SEARCH_CLUBS:
			case Constants.SCREEN_ID_SEARCH_LOAN:
			case Constants.SCREEN_ID_SEARCH_CLUB_LIST:
			case Constants.WORLD_SCREEN:
			case Constants.CLUB_SEARCH_SCREEN:
            case Constants.SCREEN_ID_SEARCH_TRANSFER:
				ToggleSideBarTabs(SecondSideBars.SearchTabs);
				break;
            case Constants.SCREEN_ID_OPPOSTION_SQUAD:
            case 30:
			case Constants.SCREEN_ID_OPPOSTION_OVERVIEW:
            case Constants.SCREEN_ID_OPP_SCHEDULE:
            case Constants.SCREEN_ID_OPP_TRANSFERS:
            case Constants.SCREEN_ID_OPP_CLUB_STADIUM:

                // Opposing club screens show OppClubTabs, then adjust which of its tabs are
                // visible for oppClubID.
                ToggleSideBarTabs(SecondSideBars.OppClubTabs);

                //If club is in country, show clubtransfer tab and schedule tab
                HideSideBarTabsForOutsideClub();

                break;
            // Match report: mobile hides the top bar and back button, and desktop also hides the
            // whole side bar.
            case Constants.SCREEN_ID_MATCH_REPORT:
                if (!Game.isDesktop)
                {
                    topBar.SetActive(false);
                    if (overlayCanvas.transform.Find("SideBar/BackBtn") != null) { overlayCanvas.transform.Find("SideBar/BackBtn").gameObject.SetActive(false); }
                }
                else
                {
					topBar.SetActive(false);
                    sideBar.SetActive(false);
                    if (Menu.transform.Find("BackBtn") != null) { Menu.transform.Find("BackBtn").gameObject.SetActive(false); }
                }

                break;
            case Constants.SCREEN_ID_MATCH_PREVIEW:
            case Constants.SCREEN_ID_CUP_DRAW:
                // Match preview and cup draw pass no tab group and hide the back button. Mobile
                // also hides the top bar.
                ToggleSideBarTabs(null);

                if (!Game.isDesktop)
                {
                    topBar.SetActive(false);
                    overlayCanvas.transform.Find("SideBar/BackBtn").gameObject.SetActive(false);
                }
                else
                {
                    Menu.transform.Find("BackBtn").gameObject.SetActive(false);
                }
                break;
            default:
                // Unlisted screens pass no tab group and hide the back button. Unlike the cases
                // above, the Find result here is not null-checked.
                ToggleSideBarTabs(null);

                if (!Game.isDesktop)
                {
                    overlayCanvas.transform.Find("SideBar/BackBtn").gameObject.SetActive(false);
                }
                else
                {
                    Menu.transform.Find("BackBtn").gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Reads oppClubID, so that field must already hold the club being shown. Schedule and club
    /// transfers tabs are active only when the club's association id is in ChosenCountries, while
    /// the stadium tab ends up active in both branches.
    /// </summary>
    private void HideSideBarTabsForOutsideClub()
    {
        if (Game.instance.ChosenCountries.Contains(Club.GetAssociationID(oppClubID)))
        {
            secondSideBars[SecondSideBars.OppClubTabs].transform.Find("ScheduleTab").gameObject.SetActive(true);
            secondSideBars[SecondSideBars.OppClubTabs].transform.Find("ClubTransfersTab").gameObject.SetActive(true);
            secondSideBars[SecondSideBars.OppClubTabs].transform.Find("StadiumTab").gameObject.SetActive(true);
        }
        else
        {
            secondSideBars[SecondSideBars.OppClubTabs].transform.Find("ScheduleTab").gameObject.SetActive(false);
            secondSideBars[SecondSideBars.OppClubTabs].transform.Find("ClubTransfersTab").gameObject.SetActive(false);
            secondSideBars[SecondSideBars.OppClubTabs].transform.Find("StadiumTab").gameObject.SetActive(true);
        }        
    }

    /// <summary>
    /// Shows one bottom bar and hides every other registered one by walking all enum values. For
    /// example, passing UNMANAGED_CLUB_BOTTOM_BAR activates that bar and deactivates the rest.
    /// Passing null hides them all, and enum values with no registered object are skipped.
    /// </summary>
    public void ChangeBottomBar(Constants.ScreenBottomBars? bottomBarID)
    {
        Constants.ScreenBottomBars[] allBottomBars = (Constants.ScreenBottomBars[])System.Enum.GetValues(typeof(Constants.ScreenBottomBars));

        for (int i = 0; i < allBottomBars.Length; i++)
        {
            // Comparing an enum to a null nullable gives false, so null always takes the hide
            // branch.
            if (allBottomBars[i] == bottomBarID && bottomBarID != null)
            {
                if (bottomBars.ContainsKey(allBottomBars[i]))
                {
                    bottomBars[allBottomBars[i]].SetActive(true);
                }
            }
            else
            {
                if (bottomBars.ContainsKey(allBottomBars[i]))
                {
                    bottomBars[allBottomBars[i]].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Rebinds the unmanaged club bottom bar. Every child is assumed to carry a Button, because
    /// GetComponent's result is used without a check.
    /// </summary>
    public void setUnmanagedClubBottomBarOnclicks()
    {
        GameObject bottomBar = bottomBars[Constants.ScreenBottomBars.UNMANAGED_CLUB_BOTTOM_BAR];

        //Remove all listeners
        for (int i = 0; i < bottomBar.transform.childCount; i++)
        {
            bottomBar.transform.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
        }

        // All four delegates read oppClubID at click time. The squad button goes through
        // DrawClubScreen, which sends the managed club to its own squad instead.
        bottomBar.transform.Find("OverviewBtn").GetComponent<Button>().onClick.AddListener(delegate() { ChangeScreen(Constants.SCREEN_ID_OPPOSTION_OVERVIEW, oppClubID); });
        bottomBar.transform.Find("SquadBtn").GetComponent<Button>().onClick.AddListener(delegate() { DrawClubScreen(oppClubID); });
        bottomBar.transform.Find("ScheduleBtn").GetComponent<Button>().onClick.AddListener(delegate() { ChangeScreen(Constants.SCREEN_ID_OPP_SCHEDULE, oppClubID); });
        bottomBar.transform.Find("TransfersBtn").GetComponent<Button>().onClick.AddListener(delegate() { ChangeScreen(Constants.SCREEN_ID_OPP_TRANSFERS, oppClubID); });
    }

    /// <summary>
    /// Returns true for the ids whose top bar should show an unmanaged club, which ScreenSpecifics
    /// uses. SCREEN_ID_OPPOSTION_OVERVIEW is not in this set.
    /// </summary>
    public bool IsOppositionClubScreen(int screenID)
    {
        if (screenID == Constants.SCREEN_ID_OPPOSTION_SQUAD || screenID == 30 || screenID == Constants.SCREEN_ID_OPP_SCHEDULE || screenID == Constants.SCREEN_ID_OPP_TRANSFERS || screenID == Constants.SCREEN_ID_OPP_CLUB_STADIUM)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Keys for secondSideBars. OverlaySpecifics switches between every value except SettingsTab.
    /// </summary>
    public enum SecondSideBars
    {
        ClubTabs,
        FacilitiesTabs,
        CompTabs,
        TransferTabs,
        ShopTabs,
        SettingsTab,
        SearchTabs,
        OppClubTabs,
        CommunityTabs
    }

    public void hideScreens(){
        // Deactivates only the splash screen entry.
        screens[Constants.SPLASH_SCREEN].SetActive(false);
    }

    public Toast getToast()
    {
        return toast;
    }

    public Toast getSaveToast()
    {
        return saveToast;
    }
    
    /// <summary>
    /// Replaces all three static dictionaries with new empty ones, so every screen, bottom bar and
    /// side bar must be registered again before the lookups above run. Any code still holding the
    /// old dictionary objects keeps their old contents.
    /// </summary>
    public static void resetDictionaries(){
		screens = new Dictionary<int, GameObject>();
		bottomBars = new Dictionary<Constants.ScreenBottomBars, GameObject>();
		secondSideBars = new Dictionary<SecondSideBars, GameObject>();
    }

    /* visual effects */

    public void DrawCashFlying(GameObject source)
    {
        // The effect is parented to source with instantiateInWorldSpace false, so the prefab's
        // local position applies relative to source.
        Instantiate(flyingCashPrefab, source.transform, false);
    }

    public void DrawCreditsFlying(GameObject source)
    {
        Instantiate(flyingCreditsPrefab, source.transform, false);
    }

    public void DrawTokensFlying(GameObject source)
    {
        Instantiate(flyingTokenPrefab, source.transform, false);
    }

    /* visual effects */

    public Tutorial getTutorialObject()
    {
        // Returns the Tutorial component on the tutorial object, or null if that object has none.
        return tutorial.GetComponent<Tutorial>();
    }

    public void ChangeCompMenuToMatchCountry(int countryID, int leagueID)
    {
        // The tabs are drawn from the current user's club, using its association id and league
        // data id. The club id is narrowed to short for the league lookup, so ids above 32767
        // would wrap.
        DrawCompTabs(Club.GetAssociationID(Game.GetCurrentUserClubID()), Club.GetLeagueDataId((short)Game.GetCurrentUserClubID()));
    }

    /// <summary>
    /// The settings blob shows the unread support message count and is hidden when that count is
    /// zero or when hideBlobs is true. Nothing happens if settingsBlob is null.
    /// </summary>
    public void UpdateSupportBlobImages(bool hideBlobs = false)
    {
        if (settingsBlob != null)
        {
            if (!hideBlobs)
            {
                if (Game.instance.NumUnreadSupportMsgs > 0)
                {
                    settingsBlob.gameObject.SetActive(true);
                    settingsBlob.transform.Find("Text").GetComponent<Text>().text = Game.instance.NumUnreadSupportMsgs.ToString();
                }
                else
                {
                    settingsBlob.SetActive(false);
                }
            }
            else
            {
                settingsBlob.SetActive(false);
            }
        }
    }

    private void OnNewGameClicked()
    {
        // Runs as a coroutine on this MonoBehaviour, so it stops if this object is disabled or
        // destroyed.
        StartCoroutine(NewGameCoroutine());
    }

    private static void OnSaveLoadClicked()
    {
        ModalController.Instance().ShowSaveLoadModal(true, false);
    }

    private static void OnSettingsClicked()
    {
        ModalController.Instance().ShowSettingsModal();
    }

    private static void OnShareClicked()
    {
        // Passes the device language enum's name, for example "English", as the share argument.
        ShareController.ShareLink(Application.systemLanguage.ToString());
    }

    private static void OnFacebookLoginClicked()
    {
        // Nothing happens on a failed login. On success a second request fetches the email
        // address.
        FacebookManager.FacebookLogin(new FacebookCallback(delegate (bool loginSuccess, System.Object loginResult) {
            if (loginSuccess)
            {
                FacebookManager.GetEmailAddress(new FacebookCallback(delegate (bool loginSuccess2, System.Object loginResult2)
                {
                    Debug.Log("+++ test04");
                    // The second callback's result is cast to IGraphResult to read its result
                    // dictionary.
                    Facebook.Unity.IGraphResult result = (Facebook.Unity.IGraphResult)loginResult2;
                    IDictionary<string, object> resultsDict = result.ResultDictionary;

                    string email = string.Empty;
                    int doneLogin = 0;
                    // The reward call always runs. It gets the email and 1 when the graph result
                    // has an "email" key, otherwise an empty string and 0.
                    if (resultsDict.ContainsKey("email"))
                    {
                        email = resultsDict["email"] as string;
                        doneLogin = 1;
                    }
                    else
                    {
                        email = string.Empty;
                        doneLogin = 0;
                    }
                    FacebookManager.AwardFacebookLoginReward(email, doneLogin);
                }));
            }
        }));
    }

    private static void OnDataPacksClicked()
    {
        // Opens the data packs page in the system browser.
        Application.OpenURL("https://www.studio.example/data-packs/");
    }

    public void VideoCallBack1()
    {
        // Grants 100 credits tagged with Shop.buttonSource, shows the reward dialog with the same
        // amount, and then saves the current slot. Saving last means the added credits are written
        // in that save.
        Game.instance.AddSMCredits(100, Shop.buttonSource);
        Adunion4Unity.Instance.ShowVideoRewardDlg1(100);
        Save.SaveData(Save.currentSlot, true);
    }

    public void VideoCallBack2()
    {
        // Hides the video icon, then grants exactly the same reward as VideoCallBack1.
        Adunion4Unity.Instance.HiddenVideoIcon();
        VideoCallBack1();
    }
}

/// <summary>
/// Base options for screen changes, holding a scroll position and a redraw flag that derived option
/// types inherit.
/// </summary>
public class ScreenStackOpts
{
	public int scrollPos = 0;
	public bool redraw = false;
}


/// <summary>
/// Options for the continental competition screen. ScreenSpecifics passes CompID to the drawing
/// call and matches it against competitionid to pick the side bar tab.
/// </summary>
public class ContinentalCompScreenStackOpts : ScreenStackOpts
{
	/// <summary>
	/// Defaults to -1 until a caller sets the competition id.
	/// </summary>
	public int CompID = -1;
}
