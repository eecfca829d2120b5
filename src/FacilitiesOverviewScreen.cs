/*
 * Draws the facilities overview: the club points first, then one row per facility, found by child
 * name under "Facilities". Each row gets a state line and a button that opens that facility's
 * screen. Most state lines start with the level text from UIRows.GetFacilityTreeLevelText, each
 * facility passing its own index, followed by a facility-specific count.
 */
using UnityEngine;

public class FacilitiesOverviewScreen : MonoBehaviour
{
    /// <summary>
    /// A row per facility with its state; a row opens the facility on its activity panel. The
    /// club points to spend on upgrades head the list.
    /// </summary>
    public void DrawFacilitiesOverviewScreen()
    {
        UIRows.SetText(transform, "ClubPoints", Translation.GetText("club-points") + ": " + Game.instance.ClubPoints);

        Transform list = transform.Find("Facilities");
        DrawFacility(list, "Training", "training", Constants.SCREEN_ID_TRAINING,
            UIRows.GetFacilityTreeLevelText(2) + ", " + Translation.GetText("training-sessions-left") + ": " + Training.GetNumTraingingBlobs());
        DrawFacility(list, "Scouting", "scouting", Constants.SCREEN_ID_SCOUT, UIRows.GetFacilityTreeLevelText(4));
        DrawFacility(list, "Youth", "youth-academy", Constants.SCREEN_ID_YOUTH,
            UIRows.GetFacilityTreeLevelText(1) + ", " + Translation.GetText("new-youth-players") + ": " + YouthAcademy.GetNumUnviewedYouthPlayers());
        // The shown capacity is the stadium's base size plus the seats added during this game.
        DrawFacility(list, "Stadium", "stadium", Constants.SCREEN_ID_STADIUM,
            UIRows.GetFacilityTreeLevelText(0) + ", " + Translation.GetText("capacity") + ": " + (StadiumData.GetSize(Club.GetStadiumDataID(Game.GetCurrentUserClubID())) + Game.instance.g_AddedStadiumSeats));
        DrawFacility(list, "Medical", "medical", Constants.SCREEN_ID_MEDICAL, Translation.GetText("physio-level") + ": " + Physio.GetPhysioLevel());
    }

    private static void DrawFacility(Transform list, string name, string titleKey, int screenID, string state)
    {
        Transform row = list.Find(name);
        UIRows.SetText(row, "State", state);
        UIRows.SetButton(row, Translation.GetText(titleKey), () =>
        {
            // The medical screen opens with no stack options, while every other facility is forced
            // onto its activity screen.
            UI.GetInstance().ChangeScreen(screenID, screenID == Constants.SCREEN_ID_MEDICAL ? null : new FacilityScreenStackOpts { forceScreen = Constants.CONST_FACILITY_ACTIVITY_SCREEN });
        });
    }
}
