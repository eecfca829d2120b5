/*
 * Builds and rewires the sidebar's competition tabs and switches which secondary sidebar panel is
 * shown. DrawCompTabs labels the league tab, four domestic cup tabs and one tab per continental
 * competition, and binds each to a ChangeScreen call. ToggleSideBarTabs and HideSelectedSubMenu
 * show or hide the panels held in secondSideBars, and ToggleSideBarTabs records the choice in
 * currentSideBar. SetContinentalCompTabsSelected finds a continental tab by its position in
 * g_continentalCompetitions, so it relies on the same enumeration order that DrawCompTabs used
 * when it numbered the tabs.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class UI : MonoBehaviour {

    // COMPETITION TABS
    void DrawCompTabs(int countryID, int leagueID) {
        // The desktop and mobile branches do the same work on the same child paths under sideBar.
        // The one difference is the extra ContinentalCup1 hiding near the end of the desktop
        // branch.
        if(Game.isDesktop) {
            Button b = sideBar.transform.Find("CompetitionTabs/LeagueTab").GetComponent<Button>();
            b.transform.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(2, leagueID, countryID);
            // Listeners are cleared before each bind because the method can run again for a new
            // country or league. Without this, a click would fire one ChangeScreen per earlier
            // draw. RemoveAllListeners only drops listeners added at runtime, not persistent ones
            // set in the editor.
            b.onClick.RemoveAllListeners();
            b.onClick.AddListener(() => { ChangeScreen(Screens.LeagueView, leagueID); });
            Transform cup = sideBar.transform.Find("CompetitionTabs/CupTab");
            // Cup slots 0 to 3 map to CupTab, CupTab2, ShieldTab and SuperCupTab. A tab is shown
            // only when Cup.Exists is true for that slot in this country, so a tab left on from an
            // earlier country is turned off again.
            if(Cup.Exists(countryID, 0)) {
                cup.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(3, 0, countryID);
                cup.GetComponent<Button>().onClick.RemoveAllListeners();
                cup.GetComponent<Button>().onClick.AddListener(() => {
                    // The lambda captures countryID, not a cup object. GetCup therefore runs on
                    // the current g_season when the tab is clicked, not when the tab is drawn.
                    ChangeScreen(Screens.Cup, Game.instance.g_season.GetCup(countryID, 0));
                });
                cup.gameObject.SetActive(true);
            }
            else {
                cup.gameObject.SetActive(false);
            }
            Transform cup2 = sideBar.transform.Find("CompetitionTabs/CupTab2");
            if(Cup.Exists(countryID, 1)) {
                cup2.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(3, 1, countryID);
                cup2.GetComponent<Button>().onClick.RemoveAllListeners();
                cup2.GetComponent<Button>().onClick.AddListener(() => {
                    ChangeScreen(Screens.Cup, Game.instance.g_season.GetCup(countryID, 1));
                });
                cup2.gameObject.SetActive(true);
            }
            else {
                cup2.gameObject.SetActive(false);
            }
            Transform cup3 = sideBar.transform.Find("CompetitionTabs/ShieldTab");
            if(Cup.Exists(countryID, 2)) {
                cup3.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(3, 2, countryID);
                cup3.GetComponent<Button>().onClick.RemoveAllListeners();
                cup3.GetComponent<Button>().onClick.AddListener(() => {
                    ChangeScreen(Screens.Cup, Game.instance.g_season.GetCup(countryID, 2));
                });
                cup3.gameObject.SetActive(true);
            }
            else {
                cup3.gameObject.SetActive(false);
            }
            Transform cup4 = sideBar.transform.Find("CompetitionTabs/SuperCupTab");
            if(Cup.Exists(countryID, 3)) {
                cup4.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(3, 3, countryID);
                cup4.GetComponent<Button>().onClick.RemoveAllListeners();
                cup4.GetComponent<Button>().onClick.AddListener(() => {
                    ChangeScreen(Screens.Cup, Game.instance.g_season.GetCup(countryID, 3));
                });
                cup4.gameObject.SetActive(true);
            }
            else {
                cup4.gameObject.SetActive(false);
            }
            // Tab names come from the enumeration position of the dictionary values. For example,
            // two competitions activate ContinentalCup0 and ContinentalCup1. A child named
            // ContinentalCup{i} must exist for every competition, or Find returns null and the
            // chained call throws.
            int i = 0;
            foreach(ContinentalComp comp in Game.instance.g_continentalCompetitions.Values) {
                int compId = comp.competitionid;
                // compId is a fresh local on each pass, so each tab's lambda keeps its own
                // competition id.
                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i).gameObject.SetActive(true);
                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i).GetComponent<Button>().onClick.RemoveAllListeners();
                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i).GetComponent<Button>().onClick.AddListener(() => {
                    ChangeScreen(Screens.ContinentalComp, new ContinentalCompScreenStackOpts() { CompID = compId });
                });
                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i + "/Text").GetComponent<Text>().text = ContinentalComp.GetName(compId);
                i += 1;
            }
            // With no competitions the loop never runs, so this is the only thing that turns off a
            // ContinentalCup0 left active by an earlier draw.
            if(Game.instance.g_continentalCompetitions.Count == 0) {
                sideBar.transform.Find("CompetitionTabs/ContinentalCup0").gameObject.SetActive(false);
            }
            if(Game.instance.g_continentalCompetitions.Count == 1) {
                sideBar.transform.Find("CompetitionTabs/ContinentalCup1").gameObject.SetActive(false);
            }
        }
        else {
            // On mobile, the same tab paths are filled through sideBar. The secondSideBars
            // CompTabs panel is later looked up for ContinentalCup children when a selection is
            // marked.
            Button b = sideBar.transform.Find("CompetitionTabs/LeagueTab").GetComponent<Button>();
            b.transform.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(2, leagueID, countryID);
            b.onClick.RemoveAllListeners();
            b.onClick.AddListener(delegate {ChangeScreen(Screens.LeagueView,leagueID); });
            Transform cup = sideBar.transform.Find("CompetitionTabs/CupTab");
            if(Cup.Exists(countryID, 0)) {
                cup.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(3, 0, countryID);
                cup.GetComponent<Button>().onClick.RemoveAllListeners();
                cup.GetComponent<Button>().onClick.AddListener(() => {
                    ChangeScreen(Screens.Cup, Game.instance.g_season.GetCup(countryID, 0));
                });
                cup.gameObject.SetActive(true);
            }
            else {
                cup.gameObject.SetActive(false);
            }
            Transform cup2 = sideBar.transform.Find("CompetitionTabs/CupTab2");
            if(Cup.Exists(countryID, 1)) {
                cup2.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(3, 1, countryID);
                cup2.GetComponent<Button>().onClick.RemoveAllListeners();
                cup2.GetComponent<Button>().onClick.AddListener(() => {
                    ChangeScreen(Screens.Cup, Game.instance.g_season.GetCup(countryID, 1));
                });
                cup2.gameObject.SetActive(true);
            }
            else {
                cup2.gameObject.SetActive(false);
            }
            Transform cup3 = sideBar.transform.Find("CompetitionTabs/ShieldTab");
            if(Cup.Exists(countryID, 2)) {
                cup3.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(3, 2, countryID);
                cup3.GetComponent<Button>().onClick.RemoveAllListeners();
                cup3.GetComponent<Button>().onClick.AddListener(() => {
                    ChangeScreen(Screens.Cup, Game.instance.g_season.GetCup(countryID, 2));
                });
                cup3.gameObject.SetActive(true);
            }
            else {
                cup3.gameObject.SetActive(false);
            }
            Transform cup4 = sideBar.transform.Find("CompetitionTabs/SuperCupTab");
            if(Cup.Exists(countryID, 3)) {
                cup4.Find("Text").GetComponent<Text>().text = Helpers.getCompetitionName(3, 3, countryID);
                cup4.GetComponent<Button>().onClick.RemoveAllListeners();
                cup4.GetComponent<Button>().onClick.AddListener(() => {
                    ChangeScreen(Screens.Cup, Game.instance.g_season.GetCup(countryID, 3));
                });
                cup4.gameObject.SetActive(true);
            }
            else {
                cup4.gameObject.SetActive(false);
            }
            // This uses the same index-based naming as the desktop loop, so tab i again stands for
            // the i-th dictionary value.
            int i = 0;
            foreach(ContinentalComp comp in Game.instance.g_continentalCompetitions.Values) {
                int compId = comp.competitionid;
                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i).gameObject.SetActive(true);
                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i).GetComponent<Button>().onClick.RemoveAllListeners();
                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i).GetComponent<Button>().onClick.AddListener(() => {
                    ChangeScreen(Screens.ContinentalComp, new ContinentalCompScreenStackOpts() { CompID = compId });
                });
                sideBar.transform.Find("CompetitionTabs/ContinentalCup" + i + "/Text").GetComponent<Text>().text = ContinentalComp.GetName(compId);
                i += 1;
            }
            // On mobile, only ContinentalCup0 is turned off here, and only when the collection is
            // empty.
            if(Game.instance.g_continentalCompetitions.Count == 0) {
                sideBar.transform.Find("CompetitionTabs/ContinentalCup0").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Turns off every panel in secondSideBars without touching currentSideBar. The dictionary
    /// needs an entry for every SecondSideBars value, or the indexer throws KeyNotFoundException.
    /// </summary>
    public void HideSelectedSubMenu() {
        foreach(SecondSideBars tab in System.Enum.GetValues(typeof(SecondSideBars))) {
            secondSideBars[tab].SetActive(false);
        }
    }
    /// <summary>
    /// A null selectedTabs never equals any enum value in the lifted comparison. All panels are
    /// then turned off and currentSideBar keeps its previous value.
    /// </summary>
    void ToggleSideBarTabs(SecondSideBars? selectedTabs) {
        if(!Game.isDesktop) {
            foreach(SecondSideBars tab in System.Enum.GetValues(typeof(SecondSideBars))) {
                // On mobile, only the matching panel is activated, and it becomes currentSideBar.
                if(selectedTabs == tab) {
                    secondSideBars[tab].SetActive(true);
                    currentSideBar = selectedTabs.Value;
                }
                else {
                    secondSideBars[tab].SetActive(false);
                }
            }
        }
        else {
            // On desktop, every panel ends up inactive, including the selected one. currentSideBar
            // is still updated, so later code can tell which tab was chosen.
            foreach(SecondSideBars tab in System.Enum.GetValues(typeof(SecondSideBars))) {
                if(selectedTabs == tab) {
                    secondSideBars[tab].SetActive(false);
                    currentSideBar = selectedTabs.Value;
                }
                else {
                    secondSideBars[tab].SetActive(false);
                }
            }
        }
        
    }

    /// <summary>
    /// Turns a competition id into the index used in the ContinentalCup{index} tab names.
    /// </summary>
    public void SetContinentalCompTabsSelected(int compID) {
        //get index of the continental comp with the give id in g_continentalCompetitions
        int comp = 0;
        // The loop walks the dictionary in the same order DrawCompTabs used. For example, with ids
        // 7 then 9, compID 9 stops at comp 1 and picks ContinentalCup1. If no id matches, comp
        // ends equal to the number of competitions.
        foreach(ContinentalComp c in Game.instance.g_continentalCompetitions.Values) {
            if(compID == c.competitionid) {
                break;
            }
            comp += 1;
        }
        // The tab is marked selected only on mobile, through the TabsBlue component on the
        // CompTabs panel. Its child must be named ContinentalCup followed by the index.
        if(!Game.isDesktop) {
            secondSideBars[SecondSideBars.CompTabs].GetComponent<TabsBlue>().TabSelected(secondSideBars[SecondSideBars.CompTabs].transform.Find("ContinentalCup" + comp).gameObject);
        }
    }
}
