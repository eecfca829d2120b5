/*
 * Connects the navigation controls of the overlay canvas to screen changes. On non-desktop builds,
 * SetupNavBar looks up the drawer menu, the top bar and the side-panel tab groups by child path,
 * and gives each button a click handler that calls ChangeScreen, sometimes with a sub-screen type
 * or facility options. Most buttons have their runtime listeners cleared before a new one is
 * added, so calling the method again replaces those handlers instead of stacking them. A few
 * labels and sprites are also set here from translations or resources. On desktop, all of this is
 * skipped and SetupNavBarDesktop is called instead.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.Networking;

public partial class UI : MonoBehaviour {

    /// <summary>
    /// Called to (re)bind the navigation buttons. Every lookup uses Transform.Find with a fixed
    /// child path; if a child is missing, Find returns null and the next member access throws,
    /// which stops the rest of the setup.
    /// </summary>
    public void SetupNavBar () {

        // Only the non-desktop branch builds the side bar here. The desktop layout is handled
        // entirely by SetupNavBarDesktop in the else branch.
        if (!Game.isDesktop) {
            GameObject leftPanel = overlayCanvas.transform.Find ("SideBar").gameObject;
            GameObject MainMenu = leftPanel.transform.Find ("Menu").gameObject;
            GameObject TopBar = overlayCanvas.transform.Find ("TopBar").gameObject;

            // 抽屉菜单按钮
            MainMenu.transform.Find("Close").GetComponent<Button>().onClick.AddListener(()=>{
                // While mainMenuMoving is set, the click is ignored, so a second ShowHideSidebar
                // coroutine is not started on top of one that is still running. This listener is
                // added without clearing the list first, unlike the other buttons in this method.
                if (mainMenuMoving) return;
                StartCoroutine(ShowHideSidebar());
            });
            // Setup Top Bar
            // Home button top left
            Button HomeButton = TopBar.transform.Find("Home").GetComponent<Button>();
            // RemoveAllListeners clears only listeners added from code, not persistent ones set in
            // the Inspector, so any scene-assigned handlers stay and run as well.
            HomeButton.onClick.RemoveAllListeners();
            HomeButton.onClick.AddListener(() => {
                // The two Home listeners run in the order they were added: first the screen
                // switches to the in-game menu, then HideSelectedSubMenu runs.
                ChangeScreen(UIScreens.InGameMenu, false);
            });
            HomeButton.onClick.AddListener(() => {
                HideSelectedSubMenu();
            });

            // Setup Main Menu
            // Club
            Button clubButton = MainMenu.transform.Find("Panel/Club").GetComponent<Button>();
            clubButton.onClick.RemoveAllListeners();
            clubButton.onClick.AddListener(()=> {
                // Top-bar Club passes false as the second argument, while the side-panel Squad tab
                // below opens the same screen with the default argument.
                ChangeScreen(UIScreens.SquadMenu, false);
            });
            // Facilities
            Button facilitiesButton = MainMenu.transform.Find("Panel/Facilities").GetComponent<Button>();
            facilitiesButton.onClick.RemoveAllListeners();
            facilitiesButton.onClick.AddListener(()=> {
                ChangeScreen(UIScreens.FacilitiesMenu);
            });
            // Competitions
            Button compButton = MainMenu.transform.Find("Panel/Competitions").GetComponent<Button>();
            compButton.onClick.RemoveAllListeners();
            compButton.onClick.AddListener(()=> {
                // After the screen switch, the competitions menu is pointed at the user's own
                // club. The country data id comes from the club id and the league id from the same
                // id cast to short; a club id above 32767 would wrap in that cast.
                ChangeScreen(UIScreens.CompetitionsMenu);
                ChangeCompMenuToMatchCountry(Club.GetCountryDataID(Game.GetCurrentUserClubID()), Club.GetLeagueDataId((short)Game.GetCurrentUserClubID()));
            });
            // Transfers
            Button transfersButton = MainMenu.transform.Find("Panel/Transfers").GetComponent<Button>();
            transfersButton.onClick.RemoveAllListeners();
            transfersButton.onClick.AddListener(()=> {
                // Each ChangeScreen overload takes a sub-screen selector; here the transfer menu
                // opens directly on its TransferList view.
                ChangeScreen(UIScreens.TransferMenu, TransferScreen.ScreenTypes.TransferList);
            });
            // Shop
            Button shopButton = MainMenu.transform.Find("Panel/Shop").GetComponent<Button>();
            shopButton.onClick.RemoveAllListeners();
            shopButton.onClick.AddListener(()=> {
                ChangeScreen(UIScreens.ShopScreen, ShopScreen.ScreenTypes.Bundles);
            });
            // Community

            if (!Game.isDesktop) {
                // For the one application identifier compared here, the Community entry is hidden.
                // For every other identifier, its label is set from the "community-page-heading"
                // translation and it opens the community screen.
                if (Application.identifier != "com.jallevik.sm2018") {
                    Button communityButton = MainMenu.transform.Find("Panel/Community").GetComponent<Button>();
                    communityButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("community-page-heading");
                    communityButton.onClick.RemoveAllListeners();
                    communityButton.onClick.AddListener(()=> {
                        ChangeScreen(UIScreens.CommunityScreen);
                    });
                } else {
                    MainMenu.transform.Find("Panel/Community").gameObject.SetActive(false);
                }

            }

            // Settings
            Button settingsButton = MainMenu.transform.Find("Settings").GetComponent<Button>();
            settingsButton.onClick.RemoveAllListeners();
            settingsButton.onClick.AddListener(()=> {
                // Settings does not change screen. It opens a modal through the ModalController
                // singleton.
                ModalController.Instance().ShowSettingsModal();
            });
            // Support blob on main menu.
            settingsBlob = settingsButton.transform.Find("Blob").gameObject;
            UpdateSupportBlobImages(false);
            // Global Search
            Button searchButton = MainMenu.transform.Find("Panel/Search").GetComponent<Button>();
            searchButton.onClick.RemoveAllListeners();
            searchButton.onClick.AddListener(()=> {
                // The screen is switched first and the search state is reset afterwards. The
                // side-panel SearchPlayer tab repeats this same pair of calls.
                ChangeScreen(UIScreens.PlayerSearchScreen);
                ClubSearchScreen.resetSearch();
            });

            // Setup padding toggle screen side nav bars
            Button SidePanelSquadTab = leftPanel.transform.Find("ClubTabs/SquadTab").GetComponent<Button>();
            // The ClubTabs group maps each tab one-to-one onto a club screen, using the same
            // clear-then-add pattern as the main menu.
            SidePanelSquadTab.onClick.RemoveAllListeners();
            SidePanelSquadTab.onClick.AddListener(()=>{
                ChangeScreen(UIScreens.SquadMenu);
            });

            Button SidePanelTacticsTab = leftPanel.transform.Find("ClubTabs/TacticsTab").GetComponent<Button>();
            SidePanelTacticsTab.onClick.RemoveAllListeners();
            SidePanelTacticsTab.onClick.AddListener(()=> {
                ChangeScreen(UIScreens.Tactics);
            });
            Button SidePanelScheduleTab = leftPanel.transform.Find("ClubTabs/ScheduleTab").GetComponent<Button>();
            SidePanelScheduleTab.onClick.RemoveAllListeners();
            SidePanelScheduleTab.onClick.AddListener(()=> {
                ChangeScreen(UIScreens.FixturesList);
            });
            Button SidePanelFinanceTab = leftPanel.transform.Find("ClubTabs/FinanceTab").GetComponent<Button>();
            SidePanelFinanceTab.onClick.RemoveAllListeners();
            SidePanelFinanceTab.onClick.AddListener(()=> {
                ChangeScreen(UIScreens.Finance);
            });
            Button SidePanelClubTransfersTab = leftPanel.transform.Find("ClubTabs/ClubTransfersTab").GetComponent<Button>();
            SidePanelClubTransfersTab.onClick.RemoveAllListeners();
            SidePanelClubTransfersTab.onClick.AddListener(()=> {
                ChangeScreen(UIScreens.ClubTransfers);
            });
            Button SidePanelManagerTab = leftPanel.transform.Find("ClubTabs/ManagerTab").GetComponent<Button>();
            SidePanelManagerTab.onClick.RemoveAllListeners();
            SidePanelManagerTab.onClick.AddListener(()=> {
                // The manager tab opens ManagerScreen on its Profile sub-view.
                ChangeScreen(UIScreens.ManagerScreen, ManagerScreen.ScreenTypes.Profile);
            });

            Button SidePanelFacilitiesOverwiew = leftPanel.transform.Find("FacilitiesTabs/Overview").GetComponent<Button>();
            SidePanelFacilitiesOverwiew.onClick.RemoveAllListeners();
            SidePanelFacilitiesOverwiew.onClick.AddListener(()=> {
                ChangeScreen(UIScreens.FacilitiesMenu);
            });
            Button SidePanelFacilitiesTraining = leftPanel.transform.Find("FacilitiesTabs/Training").GetComponent<Button>();
            SidePanelFacilitiesTraining.onClick.RemoveAllListeners();
            SidePanelFacilitiesTraining.onClick.AddListener(()=> {
                // The facility tabs other than Overview pass FacilityScreenStackOpts with
                // forceScreen set to 2, while Overview calls ChangeScreen with no options.
                ChangeScreen(UIScreens.TrainingScreen, new FacilityScreenStackOpts { forceScreen = 2 });
            });
            Button SidePanelFacilitiesScouting = leftPanel.transform.Find("FacilitiesTabs/Scouting").GetComponent<Button>();
            SidePanelFacilitiesScouting.onClick.RemoveAllListeners();
            SidePanelFacilitiesScouting.onClick.AddListener(()=> {
                ChangeScreen(UIScreens.ScoutFacilityScreen, new FacilityScreenStackOpts { forceScreen = 2 });
            });
            Button SidePanelFacilitiesYouth = leftPanel.transform.Find("FacilitiesTabs/Youth").GetComponent<Button>();
            SidePanelFacilitiesYouth.onClick.RemoveAllListeners();
            SidePanelFacilitiesYouth.onClick.AddListener(()=> {
                ChangeScreen(UIScreens.YouthStadiumScreen, new FacilityScreenStackOpts { forceScreen = 2 });
            });
            Button SidePanelFacilitiesStadium = leftPanel.transform.Find("FacilitiesTabs/Stadium").GetComponent<Button>();
            SidePanelFacilitiesStadium.onClick.RemoveAllListeners();
            SidePanelFacilitiesStadium.onClick.AddListener(()=> {
                ChangeScreen(UIScreens.StadiumScreen, new FacilityScreenStackOpts { forceScreen = 2 });
            });

            // The five ShopTabs buttons all open ShopScreen, each with a different ScreenTypes
            // value: Bundles, Cash, Points, Credits and Spotlight.
            Button SidePanelShopBundles = leftPanel.transform.Find("ShopTabs/Bundles").GetComponent<Button>();
            SidePanelShopBundles.onClick.RemoveAllListeners();
            SidePanelShopBundles.onClick.AddListener(() =>{
                ChangeScreen(UIScreens.ShopScreen, ShopScreen.ScreenTypes.Bundles);
            });
            Button SidePanelShopCash = leftPanel.transform.Find("ShopTabs/Cash").GetComponent<Button>();
            SidePanelShopCash.onClick.RemoveAllListeners();
            SidePanelShopCash.onClick.AddListener(() =>
            {
                ChangeScreen(UIScreens.ShopScreen, ShopScreen.ScreenTypes.Cash);
            });
            Button SidePanelShopPoints = leftPanel.transform.Find("ShopTabs/Points").GetComponent<Button>();
            SidePanelShopPoints.onClick.RemoveAllListeners();
            SidePanelShopPoints.onClick.AddListener(() =>
            {
                ChangeScreen(UIScreens.ShopScreen, ShopScreen.ScreenTypes.Points);
            });
            Button SidePanelShopCredits = leftPanel.transform.Find("ShopTabs/Credits").GetComponent<Button>();
            SidePanelShopCredits.onClick.RemoveAllListeners();
            SidePanelShopCredits.onClick.AddListener(() =>
            {
                ChangeScreen(UIScreens.ShopScreen, ShopScreen.ScreenTypes.Credits);
            });
            Button SidePanelShopSpotlight = leftPanel.transform.Find("ShopTabs/Spotlight").GetComponent<Button>();
            SidePanelShopSpotlight.onClick.RemoveAllListeners();
            SidePanelShopSpotlight.onClick.AddListener(() =>
            {
                ChangeScreen(UIScreens.ShopScreen, ShopScreen.ScreenTypes.Spotlight);
            });
            // For the identifier checked here, the Cash and Points tab icons are swapped for
            // sprites loaded from the resources path given in each call. Resources.Load returns
            // null if no sprite exists at that path.
            if (Application.identifier == "com.jallevik.sm2018") {
                SidePanelShopCash.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/greencash1");
                SidePanelShopPoints.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("ChinaShop/clubpoint");
            }

            // Setup sidebar competitions
            DrawCompTabs(Club.GetAssociationID(Game.GetCurrentUserClubID()), Club.GetLeagueDataId((short)Game.GetCurrentUserClubID()));

            // Search Tabs
            Button SidePanelSearchPlayer = leftPanel.transform.Find("SearchTabs/SearchPlayer").GetComponent<Button>();
            SidePanelSearchPlayer.onClick.RemoveAllListeners();
            SidePanelSearchPlayer.onClick.AddListener(()=> {
                // SearchPlayer mirrors the main-menu Search button: it switches to the player
                // search screen, then resets ClubSearchScreen.
                ChangeScreen(UIScreens.PlayerSearchScreen);
                ClubSearchScreen.resetSearch();
            });
            Button SidePanelSearchWorld = leftPanel.transform.Find("SearchTabs/SearchWorld").GetComponent<Button>();
            SidePanelSearchWorld.onClick.RemoveAllListeners();
            SidePanelSearchWorld.onClick.AddListener(()=> {
                // World search only changes screen and does not reset any search state.
                ChangeScreen(UIScreens.PlayerWorldSearchScreen);
            });
            Button SidePanelSearchClub = leftPanel.transform.Find("SearchTabs/SearchClub").GetComponent<Button>();
            // 搜索俱乐部
            leftPanel.transform.Find("SearchTabs/SearchClub/Text").GetComponent<Text>().text = Translation.GetText("club") + " " + Translation.GetText("search");
            SidePanelSearchClub.onClick.RemoveAllListeners();
            SidePanelSearchClub.onClick.AddListener(()=> {
                ChangeScreen(UIScreens.ClubSearchScreen);
                // Club search resets SearchClubScreen, a different class from the ClubSearchScreen
                // reset used by the player search buttons.
                SearchClubScreen.resetSearch();
            });
            // Transfer Tabs
            Button SidePanelAllTransfers = leftPanel.transform.Find ("TransfersTabs/AllTransfers").GetComponent<Button> ();
            // The TransfersTabs buttons all open TransferMenu and differ only in the ScreenTypes
            // value passed.
            SidePanelAllTransfers.onClick.RemoveAllListeners ();
            SidePanelAllTransfers.onClick.AddListener (() => {
                ChangeScreen(UIScreens.TransferMenu, TransferScreen.ScreenTypes.AllTransfers);
            });
            Button SidePanelTobeTransfered = leftPanel.transform.Find ("TransfersTabs/TransferList").GetComponent<Button> ();
            SidePanelTobeTransfered.onClick.RemoveAllListeners ();
            SidePanelTobeTransfered.onClick.AddListener (() => {
                // The TransferList tab gives the same result as the main-menu Transfers button.
                ChangeScreen(UIScreens.TransferMenu, TransferScreen.ScreenTypes.TransferList);
            });
            Button SidePanelTobeLoaned = leftPanel.transform.Find ("TransfersTabs/LoanList").GetComponent<Button> ();
            SidePanelTobeLoaned.onClick.RemoveAllListeners ();
            SidePanelTobeLoaned.onClick.AddListener (() => {
                ChangeScreen(UIScreens.TransferMenu, TransferScreen.ScreenTypes.LoanList);
            });
            Button SidePanelShortList = leftPanel.transform.Find ("TransfersTabs/ShortList").GetComponent<Button> ();
            SidePanelShortList.onClick.RemoveAllListeners ();
            SidePanelShortList.onClick.AddListener (() => {
                ChangeScreen(UIScreens.TransferMenu, TransferScreen.ScreenTypes.ShortList);
            });
            Button SidePanelFreeAgents = leftPanel.transform.Find ("TransfersTabs/FreeTransfer").GetComponent<Button> ();
            SidePanelFreeAgents.onClick.RemoveAllListeners ();
            SidePanelFreeAgents.onClick.AddListener (() => {
                // The FreeTransfer tab opens the FreeTransferList view.
                ChangeScreen(UIScreens.TransferMenu, TransferScreen.ScreenTypes.FreeTransferList);
            });
            // 自由球员
            SidePanelFreeAgents.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("free-agent");

        } else {
            // Desktop builds skip every lookup above, so none of these mobile side-bar children
            // need to exist in the desktop layout.
            SetupNavBarDesktop();
        }

    }
}
