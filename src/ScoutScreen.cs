/*
 * Draws and updates the scouting screen, a Unity component with two panels: the scouting network's
 * facility tree and the agenda of scouts and reports. switchScreens binds the tab buttons and
 * shows one panel, which is then drawn from the game's state. The public row methods take a scout
 * id, a report's search id or its index in g_ScoutingSearch, and redraw, show or hide single rows
 * found by name. Scout rows are looked up under Agenda/Scouts, and report rows sit in the country
 * or player list, chosen by the report's type. A report counts as running while its dateend is
 * DateTime.MaxValue, and as completed otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scouting screen: the scouting network (its facility tree) and the agenda: the scouts, the
/// search for a player to scout and the reports, country and player reports apart. Report rows
/// are named after the report's search id, scout rows after the scout's id.
/// </summary>
public class ScoutScreen : MonoBehaviour
{
    /// <summary>
    /// Caps the name search: players past the twenty best by rating never appear, however many
    /// names match.
    /// </summary>
    private const int MAX_PLAYER_SEARCH_RESULTS = 20;

    /// <summary>
    /// The values are the facility screen constants, so a screen number passed as an int maps onto
    /// these members.
    /// </summary>
    public enum screens
    {
        techTree = Constants.CONST_FACILITY_TECH_TREE_SCREEN,
        agenda = Constants.CONST_FACILITY_ACTIVITY_SCREEN
    }

    /// <summary>
    /// The link's target is the search id, so it leads back to one report.
    /// </summary>
    public static string GetLink(string searchId)
    {
        return Helpers.GetLinkText(Translation.GetText("scout-report"), Helpers.LinkTextType.ScoutReport, searchId);
    }

    /// <summary>
    /// Opens a completed country report: the players it found with their scouted ratings.
    /// </summary>
    public static void ViewCountryScoutReport(string searchId)
    {
        ModalController.Instance().ShowScoutReportModal(searchId);
    }

    public void switchScreens(int screen)
    {
        // The tab buttons are bound again on every call, and each calls back into this method, so
        // a tab click redraws its panel from the current state.
        UIRows.SetButton(transform.Find("Tabs/TechTreeTab"), Translation.GetText("scouting-network"), () => switchScreens((int)screens.techTree));
        UIRows.SetButton(transform.Find("Tabs/AgendaTab"), Translation.GetText("scout-assignments"), () => switchScreens((int)screens.agenda));

        // Any number other than techTree, including an unknown one, shows the agenda.
        bool agenda = screen != (int)screens.techTree;
        transform.Find("TechTree").gameObject.SetActive(!agenda);
        transform.Find("Agenda").gameObject.SetActive(agenda);

        if (agenda)
        {
            DrawAgenda();
        }
        else
        {
            DrawTechTree();
        }
    }

    /// <summary>
    /// Each unlockable of the scouting network with its level and its buy button; a purchase
    /// hires the scouts a higher number of scouts allows.
    /// </summary>
    private void DrawTechTree()
    {
        Transform list = transform.Find("TechTree/Items");
        // All rows are hidden first; only those of the tree's current unlockables are shown again
        // by name below.
        UIRows.HideRows(list);
        foreach (FacilityBranch branch in Constants.CONST_FACILITY_TECH_TREES[Constants.CONST_FACILITIES_SCOUTING_NETWORK].Branches)
        {
            foreach (FacilityUnlockable unlockable in branch.unlockables)
            {
                int level;
                // A facility never bought has no entry, and TryGetValue leaves level at 0, so its
                // row reads "0 / max".
                Game.instance.FacilityLevels.TryGetValue(unlockable.id, out level);
                Transform row = UIRows.ShowRow(list, "Facility" + unlockable.id);
                UIRows.SetText(row, "Name", Translation.GetText(unlockable.nameKey));
                UIRows.SetText(row, "Level", level + " / " + unlockable.maxLevel);
                UIRows.SetText(row, "Cost", unlockable.cost + " " + Translation.GetText("club-points"));
                // After a purchase the scouts are refreshed before the tree is redrawn, so the new
                // level and any added scouts show at once.
                UIRows.SetFacilityBuyButton(row, branch, unlockable, () =>
                {
                    Scouting.RefreshScouts();
                    DrawTechTree();
                });
            }
        }
    }

    private void DrawAgenda()
    {
        Transform agenda = transform.Find("Agenda");
        UIRows.SetText(agenda, "ScoutsTitle", Translation.GetText("scouts"));
        agenda.Find("Scouts");
        UIRows.SetText(agenda, "PlayerSearch/Title", Translation.GetText("scout-a-player"));
        agenda.Find("PlayerSearch/PlayerName").GetComponent<InputField>();
        UIRows.SetButton(agenda.Find("PlayerSearch/SearchBtn"), Translation.GetText("search"), SearchPlayers);
        // Results of an earlier name search are cleared whenever the agenda is drawn.
        UIRows.HideRows(agenda.Find("PlayerSearch/Results"));
        UIRows.SetText(agenda, "CountryReportsTitle", Translation.GetText("scout-country-reports"));
        agenda.Find("CountryReports");
        UIRows.SetText(agenda, "PlayerReportsTitle", Translation.GetText("scout-player-reports"));
        agenda.Find("PlayerReports");
        // After marking, the report rows and count badges are refreshed so the New flags and
        // counts drop to zero together.
        UIRows.SetButton(agenda.Find("MarkAllViewedBtn"), Translation.GetText("scout-mark-all-viewed"), () =>
        {
            Scouting.SetAllScoutReportsViewed();
            Scouting.RefreshScoutReports();
            UpdateScoutBlobs();
        });

        // The static titles and buttons are set first; the scouts and reports are drawn next, and
        // the badges are counted last so they match the drawn rows.
        Scouting.InitScoutScreen();
        UpdateScoutBlobs();
    }

    /// <summary>
    /// Players whose name holds the typed text, best first, with what the latest report on him
    /// found; a row sends a scout to watch him.
    /// </summary>
    private void SearchPlayers()
    {
        // The typed text is trimmed, stripped of diacritics and lower-cased, the same treatment
        // each name gets below, so "  Jose " matches a name spelled with an accent.
        string text = Helpers.RemoveDiacritics(transform.Find("Agenda/PlayerSearch/PlayerName").GetComponent<InputField>().text.Trim()).ToLower();
        Transform list = transform.Find("Agenda/PlayerSearch/Results");
        UIRows.HideRows(list);
        // Empty text leaves the list empty instead of listing every player.
        if (text.Length == 0)
        {
            return;
        }

        // Every player in g_PlayerData is searched, the user's own squad included; matches are
        // sorted by stored rating before the cap is applied.
        IEnumerable<int> players = Game.instance.g_PlayerData.Keys
            .Where(p => Helpers.RemoveDiacritics(Player.GetName(p)).ToLower().Contains(text))
            .OrderByDescending(p => Game.instance.g_PlayerData[p].Rating)
            .Take(MAX_PLAYER_SEARCH_RESULTS);
        foreach (int playerId in players)
        {
            // The button's closure keeps this per-row copy, so each row scouts its own player.
            int id = playerId;
            Transform row = UIRows.ShowRow(list, "Player" + id);
            UIRows.SetText(row, "Pos", Helpers.GetPlayerPositionString(Player.GetPosition(id, true)));
            UIRows.SetText(row, "Name", Player.GetName(id));
            UIRows.SetText(row, "Club", Club.GetName(Player.GetClubID(id)));
            // Null when no report on him exists; the Scouted label is then hidden.
            ScoutSearchPlayer scouted = Scouting.FindPlayerReportWithinScoutReports(id);
            row.Find("Scouted").gameObject.SetActive(scouted != null);
            if (scouted != null)
            {
                UIRows.SetText(row, "Scouted", Translation.GetText("scout-scouted") + ": " + GetScoutedText(scouted));
            }
            UIRows.SetButton(row.Find("ScoutBtn"), Translation.GetText("scout-player"), () => ScoutPlayer(id));
        }
    }

    /// <summary>
    /// Sends the first idle scout to watch the player; an error is shown when none can go.
    /// </summary>
    public void ScoutPlayer(int playerId)
    {
        // Only on success are the results cleared; after a failure the list stays so the user can
        // pick again.
        if (Scouting.CreateScoutPlayerReport(playerId))
        {
            UIRows.HideRows(transform.Find("Agenda/PlayerSearch/Results"));
        }
    }

    /// <summary>
    /// Whether the row shows the scout busy or idle follows from his running report in
    /// g_ScoutingSearch.
    /// </summary>
    public void AddScout(int scoutId)
    {
        Scout scout = Game.instance.g_Scouts[scoutId];
        int index = scout.GetCurrentAssignmentIndex();
        if (index > -1)
        {
            SetScoutOnAssignment(scoutId, index);
        }
        else
        {
            SetScoutAvailable(scoutId);
        }
    }

    public void RemoveScouts()
    {
        UIRows.HideRows(transform.Find("Agenda/Scouts"));
    }

    public void SetScoutAvailable(int scoutId)
    {
        Transform row = DrawScoutRow(scoutId, Translation.GetText("scout-available"));
        // An idle scout has nothing to recall, so only the assign button is shown.
        row.Find("RecallBtn").gameObject.SetActive(false);
        UIRows.SetButton(row.Find("AssignBtn"), Translation.GetText("scout-assign"), () => AssignScout(scoutId));
    }

    /// <summary>
    /// reportId is the report's index in g_ScoutingSearch.
    /// </summary>
    public void SetScoutOnAssignment(int scoutId, int reportId)
    {
        ScoutSearch ss = Game.instance.g_ScoutingSearch[reportId];
        Transform row = DrawScoutRow(scoutId, Translation.GetText("scout-on-assignment") + ": " + GetReportTitle(ss));
        // A busy scout keeps his assign button; AssignScout then answers it with the unavailable
        // error.
        UIRows.SetButton(row.Find("AssignBtn"), Translation.GetText("scout-assign"), () => AssignScout(scoutId));
        UIRows.SetButton(row.Find("RecallBtn"), Translation.GetText("scout-recall"), () => Scouting.RecallScout(scoutId));
    }

    private Transform DrawScoutRow(int scoutId, string status)
    {
        // The row is not created here; a child named "Scout" plus the id must already exist under
        // Agenda/Scouts.
        Transform row = transform.Find("Agenda/Scouts/Scout" + scoutId);
        row.gameObject.SetActive(true);
        UIRows.SetText(row, "Name", Game.instance.g_Scouts[scoutId].GetName());
        UIRows.SetText(row, "Status", status);
        return row;
    }

    /// <summary>
    /// An idle scout gets the assignment modal; a busy one the error.
    /// </summary>
    private void AssignScout(int scoutId)
    {
        // Checked again at click time, since the scout may have been sent out after his row was
        // drawn.
        if (Game.instance.g_Scouts[scoutId].GetCurrentAssignmentIndex() > -1)
        {
            DisplayError(ScoutAssignmentError.ScoutUnavailable);
            return;
        }
        ModalController.Instance().ShowAssignScoutModal(scoutId);
    }

    /// <summary>
    /// reportId is the report's index in g_ScoutingSearch.
    /// </summary>
    public void AddScoutReport(int reportId, ScoutAssignmentTypes type)
    {
        DrawReportRow(Game.instance.g_ScoutingSearch[reportId]);
    }

    public void CompleteScoutReport(string searchId, ScoutAssignmentTypes type)
    {
        // A search id with no report draws nothing.
        ScoutSearch ss = Scouting.GetScoutSearchById(searchId);
        if (ss != null)
        {
            DrawReportRow(ss);
        }
    }

    public void RemoveScoutReport(string searchId, ScoutAssignmentTypes type)
    {
        // The row must already exist in the list for the given type.
        Transform row = GetReportList(type).Find("Report" + searchId);
        row.gameObject.SetActive(false);
    }

    public void RemoveScoutReports()
    {
        UIRows.HideRows(GetReportList(ScoutAssignmentTypes.Country));
        UIRows.HideRows(GetReportList(ScoutAssignmentTypes.Player));
    }

    /// <summary>
    /// Draws every report again, so the days left of the running ones are today's.
    /// </summary>
    public void RefreshScoutReportDurations()
    {
        // Completed reports are redrawn too, which also resets their New flags from viewed.
        foreach (ScoutSearch ss in Game.instance.g_ScoutingSearch)
        {
            DrawReportRow(ss);
        }
    }

    public void DisplayError(ScoutAssignmentError error)
    {
        // The default key covers ScoutUnavailable and any value not tested below.
        string key = "scout-error-unavailable";
        if (error == ScoutAssignmentError.InvalidPlayer)
        {
            key = "scout-error-invalid-player";
        }
        else if (error == ScoutAssignmentError.PlayerCountryLocked)
        {
            key = "scout-error-country-locked";
        }
        Helpers.ShowToast(Translation.GetText(key));
    }

    /// <summary>
    /// The unviewed completed reports of each kind, on the titles of their lists.
    /// </summary>
    public void UpdateScoutBlobs()
    {
        // Each badge counts only the unviewed completed reports of its list's kind.
        UI.GetInstance().UpdateCountBlob(transform.Find("Agenda/CountryReportsTitle/Blob").gameObject, Scouting.GetNumUnviewedCountryScoutReports());
        UI.GetInstance().UpdateCountBlob(transform.Find("Agenda/PlayerReportsTitle/Blob").gameObject, Scouting.GetNumUnviewedPlayerScoutReports());
    }

    private Transform GetReportList(ScoutAssignmentTypes type)
    {
        // Any type other than Player goes to the country list.
        return transform.Find(type == ScoutAssignmentTypes.Player ? "Agenda/PlayerReports" : "Agenda/CountryReports");
    }

    /// <summary>
    /// What the report covers, its scout, and how far it is: the days left and the instant finish
    /// while running; once completed its date, what it found, whether it is new, and View.
    /// </summary>
    private void DrawReportRow(ScoutSearch ss)
    {
        ScoutAssignmentTypes type = (ScoutAssignmentTypes)ss.type;
        string searchId = ss.searchid;
        Transform row = UIRows.ShowRow(GetReportList(type), "Report" + searchId);
        UIRows.SetText(row, "Title", GetReportTitle(ss));
        // The scout's name is left empty once he is no longer in g_Scouts, as after the scouts are
        // cleared.
        UIRows.SetText(row, "Scout", Game.instance.g_Scouts.ContainsKey(ss.staffid) ? Game.instance.g_Scouts[ss.staffid].GetName() : string.Empty);

        bool running = ss.dateend == DateTime.MaxValue;
        row.Find("FinishNowBtn").gameObject.SetActive(running);
        row.Find("ViewBtn").gameObject.SetActive(!running);
        // New is hidden first so a running row never shows it; completed rows set it below.
        row.Find("New").gameObject.SetActive(false);

        if (running)
        {
            // The end is datestart plus the scout's duration, rounded up to whole days: starting
            // on day 1 with 7.5 days ends at 8.5, so on day 3 it shows 6.
            double daysLeft = Math.Ceiling((ss.datestart.AddDays(Scout.GetTotalAssignmentDuration(ss.staffid, ss.id, type)) - Game.instance.CurrentDate).TotalDays);
            // An overdue report that has not been processed yet shows 0 rather than a negative
            // count.
            UIRows.SetText(row, "Status", Translation.TemplateReplace(Translation.GetText("scout-days-left"), new Dictionary<string, string> { { "Days", Math.Max(0, daysLeft).ToString(CultureInfo.InvariantCulture) } }));
            // A country report has no single player to show, so 0 is passed.
            int showPlayer = type == ScoutAssignmentTypes.Player ? ss.id[0] : 0;
            UIRows.SetButton(row.Find("FinishNowBtn"), Translation.TemplateReplace(Translation.GetText("scout-finish-now"), new Dictionary<string, string> { { "Credits", Scouting.GetInstantReportCost().ToString() } }),
                () => Scouting.BuyFinishReport(searchId, showPlayer));
            // Running rows stop here; nothing below applies until dateend is set.
            return;
        }

        string found;
        if (type == ScoutAssignmentTypes.Player)
        {
            // A player report shows its first result; it can be empty because finishing a report
            // drops players that no longer exist.
            found = ss.results.Count == 0 ? Translation.GetText("no-players") : GetScoutedText(ss.results[0]);
        }
        else
        {
            found = ss.results.Count + " " + Translation.GetText("players");
        }
        // The invariant culture writes the day and month as English abbreviations whatever the
        // chosen language.
        UIRows.SetText(row, "Status", Translation.GetText("scout-completed") + " " + ss.dateend.ToString("ddd dd MMM yyyy", CultureInfo.InvariantCulture) + ": " + found);
        UIRows.SetText(row, "New", Translation.GetText("new"));
        row.Find("New").gameObject.SetActive(!ss.viewed);
        // After the modal opens the row is drawn again, so any change the modal makes, such as
        // marking the report viewed, shows at once.
        UIRows.SetButton(row.Find("ViewBtn"), Translation.GetText("view"), () =>
        {
            Scouting.ShowCompletedScoutReportModal(searchId);
            CompleteScoutReport(searchId, type);
        });
    }

    private static string GetScoutedText(ScoutSearchPlayer ssp)
    {
        return Translation.GetText("rating") + " " + ssp.rating + ", " + Translation.GetText("potential") + " " + ssp.potential;
    }

    /// <summary>
    /// The player's name, or the countries and positions of a country report.
    /// </summary>
    public static string GetReportTitle(ScoutSearch ss)
    {
        if (ss.type == (int)ScoutAssignmentTypes.Player)
        {
            // A player report's title is the name of its first target.
            return Player.GetName(ss.id[0]);
        }

        string title = string.Join(", ", ss.id.Select(CountryData.GetName).ToArray());
        if (ss.positions.Count > 0)
        {
            // Each stored position is a bit index, turned into a one-bit mask for the position
            // text: 0 becomes 1, the goalkeeper.
            title += ": " + string.Join(", ", ss.positions.Select(pos => Helpers.GetPlayerPositionString(1 << pos)).ToArray());
        }
        return title;
    }
}
