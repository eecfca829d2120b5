/*
 * Draws the stadium screen in one of two modes. For the managed club, drawStadiumScreen fills the
 * header, the upgrade tree and an activity panel with one row per stand or corner; ShowBuildModal
 * confirms and starts building work and then redraws. For any other club,
 * drawStadiumScreenUnmanaged shows only the header and hides the managed-only parts. DrawHeader is
 * shared by both.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The managed club's stadium (its stands and corners, the building work and the stadium
/// upgrades) or another club's (name and capacity).
/// </summary>
public class StadiumScreen : MonoBehaviour
{
    /// <summary>
    /// The facility tree id for the stadium upgrades, passed to the UIRows tree helpers.
    /// </summary>
    private const int TECH_TREE_ID = 0;

    /// <summary>
    /// Index i names piece i of Stadium.yourStadium, so up to eight pieces can be drawn.
    /// </summary>
    private static readonly string[] pieceKeys = { "north-stand", "east-stand", "south-stand", "west-stand",
        "north-east-corner", "south-east-corner", "south-west-corner", "north-west-corner" };

    public void SwitchScreens(int screen, bool animate)
    {
        UIRows.SwitchFacilityPanel(transform, screen);
    }

    public void drawStadiumScreen()
    {
        int clubID = Game.GetCurrentUserClubID();
        DrawHeader(clubID);
        // Overwrites the capacity DrawHeader just set, adding Game.g_AddedStadiumSeats; it must
        // come after DrawHeader or the base figure would show.
        UIRows.SetText(transform, "Capacity", Translation.GetText("capacity") + ": " + (StadiumData.GetSize(Club.GetStadiumDataID(clubID)) + Game.instance.g_AddedStadiumSeats));
        transform.Find("TechTreeBtn").gameObject.SetActive(true);
        transform.Find("ActivityBtn").gameObject.SetActive(true);
        UIRows.SetText(transform, "Upgrades", UIRows.GetFacilityTreeLevelText(TECH_TREE_ID));
        UIRows.DrawFacilityTree(transform.Find("TechTreePanel"), TECH_TREE_ID);

        Game game = Game.instance;
        Transform activity = transform.Find("ActivityPanel");
        // When building is under way, shows the seats being built and the finish date; otherwise
        // shows the no-building-work text.
        UIRows.SetText(activity, "Building", game.g_StadiumUpgradeInProgress
            ? Translation.GetText("building-seats") + ": " + game.g_BuildingSeats + ", " + game.g_StadiumPieceConstructionFinish.ToString("dd MMM yyyy")
            : Translation.GetText("no-building-work"));

        Transform pieces = activity.Find("Pieces");
        UIRows.HideRows(pieces);
        StadiumPiece[] stadium = Stadium.yourStadium;
        // A null stadium draws no piece rows.
        for (int i = 0; stadium != null && i < stadium.Length; i++)
        {
            Transform row = UIRows.ShowRow(pieces, "Piece" + i);
            UIRows.SetText(row, "Name", Translation.GetText(pieceKeys[i]));
            UIRows.SetText(row, "Seats", stadium[i].seats + " " + Translation.GetText("seats"));
            UIRows.SetText(row, "Level", Translation.GetText("level") + " " + stadium[i].level + (stadium[i].underConstruction ? " (" + Translation.GetText("building") + ")" : string.Empty));
            // A per-iteration copy, so each Build button's lambda opens the modal for its own
            // piece.
            int piece = i;
            // Hidden first; only pieces that pass Stadium.CanBuild get a Build handler.
            row.Find("BuildBtn").gameObject.SetActive(false);
            if (Stadium.CanBuild(piece))
            {
                UIRows.SetButton(row.Find("BuildBtn"), Translation.GetText("build"), () => ShowBuildModal(piece));
            }
        }
    }

    /// <summary>
    /// The building work on a piece with its seats, cost and finish date; confirmed, it starts
    /// (Stadium.StartBuild) unless the balance is short of the cost.
    /// </summary>
    private void ShowBuildModal(int piece)
    {
        string text = Translation.TemplateReplace(Translation.GetText("stadium-build-text"), new Dictionary<string, string>
        {
            { "Seats", Stadium.GetBuildSeats(piece).ToString() },
            { "Piece", Translation.GetText(pieceKeys[piece]) },
            { "Cost", Helpers.GetValueText(Stadium.GetBuildCost(piece), true) },
            { "Date", Stadium.GetBuildFinish(piece).ToString("dd MMM yyyy") }
        });
        ModalController.Instance().ShowConfirmModal("stadium-build", text, () =>
        {
            // All modals close before the build is tried, so a failure shows only the toast.
            ModalController.Instance().CloseAllModals();
            if (!Stadium.StartBuild(piece))
            {
                Helpers.ShowToast(Translation.GetText("not-enough-money"));
                return;
            }
            // On success the top bar is refreshed to show the new balance, and the screen is
            // redrawn with the piece now under construction.
            UI.GetInstance().UpdateTopBar();
            drawStadiumScreen();
        }, "build");
    }

    public void drawStadiumScreenUnmanaged(int clubID)
    {
        DrawHeader(clubID);
        transform.Find("TechTreeBtn").gameObject.SetActive(false);
        transform.Find("ActivityBtn").gameObject.SetActive(false);
        transform.Find("Upgrades").gameObject.SetActive(false);
        transform.Find("TechTreePanel").gameObject.SetActive(false);
        transform.Find("ActivityPanel").gameObject.SetActive(false);
    }

    private void DrawHeader(int clubID)
    {
        int stadiumID = Club.GetStadiumDataID(clubID);
        UIRows.SetText(transform, "StadiumName", StadiumData.GetName(stadiumID));
        UIRows.SetText(transform, "ClubName", Club.GetName(clubID));
        // Shows the base capacity only; drawStadiumScreen replaces this for the managed club.
        UIRows.SetText(transform, "Capacity", Translation.GetText("capacity") + ": " + StadiumData.GetSize(stadiumID));
    }
}
