/*
 * A Unity component that redraws its child panels by name through UIRows and Translation, and
 * passes requests to switch panels on to UIRows.
 */
using UnityEngine;

public class YouthScreen : MonoBehaviour
{
    public enum Screens
    {
        ACADEMY = Constants.CONST_FACILITY_ACTIVITY_SCREEN
    }

    private const int TECH_TREE_ID = 1;

    /// <summary>
    /// The youth academy upgrades and the new youth players not yet seen.
    /// </summary>
    public void RedrawAllUnlockedUnlockables(bool animate)
    {
        UIRows.SetText(transform, "Title", Translation.GetText("youth-academy"));
        UIRows.SetText(transform, "Upgrades", UIRows.GetFacilityTreeLevelText(TECH_TREE_ID));
        // Transform.Find without a slash looks only at direct children, so TechTreePanel and
        // ActivityPanel must sit directly under this object, or Find gives null.
        UIRows.DrawFacilityTree(transform.Find("TechTreePanel"), TECH_TREE_ID);

        Transform activity = transform.Find("ActivityPanel");
        UIRows.SetText(activity, "NewPlayers", Translation.GetText("new-youth-players") + ": " + YouthAcademy.GetNumUnviewedYouthPlayers());
    }

    public void SwitchScreens(int screen)
    {
        UIRows.SwitchFacilityPanel(transform, screen);
    }
}
