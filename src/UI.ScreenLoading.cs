/*
 * Preloads UI prefabs, builds the persistent overlay pieces of the UI class and routes screen
 * changes. LoadAllScreensIntoMemory is a coroutine that walks a fixed list of Resources paths in
 * five batches. It loads each path through LoadScreenIntoMemory, instances the prefab under a
 * hidden anchor, and destroys each batch before starting the next. CheckForOverlayElement calls
 * CreateOverlayElement to build the side bar, top bar or modal controller only when the matching
 * field is null, and CreateOverlayElement stores the new object in that field. The parameterless
 * ChangeScreen reads the queued screen, and its competition or cup, from Game.instance and
 * forwards to the other ChangeScreen overloads.
 */
using DG.Tweening;
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class UI : MonoBehaviour
{
    /// <summary>
    /// Runs as a coroutine, so it does nothing unless started with StartCoroutine. The loadingUI
    /// flag makes it one-shot: the flag is set true before the first yield and is never cleared
    /// here. A second call, even one made while the first is still suspended, therefore skips the
    /// whole body and loads nothing.
    /// </summary>
    public IEnumerator LoadAllScreensIntoMemory()
    {
        if (!loadingUI)
        {
            print("STARTING LOADING SCREENS");
            
            // Every instance below is parented to this anchor, which is deactivated before
            // anything is added. The copies are therefore inactive in the hierarchy: they are
            // never drawn, and their Awake and OnEnable do not run while they exist.
            GameObject loadingAnchor = new GameObject();
            loadingAnchor.SetActive(false);
            // The flag is set before any yield, so an overlapping call sees it at once instead of
            // starting a second pass over the same paths.
            loadingUI = true;

            //Modal screens
            List<GameObject> createdObjects = new List<GameObject>();
            // Each entry follows the same three steps: start an async load, poll isDone once per
            // end of frame, then instantiate the result. If the request is already done when first
            // checked, the wait loop is skipped and no frame is spent. A path with no GameObject
            // prefab leaves asset null, and Instantiate with a null original throws. That ends the
            // coroutine with loadingUI still true and the anchor left in the scene.
            ResourceRequest req = LoadScreenIntoMemory("Screens/CountryPickerScreen");        
            while (!req.isDone) yield return new WaitForEndOfFrame();
            // The as cast gives null when the loaded asset is not a GameObject. The instance goes
            // into createdObjects so the whole batch can be destroyed together by the loop below.
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/ClubPickerScreenMobile");        
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/ClubInboxScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/SaveLoadModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/SettingsModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/UsernameModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));           
            req = LoadScreenIntoMemory("Modals/ChangeNameModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/LanguageModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            // The first batch of eight instances is destroyed here. Unity's Destroy takes effect
            // at the end of the current frame rather than immediately. Only the instances are
            // removed; this method never unloads the prefab assets the requests brought in.
            for (int i = 0; i < createdObjects.Count; i++)
            {
                Destroy(createdObjects[i]);
            }
            // A fresh list means the next destroy loop only touches objects added after this
            // point, never the ones just queued for destruction.
            createdObjects = new List<GameObject>();
            
            // Second batch: fifteen screens, kept alive together until the next destroy loop. This
            // caps the hidden instances of this group at fifteen at any moment.
            req = LoadScreenIntoMemory("Screens/SquadScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/TacticsScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/ContinentalCompScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/MatchDayResultsFixturesScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/MatchPreviewScreen");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/MatchReportScreen");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/CupDrawScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/ClubFinancesScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/ClubOverviewScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/ClubWorldScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/ClubSearchScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/ClubScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/ShopScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/LeagueTablesScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/ManagerScreen");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            for (int i = 0; i < createdObjects.Count; i++)
            {
                Destroy(createdObjects[i]);
            }
            createdObjects = new List<GameObject>();

            // Third batch of twelve. The debug schedule screen is loaded the same way as the
            // others, with no condition around it.
            req = LoadScreenIntoMemory("Screens/Facilities/TrainingScreen");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/Facilities/ScoutScreen");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/UnmanageableOverviewScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Debug/ScheduleDebugScreen");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/ClubListScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/ScheduleScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/ClubTransferScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/Facilities/YouthScreen");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/Facilities/StadiumScreen");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/FacilitiesOverviewScreen");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/CupScreenMobile");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Screens/TransferScreen");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            for (int i = 0; i < createdObjects.Count; i++)
            {
                Destroy(createdObjects[i]);
            }
            createdObjects = new List<GameObject>();

            // Fourth and largest batch, seventeen modal prefabs. The method reaches its peak
            // number of live hidden instances just before the destroy loop that follows.
            req = LoadScreenIntoMemory("Modals/BonusModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/PlayerProfileModalCard");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/PlayerProfileModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/PlayerPosModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/PlayerRolesModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/PlayerNatModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/CountryModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/GenericGridModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/GenericVerticalModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/SelectScoutPositionModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/ScoutAssignmentsModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/TrainingReportModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/LeaguesModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/ClubsModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/PlayerRatingModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/JobOffersModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/SquadModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            for (int i = 0; i < createdObjects.Count; i++)
            {
                Destroy(createdObjects[i]);
            }
            createdObjects = new List<GameObject>();
            // Last batch of thirteen, ending with the XP toast. It follows the same load, wait,
            // instantiate and destroy pattern.
            req = LoadScreenIntoMemory("Modals/PlayerAgeModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/PlayerValueModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/TransferStatusModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/ConfirmModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/MatchReportModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/InboxMessageModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/LeagueSelectModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/AssignScoutModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/LevelupModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/FacilityUpgradeModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/TrainingDrillModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/HelpModal");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            req = LoadScreenIntoMemory("Modals/XPToast");
            while (!req.isDone) yield return new WaitForEndOfFrame();
            createdObjects.Add(Instantiate(req.asset as GameObject, loadingAnchor.transform));
            for (int i = 0; i < createdObjects.Count; i++)
            {
                Destroy(createdObjects[i]);
            }
            createdObjects = new List<GameObject>();

            // The anchor goes last, after every batch has been queued for destruction. loadingUI
            // stays true, so this component never runs the load again.
            Destroy(loadingAnchor);
            // Reached only if every path loaded and instantiated without throwing. It pairs with
            // the start message at the top.
            print("DONE LOADING SCREENS");
        }
    }

    /// <summary>
    /// A thin wrapper over Resources.LoadAsync. The path is relative to a Resources folder and has
    /// no file extension. The returned request reports completion through isDone and holds the
    /// result in asset.
    /// </summary>
    ResourceRequest LoadScreenIntoMemory(string objectName)
    {
        return Resources.LoadAsync<GameObject>(objectName);
    }

    /// <summary>
    /// Builds one overlay element from a prefab and records it in its field without checking for an
    /// existing one. Calling it twice with the same ID leaves two instances, with the field
    /// pointing at the newer one. CheckForOverlayElement is the guarded entry point.
    /// </summary>
    public void CreateOverlayElement(Constants.OverlayElement ID)
    {
        GameObject go = null;

        // go stays null in the default case, and nothing after the switch reads it. An ID with no
        // case is therefore a silent no-op.
        switch (ID)
        {
            case Constants.OverlayElement.SIDE_BAR:
                // Game.isDesktop picks between two prefab paths. Both branches share the naming
                // and tab wiring below, so the desktop and mobile prefabs must contain the same
                // child names.
                if (Game.isDesktop)
                {
                    // Passing false for worldPositionStays keeps the prefab's local layout
                    // relative to the overlay canvas instead of preserving its world position.
                    go = Instantiate(Resources.Load<GameObject>("SideBar_Desktop"), overlayCanvas.transform, false);
                }
                else
                {
                    go = Instantiate(Resources.Load<GameObject>("Overlay/SideBar"), overlayCanvas.transform, false);
                }
                // Renaming replaces the "(Clone)" suffix that Instantiate appends, so the object
                // in the hierarchy is called SideBar.
                go.name = "SideBar";
                sideBar = go;
                // Translation runs on the fresh instance right after it is stored in sideBar and
                // before its tab groups are registered.
                Translation.TranslateSideBar(sideBar);
                // Transform.Find with a plain name searches only direct children. If any of these
                // nine names is missing, Find returns null and reading gameObject throws, so the
                // tab groups after it are not registered. Each assignment overwrites the entry
                // left by any earlier side bar.
                secondSideBars[SecondSideBars.ClubTabs] = go.transform.Find("ClubTabs").gameObject;
                secondSideBars[SecondSideBars.FacilitiesTabs] = go.transform.Find("FacilitiesTabs").gameObject;
                secondSideBars[SecondSideBars.CompTabs] = go.transform.Find("CompetitionTabs").gameObject;
                secondSideBars[SecondSideBars.TransferTabs] = go.transform.Find("TransfersTabs").gameObject;
                secondSideBars[SecondSideBars.ShopTabs] = go.transform.Find("ShopTabs").gameObject;
                secondSideBars[SecondSideBars.SettingsTab] = go.transform.Find("SettingsTabs").gameObject;
                secondSideBars[SecondSideBars.SearchTabs] = go.transform.Find("SearchTabs").gameObject;
                secondSideBars[SecondSideBars.OppClubTabs] = go.transform.Find("OppClubTabs").gameObject;
                secondSideBars[SecondSideBars.CommunityTabs] = go.transform.Find("CommunityTabs").gameObject;
                sideBar = go;
                break;
            // Same desktop or mobile choice as the side bar, but with no child lookups. topBar
            // keeps only the latest instance.
            case Constants.OverlayElement.TOP_BAR:                
                if (Game.isDesktop)
                {
                    go = Instantiate(Resources.Load<GameObject>("TopBar_Desktop"), overlayCanvas.transform, false);
                }
                else
                {
                    go = Instantiate(Resources.Load<GameObject>("Overlay/TopBar"), overlayCanvas.transform, false);
                }
                go.name = "TopBar";
                topBar = go;
                break;
            case Constants.OverlayElement.MODAL_CONTROLLER:
                // The modal controller has one prefab shared by desktop and mobile. Like the other
                // elements, it is parented to the overlay canvas in local space.
                go = Instantiate(Resources.Load<GameObject>("ModalController"), overlayCanvas.transform, false);
                go.name = "ModalController";
                modalController = go;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Creates an element only when its field is null, so repeated calls keep one instance per ID.
    /// Unity's overloaded == treats a destroyed object as null, so an element destroyed elsewhere
    /// is rebuilt on the next check.
    /// </summary>
    public void CheckForOverlayElement(Constants.OverlayElement ID)
    {
        switch (ID)
        {
            case Constants.OverlayElement.SIDE_BAR:
                if (sideBar == null)
                {
                    CreateOverlayElement(ID);
                }
                break;
            case Constants.OverlayElement.TOP_BAR:
                if (topBar == null)
                {
                    CreateOverlayElement(ID);
                }
                break;
            case Constants.OverlayElement.MODAL_CONTROLLER:
                if (modalController == null)
                {
                    CreateOverlayElement(ID);
                }
                break;
            default:
                break;
        }
    }
    
    /// <summary>
    /// Logs the ID, then forwards to the two-argument overload with null as the second argument.
    /// </summary>
    public void ChangeScreen(int screenID)
    {
        Debug.Log("+++ ID:" + screenID);
        ChangeScreen(screenID, null);
    }

    /// <summary>
    /// Moves to the screen held in Game.instance.nextScreen, where -1 means nothing is queued.
    /// </summary>
    public void ChangeScreen()
    {
        if (Game.instance.nextScreen != -1)
        {
            // The news screen is passed a context object. A non-null competition wins over a cup,
            // and when both are null no screen change happens at all.
            if (Game.instance.nextScreen == (int)Constants.Screens.NewsScreen)
            {
                if (Game.instance.competition != null)
                {
                    // The second argument's static type decides at compile time which ChangeScreen
                    // overload is called, so the competition and cup branches may bind to
                    // different overloads.
                    ChangeScreen(Game.instance.nextScreen, Game.instance.competition);
                }
                else if (Game.instance.cup != null)
                {
                    ChangeScreen(Game.instance.nextScreen, Game.instance.cup);
                }
            }
            else
            {
                // Every other queued screen goes through the single-argument overload, so it is
                // logged and given a null second argument.
                ChangeScreen(Game.instance.nextScreen);
            }
        }
        else
        {
            // With nothing queued, the overview (Screens.ManagerScreen) is shown only when g_matchday_flowpos is 0;
            // for any other value this call does nothing.
            if (Game.instance.g_matchday_flowpos == 0)
            {
                ChangeScreen((int)Constants.Screens.ManagerScreen, false);
            }
        }
    }
}
