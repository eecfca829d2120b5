/*
 * Draws the training facility screen from tech tree 2: the title, the tree's upgrade level and
 * drawn tree, and an activity panel with the coaching level and the sessions left. switchScreens
 * hands a panel index to the shared facility panel switcher.
 */
using UnityEngine;

public class TrainingScreen : MonoBehaviour
{
    public enum Screens
    {
        TRAINING_PANEL = Constants.CONST_FACILITY_ACTIVITY_SCREEN
    }

    /// <summary>
    /// Both the upgrade-level text and the drawn tree read this ID, so they always show the same
    /// tree.
    /// </summary>
    private const int TECH_TREE_ID = 2;

    /// <summary>
    /// The training upgrades, the coaching level and the sessions left today.
    /// </summary>
    public void RedrawAllUnlockedUnlockables(bool animate)
    {
        UIRows.SetText(transform, "Title", Translation.GetText("training"));
        UIRows.SetText(transform, "Upgrades", UIRows.GetFacilityTreeLevelText(TECH_TREE_ID));
        UIRows.DrawFacilityTree(transform.Find("TechTreePanel"), TECH_TREE_ID);

        Transform activity = transform.Find("ActivityPanel");
        // Each label is the translated caption, a colon and the current value, joined into one
        // string.
        UIRows.SetText(activity, "CoachingLevel", Translation.GetText("coaching-level") + ": " + Training.GetCoachingLevel());
        UIRows.SetText(activity, "Sessions", Translation.GetText("training-sessions-left") + ": " + Training.GetNumTraingingBlobs());
    }

    public void switchScreens(int screen)
    {
        UIRows.SwitchFacilityPanel(transform, screen);
    }
}
