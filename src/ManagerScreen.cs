/*
 * Fills the manager profile view from Game state. It first sets the header texts: name, level
 * progress, club and board confidence. It then builds the career list by hiding every row and
 * showing one row per career entry, so a redraw leaves no stale rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ManagerScreen : MonoBehaviour
{
    public enum ScreenTypes
    {
        Profile
    }

    /// <summary>
    /// The profile: the manager's name, level and points, club, board confidence, and the career
    /// history (a row per club, the latest first).
    /// </summary>
    public void DrawManagerScreen(ScreenTypes screenType)
    {
        Game game = Game.instance;
        int clubID = Game.GetCurrentUserClubID();

        // Manager id 0 is passed for the name; GetName gives an empty string when g_ManagerData
        // has no such key.
        UIRows.SetText(transform, "ManagerName", ManagerData.GetName(0));
        UIRows.SetText(transform, "Level", Translation.GetText("level") + " " + game.ManagerLevel + " ("
            + Helpers.GetManagerLevelProgressText(game.ManagerPoints, game.ManagerLevel) + ")");
        // A club id of 0 is shown as unemployed instead of a club name.
        UIRows.SetText(transform, "Club", Translation.GetText("club") + ": "
            + (clubID != 0 ? Club.GetName(clubID) : Translation.GetText("unemployed")));
        UIRows.SetText(transform, "BoardConfidence", Translation.GetText("board-confidence") + ": " + game.g_boardConfidencePercentage + "%");

        UIRows.SetText(transform, "CareerTitle", Translation.GetText("career-history"));
        Transform list = transform.Find("Career");
        UIRows.HideRows(list);
        // Newest start date comes first. On equal start dates, an entry whose EndDate is still
        // MinValue (shown as present) sorts before ended ones, since false orders before true.
        foreach (KeyValuePair<int, CareerEntry> entry in game.ManagedProfile.CareerHistory.OrderByDescending(c => c.Value.StartDate).ThenBy(c => c.Value.EndDate != DateTime.MinValue))
        {
            Transform row = UIRows.ShowRow(list, "Club" + entry.Key);
            UIRows.SetText(row, "Name", Club.GetName(entry.Key));
            UIRows.SetText(row, "Dates", entry.Value.StartDate.ToString("dd MMM yyyy") + " - "
                + (entry.Value.EndDate == DateTime.MinValue ? Translation.GetText("present") : entry.Value.EndDate.ToString("dd MMM yyyy")));
        }
    }
}
