/*
 * Runs the in-match tactics screen for the managed club on both the mobile and desktop layouts. It
 * lays out the starting eleven on a pitch grid and the bench beside it, lets players be dragged
 * onto each other to swap or substitute, and edits team and set-piece instructions. Awake copies
 * the club lineup into working and committed arrays and draws everything once. Update turns mouse
 * presses into taps, drags and drops, and each accepted drop goes through SwapPlayers,
 * SwapPositions and a redraw. Changes stay provisional in lineup, newLineupForStats and
 * subsPending until ConfirmChanges commits them or ResetPlayerGameObjects rolls them back.
 */
using System.Collections.Generic;
using TMPro;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Slot convention used throughout: lineup is 0-based, with slots 0 to 10 on the pitch and 11
/// upward on the bench. tacticsMatch.lineUp, newLineupForStats and the role fields (captain,
/// penalty taker and so on) hold 1-based slot numbers, so the code converts between them with + 1
/// and - 1.
/// </summary>
public class TacticsMatchScreen : MonoBehaviour
{
    /// <summary>
    /// True until the first DrawTacticsMatch finishes. While it is true, DrawSubs redraws every
    /// bench card and DrawFormationOptions rebuilds the formation list. ResetPlayerGameObjects sets
    /// it again to force the same full redraw.
    /// </summary>
    private bool firstDraw = true;
    /// <summary>
    /// Set by ToggleRating to whether overall ratings are now shown, and read by DrawRatingView to
    /// pick the label of the rating view button.
    /// </summary>
    bool overallStats;
    GameObject tacticsScreen;
    GameObject teamInstructions;
    /// <summary>
    /// Working lineup of player IDs that every swap edits and every draw reads; it becomes the
    /// committed lineup only when ConfirmChanges copies it into currentLineup.
    /// </summary>
    public int[] lineup;

    /// <summary>
    /// Pitch grid size in cells. DrawFormation divides the formation container's size by these to
    /// get half a cell, which centres each card in its cell.
    /// </summary>
    private static int numCols = 7;
    private static int numRows = 9;

    private bool plyInstShown = false;
    private Color noInstrColour = new Color(255f, 255f, 255f, 0.25f);
    private Color instrColour = Color.yellow;

    /// <summary>
    /// Name text colours recorded by DrawFormation as it draws slots 10 down to 0, so entry 0
    /// belongs to slot 10. ResetBestPosition walks the list backwards to give each slot its own
    /// colour back after ShowBestPositions has recoloured the names during a drag.
    /// </summary>
    private List<Color> currentPositionColours = new List<Color>();
    // tactics pitch drag and drop
    Vector3 currentMousePos = new Vector3();
    /// <summary>
    /// anchoredPosition of the card when the press began, restored on release so the card snaps
    /// back to its slot before any swap redraws it.
    /// </summary>
    Vector3 originalObjectPos = new Vector3();
    /// <summary>
    /// True from a press that hits a card until the button is released. While it is true, Update
    /// adds frame time to pressTime and moves the card once the pointer has travelled far enough.
    /// </summary>
    private bool draggingObject = false;
    /// <summary>
    /// Cleared while the player direction toggles are shown (ShowPlayerInstructions), which stops
    /// Update from starting or finishing any drag.
    /// </summary>
    private bool canDrag = true;
    /// <summary>
    /// Screen position of the press. The card only starts to follow the pointer after the pointer
    /// has moved more than 5 pixels from here, so a tap does not lift the card.
    /// </summary>
    private Vector2 originalPressLocation = new Vector2();
    private int teamRating = 100;
    /// <summary>
    /// Fit scores of the pitch players, each 100 minus the lowest distance found by
    /// GetOutOfPosition. DrawFormation clears it and appends one score per card on every draw.
    /// </summary>
    private List<int> playerRatings = new List<int>();
    private List<int> playersMorale = new List<int>();
    private List<int> playersFitness = new List<int>();
    private RaycastHit2D[] hits2D;
    /// <summary>
    /// Card picked by the last press, or null. The release branch of Update uses it for the tap
    /// check and for the drop, then resets it.
    /// </summary>
    private GameObject objectToDrag;
    private GameObject objectToReset;
    /// <summary>
    /// Baseline instructions. Every frame Update compares tacticsMatch.inst with this to set
    /// tacticsMatch.pending, which lights the cancel button.
    /// </summary>
    public cInstructions originalInst = new cInstructions();
    /// <summary>
    /// Player ID lists filled outside this class. Injured players get the injury marker, sent-off
    /// players are greyed and may not be swapped with the bench, and yellow-carded players show the
    /// card icon.
    /// </summary>
    public List<int> injuredPlayers = new List<int>();
    public List<int> yellowCardPlayers = new List<int>();
    public List<int> sentOffPlayers = new List<int>();
    /// <summary>
    /// Bench player IDs as loaded (lineup entries 11 to 18). SwapPlayers uses it to tell an
    /// original substitute from a player taken off the pitch, and ConfirmChanges drops the ones who
    /// are now in the first eleven.
    /// </summary>
    public List<int> subLineup = new List<int>();
    /// <summary>
    /// Committed lineup. Update compares lineup with it every frame to detect unconfirmed swaps,
    /// and ResetPlayerGameObjects copies it back. Awake copies the club lineup into it, so that
    /// lineup must not be longer than 18.
    /// </summary>
    public int[] currentLineup = new int[18];

    /// <summary>
    /// IDs of players taken off the pitch in substitutions that are not yet confirmed. Each entry
    /// counts toward the limit of three together with numSubsUsed, and ConfirmChanges moves all of
    /// them into subbedOff.
    /// </summary>
    public List<int> subsPending = new List<int>();
    /// <summary>
    /// Players whose substitution has been confirmed. They are greyed in every draw, and any drop
    /// that involves one of them is refused.
    /// </summary>
    public List<int> subbedOff = new List<int>();

    /// <summary>
    /// Morale icons chosen by GetMoralSprite in bands of two morale points.
    /// </summary>
    public Sprite veryLowMorale;
    public Sprite lowMorale;
    public Sprite averageMorale;
    public Sprite goodMorale;
    public Sprite veryGoodMorale;
    private Image RatingStarImage;
    public Sprite OverallRatingStar;
    public Sprite OverallRatingChinaSprite;
    /// <summary>
    /// Grid cells of the current formation, one [column, row] pair per pitch slot. DrawFormation
    /// refreshes it and ShowBestPositions reads it to know which cell each slot stands on.
    /// </summary>
    private int[][] currentPositions;
    /// <summary>
    /// Player IDs offered by the captain and set-piece selectors. DrawPlayerInstructions rebuilds
    /// it from the first eleven without sent-off or subbed-off players, and the selector indices
    /// below are positions in this list.
    /// </summary>
    List<int> playersAvailble = new List<int>();

    /// <summary>
    /// Seconds the current press has been held. A release after more than zero and at most 0.2
    /// seconds counts as a tap and opens the player card.
    /// </summary>
    private float pressTime = 0;
    private int capIndex;
    private int penaltyIndex;
    private int freeKickIndex;
    private int cornerTakerIndex;
    private int playMakerIndex;

    /// <summary>
    /// Working copy of tacticsMatch.lineUp, indexed by 0-based slot + 1. The value found there
    /// selects the matchPlayerStats entry whose fitness and rating a card shows, and SwapPositions
    /// swaps two entries so those stats follow the player.
    /// </summary>
    private int[] newLineupForStats = new int[19];
    /// <summary>
    /// newLineupForStats as last confirmed; ResetPlayerGameObjects restores it from this.
    /// </summary>
    private int[] currentLineupForStats = new int[19];

    /// <summary>
    /// Current option key of each team instruction. DrawTeamInstructions loads them from
    /// tacticsMatch.inst, and its arrow button handlers step them.
    /// </summary>
    int currTacklingStyle;
    int currPassingStyle;
    int currTempoStyle;
    int currMentalityStyle;
    int currAttStyle;
    int currPressingStyle;

    /// <summary>
    /// Highest formation ID DrawFormation accepts. IDs above it wrap to 0, and IDs below 0 wrap to
    /// this value.
    /// </summary>
    private static int formationCount = 27;
    private Toast toast;
    public cTactics tacticsMatch;
    /// <summary>
    /// Match stats, looked up with the values in newLineupForStats. They must be set before Awake,
    /// because Awake draws the cards at once.
    /// </summary>
    public cPlayerStats[] matchPlayerStats;
    /// <summary>
    /// When true, SwapPositions leaves newLineupForStats and tacticsMatch.lineUp untouched and
    /// swaps only the lineup IDs.
    /// </summary>
    public bool usedAllSubs = false;

    /// <summary>
    /// Flags cleared by ResetPlayerGameObjects and ConfirmChanges. While cancelChanges is true, the
    /// draws do not grey players who are only in subsPending.
    /// </summary>
    public bool cancelChanges = false;
    public bool confirmChanges = false;

    /// <summary>
    /// Confirmed substitutions. Once this plus subsPending.Count reaches 3, Update refuses any new
    /// swap with the bench that does not involve an already pending player.
    /// </summary>
    private int numSubsUsed = 0;

    /// <summary>
    /// Runs the shared set-up for whichever layout is active. tacticsMatch is read before anything
    /// is drawn and matchPlayerStats is read during the draw, so both must be assigned before this
    /// component wakes.
    /// </summary>
    private void Awake()
    {
        // The mobile and desktop branches follow the same steps and differ only in the root
        // object's name and where the bench title sits.
        if (!Game.isDesktop)
        {
            tacticsScreen = GameObject.Find("TacticsScreenMatch");
            tacticsScreen.transform.Find("SquadContainer/SubTitle/Text").GetComponent<Text>().text = Translation.GetText("Squad-Substitutes");
            toast = GameObject.Find("Toast").GetComponent<Toast>();
            // Array.Copy into a new array, so swaps made on this screen edit this copy and not the
            // club's own lineup array.
            lineup = new int[Game.instance.ManagedClub[Game.instance.g_currUser].Lineup.Length];
            System.Array.Copy(Game.instance.ManagedClub[Game.instance.g_currUser].Lineup, lineup, Game.instance.ManagedClub[Game.instance.g_currUser].Lineup.Length);
            System.Array.Copy(lineup, currentLineup, lineup.Length);
            // The bench: up to eight IDs from index 11. Skip and Take stop early without error
            // when the lineup is shorter.
            subLineup = lineup.Skip(11).Take(8).ToList();
            // Both copies start equal. The second is the confirmed baseline that
            // ResetPlayerGameObjects restores.
            System.Array.Copy(tacticsMatch.lineUp, newLineupForStats, tacticsMatch.lineUp.Length);
            System.Array.Copy(newLineupForStats, currentLineupForStats, newLineupForStats.Length);
            tacticsScreen.transform.Find("TacticsBG/Starting11/Text").GetComponent<Text>().text = Translation.GetText("Squad-LineUp");
            // Replaces the subtitle text set a few lines above, so this key is the one displayed.
            tacticsScreen.transform.Find("SquadContainer/SubTitle/Text").GetComponent<Text>().text = Translation.GetText("match-tactics-subs");

            // # Instructions
            // ## Team
            tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/TacklingStyle/Text").GetComponent<Text>().text = Translation.GetText("inst-tacklingstyle");
            tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/PassingStyle/Text").GetComponent<Text>().text = Translation.GetText("inst-passingstyleid");
            tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Tempo/Text").GetComponent<Text>().text = Translation.GetText("inst-tempoid");
            tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Mentality/Text").GetComponent<Text>().text = Translation.GetText("inst-mentality");
            tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Attacking Style/Text").GetComponent<Text>().text = Translation.GetText("inst-attackingstyle");
            tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Pressing/Text").GetComponent<Text>().text = Translation.GetText("inst-pressingid");

            // ## Players
            tacticsScreen.transform.Find("PlayerInstructions/Content/Captain/Text").GetComponent<Text>().text = Translation.GetText("inst-captain");
            tacticsScreen.transform.Find("PlayerInstructions/Content/PenaltyTaker/Text").GetComponent<Text>().text = Translation.GetText("inst-penaltytaker");
            tacticsScreen.transform.Find("PlayerInstructions/Content/FreeKicks/Text").GetComponent<Text>().text = Translation.GetText("inst-deadballtaker");
            tacticsScreen.transform.Find("PlayerInstructions/Content/CornerTaker/Text").GetComponent<Text>().text = Translation.GetText("inst-cornertaker");
            tacticsScreen.transform.Find("PlayerInstructions/Content/playmaker/Text").GetComponent<Text>().text = Translation.GetText("inst-playmaker");

            // Draws with firstDraw still true, so the whole bench and the formation list are
            // built.
            DrawTacticsMatch();
        }
        else
        {
            tacticsScreen = GameObject.Find("TacticsScreen_Desktop");
            tacticsScreen.transform.Find("TacticsBG/SubTitle/Text").GetComponent<Text>().text = Translation.GetText("Squad-Substitutes");
            toast = GameObject.Find("Toast").GetComponent<Toast>();
            lineup = new int[Game.instance.ManagedClub[Game.instance.g_currUser].Lineup.Length];
            System.Array.Copy(Game.instance.ManagedClub[Game.instance.g_currUser].Lineup, lineup, Game.instance.ManagedClub[Game.instance.g_currUser].Lineup.Length);
            System.Array.Copy(lineup, currentLineup, lineup.Length);
            subLineup = lineup.Skip(11).Take(8).ToList();
            System.Array.Copy(tacticsMatch.lineUp, newLineupForStats, tacticsMatch.lineUp.Length);
            System.Array.Copy(newLineupForStats, currentLineupForStats, newLineupForStats.Length);
            tacticsScreen.transform.Find("TacticsBG/Starting11/Text").GetComponent<Text>().text = Translation.GetText("Squad-LineUp");
            tacticsScreen.transform.Find("TacticsBG/SubTitle/Text").GetComponent<Text>().text = Translation.GetText("match-tactics-subs");

            // # Instructions
            // ## Team
            tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/TacklingStyle/Text").GetComponent<Text>().text = Translation.GetText("inst-tacklingstyle");
            tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/PassingStyle/Text").GetComponent<Text>().text = Translation.GetText("inst-passingstyleid");
            tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Tempo/Text").GetComponent<Text>().text = Translation.GetText("inst-tempoid");
            tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Mentality/Text").GetComponent<Text>().text = Translation.GetText("inst-mentality");
            tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Attacking Style/Text").GetComponent<Text>().text = Translation.GetText("inst-attackingstyle");
            tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Pressing/Text").GetComponent<Text>().text = Translation.GetText("inst-pressingid");

            // ## Players
            tacticsScreen.transform.Find("PlayerInstructions/Content/Captain/Text").GetComponent<Text>().text = Translation.GetText("inst-captain");
            tacticsScreen.transform.Find("PlayerInstructions/Content/PenaltyTaker/Text").GetComponent<Text>().text = Translation.GetText("inst-penaltytaker");
            tacticsScreen.transform.Find("PlayerInstructions/Content/FreeKicks/Text").GetComponent<Text>().text = Translation.GetText("inst-deadballtaker");
            tacticsScreen.transform.Find("PlayerInstructions/Content/CornerTaker/Text").GetComponent<Text>().text = Translation.GetText("inst-cornertaker");
            tacticsScreen.transform.Find("PlayerInstructions/Content/playmaker/Text").GetComponent<Text>().text = Translation.GetText("inst-playmaker");

            DrawTacticsMatch();
        }
    }

    /// <summary>
    /// Polls the mouse each frame for a press, a tap, a drag and a drop, then refreshes the confirm
    /// and cancel buttons. On a drop, the dragged card is first restored to its slot, and then
    /// every 2D collider under the release point is tested as a swap target.
    /// </summary>
    private void Update()
    {
        if (canDrag)
        {
            if (Input.GetMouseButton(0))
            {
                // Only the first frame of a press picks a card; later frames with the button held
                // leave objectToDrag as it is.
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit2D[] RaycastHit2Ds = Physics2D.GetRayIntersectionAll(ray, float.MaxValue);

                    if (RaycastHit2Ds.Length != 0)
                    {
                        // Takes the first hit from GetRayIntersectionAll and remembers the card's
                        // parent, so the release can put the card back under that parent after it
                        // was moved under the screen root.
                        objectToDrag = RaycastHit2Ds[0].transform.gameObject;
                        originalObjectPos = objectToDrag.GetComponent<RectTransform>().anchoredPosition;
                        objectToDrag.GetComponent<DragDropElement>().parentGameObject = objectToDrag.transform.parent.gameObject;
                        originalPressLocation = Input.mousePosition;
                        draggingObject = true;
                    }
                }
            }
            else
            {
                // This branch runs on every frame the button is up, not just on the release frame;
                // with no card held it only zeroes pressTime.
                draggingObject = false;
                // A short hold counts as a tap. Example: released 0.15 seconds after the press,
                // pressTime is 0.15 and the player card opens; at 0.3 seconds the press counts as
                // a drag and no card opens.
                if (pressTime > 0 && pressTime <= 0.2f)
                {
                    ShowPlayerCard(objectToDrag.GetComponent<DragDropElement>().playerID);
                    pressTime = 0;
                }

                if (objectToDrag != null)
                {
                    // Restores the name colours that ShowBestPositions changed while dragging.
                    ResetBestPosition();
                    // Puts the card back under its slot with worldPositionStays false, as the
                    // first child, at its old anchoredPosition and z 0, and gives it the slot's
                    // size. This undoes the move under the screen root.
                    objectToDrag.transform.SetParent(objectToDrag.GetComponent<DragDropElement>().parentGameObject.transform, false);
                    objectToDrag.transform.SetAsFirstSibling();
                    objectToDrag.GetComponent<RectTransform>().anchoredPosition = originalObjectPos;
                    Vector3 pos = objectToDrag.GetComponent<RectTransform>().localPosition;
                    pos.z = 0;
                    objectToDrag.GetComponent<RectTransform>().localPosition = pos;
                    objectToDrag.GetComponent<RectTransform>().sizeDelta = objectToDrag.GetComponent<DragDropElement>().parentGameObject.transform.GetComponent<RectTransform>().sizeDelta;
                    // Cast a ray into the screen
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                    // Everything under the release point is tested, so one drop can swap with more
                    // than one target.
                    RaycastHit2D[] RaycastHit2Ds = Physics2D.GetRayIntersectionAll(ray, float.MaxValue);

                    if (RaycastHit2Ds.Length != 0)
                    {
                        for (int i = 0; i < RaycastHit2Ds.Length; i++)
                        {
                            DragDropElement dragObj = objectToDrag.GetComponent<DragDropElement>();
                            DragDropElement hitDragElement = RaycastHit2Ds[i].transform.GetComponent<DragDropElement>();
                            // A hit qualifies when it is another card with a DragDropElement whose
                            // player has the same position bit 0 as the dragged player. It then
                            // faces three checks, and each failed check shows a toast and skips
                            // this hit.
                            if (objectToDrag != RaycastHit2Ds[i].transform.gameObject && hitDragElement && PositionsCanSwap(objectToDrag.GetComponent<DragDropElement>().playerID, hitDragElement.playerID))
                            {
                                // If either player has already been confirmed as substituted, no
                                // swap is allowed at all.
                                if (subbedOff.Contains(hitDragElement.playerID) || subbedOff.Contains(dragObj.playerID))
                                {
                                    toast.ShowToast(Translation.GetText("swaperr-subbed-off-player-on-pitch"));
                                    continue;
                                }

                                // check how many used subs or pending subs 
                                if (numSubsUsed + subsPending.Count >= 3)
                                {
                                    // check if trying to swap off field players 
                                    // IF MORE THAN 3 SUBS USED / HAVE BEEN MADE STOP SWAPPING
                                    if (hitDragElement.lineupIndex > 10 || dragObj.lineupIndex > 10)
                                    {
                                        // if they havnt already been swapped 
                                        if (!subsPending.Contains(dragObj.playerID) && !subsPending.Contains(hitDragElement.playerID))
                                        {
                                            // Reached when confirmed plus pending substitutions
                                            // are 3 or more, one card is on the bench (index above
                                            // 10) and neither player is already pending. Example:
                                            // numSubsUsed 2 plus one pending sub gives 3, so
                                            // bringing on another substitute is refused, while
                                            // moving the pending player again is still allowed.
                                            toast.ShowToast(Translation.GetText("swaperr-used-subs"));
                                            continue;
                                        }
                                    }
                                }

                                // A sent-off player may still trade places with another pitch slot
                                // but cannot be exchanged with anyone on the bench.
                                if (sentOffPlayers.Contains(hitDragElement.playerID) || sentOffPlayers.Contains(dragObj.playerID))
                                {
                                    if (hitDragElement.lineupIndex > 10 || dragObj.lineupIndex > 10)
                                    {
                                        toast.ShowToast(Translation.GetText("swaperr-sent-off-player-off-pitch"));
                                        continue;
                                    }
                                }

                                SwapPlayers(objectToDrag, RaycastHit2Ds[i].transform.gameObject);
                            }
                        }
                    }
                }
                // Cleared on every button-up frame, so an old press cannot trigger a tap or a drop
                // later.
                pressTime = 0;
                objectToDrag = null;
            }
            // pressTime counts from the press frame on, even if the card never moves.
            if (draggingObject)
            {
                pressTime += Time.deltaTime;
                // A 5-pixel dead zone keeps a tap from lifting the card. Past it, the card is
                // reparented to the screen root and placed at the pointer converted to world space
                // at depth 0.95, and the pitch names are recoloured for the dragged player's fit.
                if (Vector2.Distance(originalPressLocation, Input.mousePosition) > 5)
                {
                    objectToDrag.transform.SetParent(tacticsScreen.transform, false);
                    currentMousePos = Input.mousePosition;
                    currentMousePos.z = 0.95f;
                    currentMousePos = Camera.main.ScreenToWorldPoint(currentMousePos);

                    objectToDrag.transform.position = currentMousePos;
                    ShowBestPositions(objectToDrag.GetComponent<DragDropElement>().playerID);
                }
            }
        }

        //check if the player has anny pending instructions
        tacticsMatch.pending = !originalInst.equal(tacticsMatch.inst);
        // Check if the dragndrop happened, 
        bool lineupEqual = lineup.SequenceEqual(currentLineup);

        // Each frame the confirm and cancel buttons show whether anything differs from the
        // committed state: a pending sub, changed instructions, or lineup not matching
        // currentLineup element by element. On mobile the confirm label switches between confirm
        // and continue; on desktop it reads confirm either way and only the cancel button changes.
        if (!Game.isDesktop)
        {
            if (subsPending.Count > 0 || tacticsMatch.pending || !lineupEqual)
            {
                GameObject.Find("ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
                GameObject.Find("CancelBtn").GetComponent<Image>().color = Color.red;
                GameObject.Find("CancelBtn").GetComponent<Button>().enabled = true;

            }
            else
            {
                GameObject.Find("ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("continue");
                GameObject.Find("CancelBtn").GetComponent<Image>().color = Color.grey;
                GameObject.Find("CancelBtn").GetComponent<Button>().enabled = false;
            }
        }
        else
        {
            if (subsPending.Count > 0 || tacticsMatch.pending || !lineupEqual)
            {
                GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
                GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/CancelBtn").GetComponent<Image>().color = Color.red;
                GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/CancelBtn").GetComponent<Button>().enabled = true;

            }
            else
            {
                GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
                GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/CancelBtn").GetComponent<Image>().color = Color.grey;
                GameObject.Find("OverlayCanvasMatch/MatchOverlay/MatchDayTopPanel_Desktop/TacticsControls/CancelBtn").GetComponent<Button>().enabled = false;
            }
        }

    }

    /// <summary>
    /// Hands every set-piece and captain role of the player leaving (playerIx1) to the one coming
    /// on (playerIx2): the roles keep slot playerIx1, which SwapPositions gives the incoming player.
    /// Both arguments are 1-based lineup indices, hence the "- 1" when reading lineup. It must run
    /// before SwapPositions swaps lineup, because the names are read from the pre-swap array.
    /// </summary>
    void PlayerInstructionSwap(int playerIx1, int playerIx2)
    {

        GameObject parent = tacticsScreen.transform.Find("PlayerInstructions/Content").gameObject;

        // swap instructions
        if (playerIx1 == tacticsMatch.inst.captain)
        {
            // Only the label changes. The role keeps its slot number, and after the swap that slot
            // holds the incoming player.
            parent.transform.Find("Captain/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1]);
        }
        if (playerIx1 == tacticsMatch.inst.penaltytaker)
        {
            parent.transform.Find("PenaltyTaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1]);
        }
        if (playerIx1 == tacticsMatch.inst.deadballtaker)
        {
            parent.transform.Find("FreeKicks/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1]);
        }
        if (playerIx1 == tacticsMatch.inst.cornertaker)
        {
            parent.transform.Find("CornerTaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1]);
        }
        if (playerIx1 == tacticsMatch.inst.playmaker)
        {
            parent.transform.Find("playmaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(lineup[playerIx2 - 1]);
        }
        // swap instruction options
        for (int i = 0; i < playersAvailble.Count; i++)
        {
            // Keeps the selector list in step: the leaving player's ID is replaced by the incoming
            // one at the same position, so selector indices stored as list positions still point
            // to the same place.
            if (playersAvailble[i] == lineup[playerIx1 - 1])
            {
                playersAvailble[i] = lineup[playerIx2 - 1];
            }
        }
        // Redraws the team instruction panel. The player instruction selectors keep their existing
        // handlers and now read the updated playersAvailble.
        DrawTeamInstructions();
    }

    /// <summary>
    /// Cancel: restores the confirmed lineup and its stats mapping and forces a full redraw.
    /// firstDraw must be set before DrawTacticsMatch, because the bench only redraws slots marked
    /// swapped unless firstDraw is true. subsPending is cleared after the draw.
    /// </summary>
    public void ResetPlayerGameObjects()
    {
        bool lineupEqual = lineup.SequenceEqual(currentLineup);
        if (!lineupEqual)
        {
            // Clone gives lineup its own array again, so later swaps cannot edit the committed
            // copy.
            lineup = currentLineup.Clone() as int[];
        }
        // The stats mapping is always restored, even when the lineup already matched.
        newLineupForStats = currentLineupForStats.Clone() as int[];
        
        firstDraw = true;
        DrawTacticsMatch();
        // If cancelChanges was true when this ran, pending players were drawn without grey; the
        // flag is cleared only after the draw.
        cancelChanges = false;
        subsPending.Clear();
    }

    /// <summary>
    /// Commits the working state. lineup and the stats mapping become the baseline (cloned, so
    /// later edits stay separate), and pending substitutions are added to the count and to
    /// subbedOff. Substitutes now in the first eleven leave subLineup, so later swaps treat them as
    /// pitch players.
    /// </summary>
    public void ConfirmChanges()
    {
        currentLineup = lineup.Clone() as int[];
        currentLineupForStats = newLineupForStats.Clone() as int[];
        confirmChanges = false;

        // Example: 1 sub already used and 2 pending gives numSubsUsed 3, after which Update allows
        // no new bench swap.
        numSubsUsed += subsPending.Count;
        subbedOff.AddRange(subsPending);

        // remove subbed on players from sub lineup
        subLineup.RemoveAll(i => lineup.ToList().GetRange(0, 11).Contains(i));

        subsPending.Clear();
    }



    /// <summary>
    /// Allows a swap only when both players' position flags agree on bit 0, either both set or both
    /// clear. Example: flags 5 (binary 101) and 9 (1001) both have it set and may swap, while 5 and
    /// 4 may not. Update applies this before any other check, bench swaps included.
    /// </summary>
    bool PositionsCanSwap(int playerID1, int playerID2)
    {
        // determining the 'side' of a position
        bool isRight1 = (Player.GetPosition(playerID1) & 1) != 0;
        bool isRight2 = (Player.GetPosition(playerID2) & 1) != 0;

        bool sidesMatch = (isRight1 && isRight2) || (!isRight1 && !isRight2);
        return sidesMatch;
    }

    /// <summary>
    /// Swaps two cards and keeps the substitution list and role assignments consistent. Both
    /// elements are marked swapped so that DrawSubs redraws their bench cards. A pitch-to-bench
    /// swap is a substitution: subsPending is updated and the leaving player's roles pass to the
    /// incoming one. Other swaps move roles with the players. SwapPositions then swaps the IDs and
    /// redraws.
    /// </summary>
    private void SwapPlayers(GameObject dragObject, GameObject hitObject)
    {
        DragDropElement dragGo = dragObject.GetComponent<DragDropElement>();
        DragDropElement hitTarget = hitObject.GetComponent<DragDropElement>();

        int dragId = dragGo.playerID;
        int hitID = hitTarget.playerID;
        int dragLineupIndex = dragGo.lineupIndex;
        int hitLineupIndex = hitTarget.lineupIndex;

        // Computed before any swap, while the role fields still refer to the original slots.
        bool changeDragInst = ShouldSwapDragPlayerInstruction(dragLineupIndex + 1, hitLineupIndex + 1);
        dragGo.swapped = true;
        hitTarget.swapped = true;

        // When either element's lineupIndex is -1, nothing changes except the swapped flags.
        if (dragLineupIndex != -1 && hitLineupIndex != -1)
        {
            // Returns the index of the pitch player when exactly one side is on the bench.
            // Otherwise it returns -1, which is treated as a pitch-to-pitch or bench-to-bench swap.
            int playerOffPitchIx = PlayerOffPitch(dragLineupIndex, hitLineupIndex);
            // Here the dragged card is on the pitch and goes off, and the bench target comes on.
            // If the bench player was himself taken off earlier and is still pending, his entry is
            // rewritten to the dragged player when the dragged player is not an original
            // substitute. When the dragged player is an original substitute, the entry is removed
            // instead, which undoes that substitution.
            if (playerOffPitchIx == dragLineupIndex)
            {

                if (subsPending.Contains(hitID))
                {
                    if (!subLineup.Contains(dragId))
                    {
                        int subIx = subsPending.IndexOf(hitID);
                        subsPending[subIx] = dragId;
                    }
                    else
                    {
                        subsPending.Remove(hitID);
                    }
                }
                else
                {
                    // An original substitute going back to the bench is not a new substitution, so
                    // nothing is added.
                    if (!subLineup.Contains(dragId))
                    {
                        subsPending.Add(dragId);
                    }
                }

                PlayerInstructionSwap(dragLineupIndex + 1, hitLineupIndex + 1);
                // The bench card that receives the leaving player is greyed and flagged at once.
                // DrawSubs, run from SwapPositions below, then recolours bench cards flagged
                // swapped from the lists.
                hitObject.GetComponent<Image>().color = Color.grey;
                hitTarget.subbedOff = true;

            }
            else if (playerOffPitchIx == hitLineupIndex)
            {
                // Mirror of the case above with the roles reversed: the target is on the pitch and
                // goes off, and the dragged bench player comes on.
                if (subsPending.Contains(dragId))
                {
                    if (!subLineup.Contains(hitID))
                    {
                        int subIx = subsPending.IndexOf(dragId);
                        subsPending[subIx] = hitID;
                    }
                    else
                    {
                        subsPending.Remove(dragId);
                    }
                }
                else
                {
                    if (!subLineup.Contains(hitID))
                    {
                        subsPending.Add(hitID);
                    }
                }

                PlayerInstructionSwap(hitLineupIndex + 1, dragLineupIndex + 1);
                dragObject.GetComponent<Image>().color = Color.grey;
                dragGo.subbedOff = true;
            }
            else
            {
                // Neither player crosses between pitch and bench, so roles follow the players to
                // their new slots. CorrectInstructionIndex swaps each matching role both ways, so
                // the result is the same in either argument order.
                if (changeDragInst)
                {
                    CorrectInstructionIndex(dragLineupIndex + 1, hitLineupIndex + 1);
                }
                else
                {
                    CorrectInstructionIndex(hitLineupIndex + 1, dragLineupIndex + 1);
                }
            }

            // change positioning on pitch, i.e draw formation
            SwapPositions(dragLineupIndex, hitLineupIndex, dragId, hitID);
        }
    }

    /// <summary>
    /// For each role field, a value equal to one of the two slots becomes the other slot. Example:
    /// with slots 3 and 7 given, captain 3 becomes 7, captain 7 becomes 3, and captain 5 is left
    /// alone. Both arguments are 1-based slot numbers.
    /// </summary>
    void CorrectInstructionIndex(int playerSwapped, int AddedIx)
    {
        if (playerSwapped == tacticsMatch.inst.captain)
        {
            tacticsMatch.inst.captain = AddedIx;
        }
        else if (AddedIx == tacticsMatch.inst.captain)
        {
            tacticsMatch.inst.captain = playerSwapped;
        }

        if (playerSwapped == tacticsMatch.inst.penaltytaker)
        {
            tacticsMatch.inst.penaltytaker = AddedIx;
        }
        else if (AddedIx == tacticsMatch.inst.penaltytaker)
        {
            tacticsMatch.inst.penaltytaker = playerSwapped;
        }
        if (playerSwapped == tacticsMatch.inst.deadballtaker)
        {
            tacticsMatch.inst.deadballtaker = AddedIx;
        }
        else if (AddedIx == tacticsMatch.inst.deadballtaker)
        {
            tacticsMatch.inst.deadballtaker = playerSwapped;
        }
        if (playerSwapped == tacticsMatch.inst.cornertaker)
        {
            tacticsMatch.inst.cornertaker = AddedIx;
        }
        else if (AddedIx == tacticsMatch.inst.cornertaker)
        {
            tacticsMatch.inst.cornertaker = playerSwapped;
        }
        if (playerSwapped == tacticsMatch.inst.playmaker)
        {
            tacticsMatch.inst.playmaker = AddedIx;
        }
        else if (AddedIx == tacticsMatch.inst.playmaker)
        {
            tacticsMatch.inst.playmaker = playerSwapped;
        }
    }


    /// <summary>
    /// True when the dragged player's 1-based slot holds any of the five roles; the hit slot is not
    /// checked.
    /// </summary>
    bool ShouldSwapDragPlayerInstruction(int dragPlayerIx, int hitPlayerIx)
    {
        bool changeDraggedPlayer = false;
        if (dragPlayerIx == tacticsMatch.inst.captain
            || dragPlayerIx == tacticsMatch.inst.penaltytaker
            || dragPlayerIx == tacticsMatch.inst.deadballtaker
            || dragPlayerIx == tacticsMatch.inst.cornertaker
            || dragPlayerIx == tacticsMatch.inst.playmaker)
        {
            changeDraggedPlayer = true;
        }
        return changeDraggedPlayer;
    }


    /// <summary>
    /// Indices above 10 are bench slots. Returns the on-pitch index of a mixed pair, or -1 when both
    /// are on the pitch or both on the bench.
    /// </summary>
    int PlayerOffPitch(int lineupIxPlayer1, int lineupPlayerIx2)
    {
        int playerOffPitchIx = -1;
        // Example: indices 14 and 3 return 3; indices 2 and 9 return -1; indices 12 and 15 return
        // -1.
        if (lineupIxPlayer1 > 10 && lineupPlayerIx2 <= 10)
        {
            playerOffPitchIx = lineupPlayerIx2;
        }
        else if (lineupPlayerIx2 > 10 && lineupIxPlayer1 <= 10)
        {
            playerOffPitchIx = lineupIxPlayer1;
        }
        return playerOffPitchIx;
    }

    /// <summary>
    /// Applies a swap of 0-based slots P1 and P2. It exchanges the two stats entries at slot + 1,
    /// then exchanges the 1-based slot numbers in tacticsMatch.lineUp by finding where each value
    /// sits, and finally exchanges the player IDs in lineup. The pitch is always redrawn; the bench
    /// is redrawn only when a slot is above 10.
    /// </summary>
    private void SwapPositions(int lineupIndexP1, int lineupIndexP2, int playerID1, int playerID2)
    {
        if (tacticsMatch != null && !usedAllSubs)
        {
            // Arrays are reference types, so writing through this local changes
            // tacticsMatch.lineUp in place.
            int[] lineUp = tacticsMatch.lineUp;
            int Pos1 = newLineupForStats[lineupIndexP1 + 1];
            int Pos2 = newLineupForStats[lineupIndexP2 + 1];
            newLineupForStats[lineupIndexP1 + 1] = Pos2;
            newLineupForStats[lineupIndexP2 + 1] = Pos1;

            // Example: swapping slots 2 and 12 looks for the values 3 and 13 in lineUp, then
            // writes 13 where 3 was and 3 where 13 was. Both values must be present, because
            // IndexOf returns -1 when a value is absent.
            int pos1Index = System.Array.IndexOf(lineUp, lineupIndexP1 + 1);
            int pos2Index = System.Array.IndexOf(lineUp, lineupIndexP2 + 1);

            lineUp[pos1Index] = lineupIndexP2 + 1;
            lineUp[pos2Index] = lineupIndexP1 + 1;
            tacticsMatch.lineUp = lineUp;
        }

        // The IDs are swapped whether or not the stats mapping was, so the cards always show the
        // new players.
        lineup[lineupIndexP1] = playerID2;
        lineup[lineupIndexP2] = playerID1;

        // Redrawing with the current formation also resets the stored name colours that
        // ResetBestPosition uses.
        DrawFormation(tacticsMatch.inst.formationid);
        if (lineupIndexP1 > 10 || lineupIndexP2 > 10)
        {
            DrawSubs();
        }
    }

    /// <summary>
    /// Runs every frame while a card is dragged. For each pitch slot whose grid cell shares no bit
    /// with the dragged player's flags in g_black_gridpos, it colours that slot's name by how well
    /// the dragged player would fit there. Slots where he fits that way keep their current colour.
    /// </summary>
    private void ShowBestPositions(int playerID)
    {

        int playerPos = Player.GetPosition(playerID);
        GameObject pitch = tacticsScreen.transform.Find("TacticPitch").gameObject;
        GameObject formation = pitch.transform.Find("Formation").gameObject;

        for (int i = 0; i < 11; i++)
        {
            int col = currentPositions[i][0];
            int row = currentPositions[i][1];

            int best = 100;

            int pp = 1;

            if ((playerPos & FormationData.g_black_gridpos[row, col]) == 0 && formation.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text") != null)
            {
                GameObject ShirtText = formation.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text").gameObject;

                // pp equals 1 << COUNT on each pass, so each of the 16 position bits set in the
                // player's flags selects one layer of Grid_outtapos_multi, and the lowest value at
                // this cell across those layers is kept. Example: bits 0 and 3 set, with values 20
                // and 8 at this cell, gives best 8.
                for (int COUNT = 0; COUNT < 16; COUNT++)
                {
                    if (COUNT > 0)
                        pp <<= 1;

                    if ((playerPos & pp) != 0)
                    {
                        int row_v = FormationData.Grid_outtapos_multi[COUNT, row, col];
                        if (row_v < best)
                            best = row_v;
                    }
                }

                // best 0 is green, 1 to 14 is the fixed hex colour, and 15 or more is red. With no
                // bit set, best stays 100, which is red.
                if (best == 0) ShirtText.GetComponent<Text>().color = Color.green; //its a perfect fit
                else if (best < 15) ShirtText.GetComponent<Text>().color = Helpers.HexToColour("FF6200FF"); //its eh..
                else ShirtText.GetComponent<Text>().color = Color.red; //no fit
            }
        }
    }

    /// <summary>
    /// Copies the colours saved by DrawFormation back to the name texts. The list was filled from
    /// slot 10 down to slot 0, so counting listIndex down while formationIndex counts up pairs each
    /// slot with its own colour; slot 0 gets the last entry.
    /// </summary>
    private void ResetBestPosition()
    {
        int listIndex = currentPositionColours.Count - 1;
        int formationIndex = 0;
        while (listIndex >= 0)
        {
            GameObject pitch = tacticsScreen.transform.Find("TacticPitch").gameObject;
            GameObject formation = pitch.transform.Find("Formation").gameObject;
            // Cards without a name text are skipped, but both counters still advance, so the
            // pairing stays aligned.
            if (formation.transform.GetChild(formationIndex).Find("PlayerShirt/PlayerNameBox/Text") != null)
            {
                formation.transform.GetChild(formationIndex).Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color = currentPositionColours[listIndex];
            }
            listIndex--;
            formationIndex++;
        }
    }



    /// <summary>
    /// Full redraw in a fixed order. firstDraw is cleared only at the end, so DrawSubs and
    /// DrawFormationOptions see it set on the first call.
    /// </summary>
    public void DrawTacticsMatch()
    {

        DrawRatingView();
        DrawFormation(tacticsMatch.inst.formationid);
        DrawSubs();
        DrawFormationOptions();
        DrawPlayerInstructions();
        DrawTeamInstructions();
        firstDraw = false;

    }
    /// <summary>
    /// Hides the rating view button when IsChinaBuild is set. Otherwise it shows the button,
    /// rebinds its click to ChangeRatingView and labels it from overallStats. Old listeners are
    /// removed first so repeated draws do not stack calls.
    /// </summary>
    public void DrawRatingView()
    {
        if (Game.instance.IsChinaBuild)
        {
            GameObject chooseRatingView = tacticsScreen.transform.Find("ChooseRatingViewButton").GetComponent<Button>().gameObject;
            chooseRatingView.SetActive(false);
        }
        else
        {
            GameObject chooseRatingView = tacticsScreen.transform.Find("ChooseRatingViewButton").GetComponent<Button>().gameObject;
            chooseRatingView.SetActive(true);
            chooseRatingView.GetComponent<Button>().onClick.RemoveAllListeners();
            chooseRatingView.GetComponent<Button>().onClick.AddListener(() => { ChangeRatingView(); });
            if (overallStats)
            {
                tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("overall");
            }
            else
            {
                tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("attacking") + " / " + Translation.GetText("defending");
            }
        }
    }

    /// <summary>
    /// Redraws the pitch and the bench. The bench only updates cards flagged swapped, unless
    /// firstDraw is set.
    /// </summary>
    public void DrawPlayers()
    {
        DrawFormation(tacticsMatch.inst.formationid);
        DrawSubs();
    }

    /// <summary>
    /// Draws the bench cards (lineup slots 11 upward) onto the bench container's children in order.
    /// Only cards flagged swapped are redrawn, or all of them on the first draw, and each flag is
    /// cleared afterwards. Fitness and rating come from matchPlayerStats at newLineupForStats[slot
    /// + 1]. Subbed-off, pending and sent-off players are greyed, and sent-off players also get the
    /// suspended marker.
    /// </summary>
    private void DrawSubs()
    {
        if (Game.isDesktop)
        {
            // The desktop branch finds its screen object again by name before drawing.
            tacticsScreen = GameObject.Find("TacticsScreen_Desktop");
            GameObject subContainer = tacticsScreen.transform.Find("TacticsBG/SubBench").gameObject;
            int lineupIx = 11;
            int subIx = 0;

            while (lineupIx < lineup.Length)
            {
                // The bench container must have a child for every lineup slot from 11 on.
                GameObject playerClone = subContainer.transform.GetChild(subIx).gameObject;
                if (playerClone.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped || firstDraw)
                { 
                int PlayerId = lineup[lineupIx];
                int currPlayerId = newLineupForStats[lineupIx + 1];

                bool isInjured = injuredPlayers.Contains(PlayerId);
                bool isSentOff = sentOffPlayers.Contains(PlayerId);
                bool hasYellow = yellowCardPlayers.Contains(PlayerId);
                int playerPos = Player.GetPosition(PlayerId, true);
                bool isRight = (playerPos & 1) != 0;

                PlayerAttributes attributes = Attributes.GetAttributesForDisplay(PlayerId);

                playerClone.name = "Player" + PlayerId;
                playerClone.transform.Find("Injured").gameObject.SetActive(isInjured);
                playerClone.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = isInjured ? Color.red : Helpers.HexToColour("4CB439FF");
                playerClone.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = matchPlayerStats[currPlayerId].fitness;
                playerClone.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100;
                // Only a player who has played (already subbed off, or pending off) shows his
                // performance; an unused substitute shows a dash.
                playerClone.transform.Find("PlayerShirt/PlayerRating/Text").GetComponent<Text>().text = subbedOff.Contains(PlayerId) || subsPending.Contains(PlayerId) ? matchPlayerStats[currPlayerId].perf.ToString() : "-";
                playerClone.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = PlayerId;
                playerClone.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = lineupIx;
                playerClone.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = matchPlayerStats[currPlayerId].fitness.ToString() + "%";
                playerClone.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(PlayerId);
                playerClone.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(PlayerId, Game.instance.CurrentDate));

                playerClone.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = isRight ? attributes.groupedAttrs[2].ToString() : attributes.groupedAttrs[2].ToString();
                playerClone.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = isRight ? attributes.groupedAttrs[1].ToString() : attributes.groupedAttrs[1].ToString();
                playerClone.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = isRight ? attributes.groupedAttrs[0].ToString() : attributes.groupedAttrs[0].ToString();

                playerClone.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(playerPos);

                    // With IsChinaBuild set, the desktop bench shows only the overall rating,
                    // while the mobile branch shows the attack label filled with the overall
                    // value.
                    if (Game.instance.IsChinaBuild)
                    {
                        if (playerClone.transform.Find("PlayerShirt/PlayerRatingOverall"))
                        {
                            playerClone.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(true);
                            playerClone.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(false);
                            playerClone.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(false);
                        }
                    }


                    playerClone.transform.Find("Suspended").gameObject.SetActive(false);
                playerClone.transform.Find("yellow").gameObject.SetActive(false);

                // The checks run in order, so a subbed-off player who was also sent off shows grey
                // without the suspended marker. Pending players are not greyed while cancelChanges
                // is true.
                if (subbedOff.Contains(PlayerId) || (subsPending.Contains(PlayerId) && !cancelChanges))
                {
                    playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
                }
                else if (isSentOff)
                {
                    playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
                    playerClone.transform.Find("Suspended").gameObject.SetActive(true);
                }
                else if (hasYellow)
                {
                        playerClone.transform.Find("yellow").gameObject.SetActive(true);
                        playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = (lineupIx == 0 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1));
                    }
                else
                {
                        // Players with bit 0 of their position set get green shirts; the rest take
                        // the club's first home colour.
                        playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = isRight ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
                        playerClone.transform.Find("Suspended").gameObject.SetActive(false);
                    }
                    // Clearing the flag makes later DrawSubs calls skip this card until another
                    // swap marks it.
                    playerClone.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped = false;
                }

                lineupIx++;
                subIx++;
            }
        }
        else
        {
            GameObject subContainer = tacticsScreen.transform.Find("SquadContainer/SubBench").gameObject;
            int lineupIx = 11;
            int subIx = 0;

            // draw subs
            while (lineupIx < lineup.Length)
            {
                GameObject playerClone = subContainer.transform.GetChild(subIx).gameObject;
                
                // Same drawing as the desktop branch, against the mobile bench container.
                if (playerClone.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped || firstDraw)
                {
                    int PlayerId = lineup[lineupIx];
                    int currPlayerId = newLineupForStats[lineupIx + 1];

                    bool isInjured = injuredPlayers.Contains(PlayerId);
                    bool isSentOff = sentOffPlayers.Contains(PlayerId);
                    bool hasYellow = yellowCardPlayers.Contains(PlayerId);
                    int playerPos = Player.GetPosition(PlayerId, true);
                    bool isRight = (playerPos & 1) != 0;

                    PlayerAttributes attributes = Attributes.GetAttributesForDisplay(PlayerId);

                    playerClone.name = "Player" + PlayerId;
                    playerClone.transform.Find("Injured").gameObject.SetActive(isInjured);
                    playerClone.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = isInjured ? Color.red : Helpers.HexToColour("4CB439FF");
                    playerClone.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = matchPlayerStats[currPlayerId].fitness;
                    playerClone.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100;
                    playerClone.transform.Find("PlayerShirt/PlayerRating/Text").GetComponent<Text>().text = subbedOff.Contains(PlayerId) || subsPending.Contains(PlayerId) ? matchPlayerStats[currPlayerId].perf.ToString() : "-";
                    playerClone.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = PlayerId;
                    playerClone.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = lineupIx;
                    playerClone.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = matchPlayerStats[currPlayerId].fitness.ToString() + "%";
                    playerClone.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(PlayerId);
                    playerClone.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(PlayerId, Game.instance.CurrentDate));

                    playerClone.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = isRight ? attributes.groupedAttrs[2].ToString() : attributes.groupedAttrs[2].ToString();
                    playerClone.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = isRight ? attributes.groupedAttrs[1].ToString() : attributes.groupedAttrs[1].ToString();
                    playerClone.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = isRight ? attributes.groupedAttrs[0].ToString() : attributes.groupedAttrs[0].ToString();

                    playerClone.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(playerPos);

                    if (Game.instance.IsChinaBuild)
                    {
                        if (playerClone.transform.Find("PlayerShirt/PlayerRatingOverall"))
                        {
                            playerClone.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(false);
                            playerClone.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(true);
                            playerClone.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(false);
                            // Here the attack label shows the overall rating instead.
                            playerClone.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = isRight ? attributes.groupedAttrs[0].ToString() : attributes.groupedAttrs[0].ToString();
                        }
                    }


                    playerClone.transform.Find("Suspended").gameObject.SetActive(false);
                    playerClone.transform.Find("yellow").gameObject.SetActive(false);

                    if (subbedOff.Contains(PlayerId) || (subsPending.Contains(PlayerId) && !cancelChanges))
                    {
                        playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
                    }
                    else if (isSentOff)
                    {
                        playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
                        playerClone.transform.Find("Suspended").gameObject.SetActive(true);
                    }
                    else if (hasYellow)
                    {
                        playerClone.transform.Find("yellow").gameObject.SetActive(true);
                        playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = (lineupIx == 0 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1));
                    }
                    else
                    {
                        playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = isRight ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
                        playerClone.transform.Find("Suspended").gameObject.SetActive(false);
                    }

                    playerClone.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped = false;

                }
                lineupIx++;
                subIx++;
            }
        }
    }

    /// <summary>
    /// Stores the card's overall rating image in RatingStarImage and clears its sprite, whatever
    /// IsChinaBuild is.
    /// </summary>
    public void ChangeOverallRatingBackground(GameObject playerClone)
    {
        RatingStarImage = playerClone.transform.Find("PlayerShirt/PlayerRatingOverall").GetComponent<Image>();
        if (!Game.instance.IsChinaBuild)
        {
            RatingStarImage.sprite = null;
        }
        else
        {
            RatingStarImage.sprite = null;
        }
    }

    /// <summary>
    /// Flips every pitch and bench card between the overall rating and the attack and defence pair.
    /// It then flips the button label by comparing its current text with the translated overall
    /// label, so the label keeps naming the view on screen.
    /// </summary>
    public void ChangeRatingView()
    {
        GameObject TacticsPitchContainer = tacticsScreen.transform.Find("TacticPitch/Formation").gameObject;
        ToggleRating(TacticsPitchContainer, false);
        GameObject contatiner = Game.isDesktop ? tacticsScreen.transform.Find("TacticsBG/SubBench").gameObject : tacticsScreen.transform.Find("SquadContainer/SubBench").gameObject;
        ToggleRating(contatiner, true);

        if (tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text == Translation.GetText("overall"))
        {
            tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("attacking") + " / " + Translation.GetText("defending");
        }
        else
        {
            tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("overall");
        }
    }

    /// <summary>
    /// Switches each card in the container between the overall rating and the attack and defence
    /// ratings, deciding per card from whether the overall element is active. Pitch cards are found
    /// by lineup index, and bench cards by position from 0 for slots 11 to 17. overallStats ends up
    /// describing the last card switched.
    /// </summary>
    public void ToggleRating(GameObject container, bool subsBench)
    {
        int endIx;
        int startIx;
        if (!subsBench)
        {
            endIx = 11;
            startIx = 0;
        }
        else
        {
            endIx = 18;
            startIx = 11;
        }
        int lineupIx = startIx;
        int subIx = 0;
        while (lineupIx < endIx)
        {
            GameObject playerClone = !subsBench ? container.transform.GetChild(lineupIx).gameObject : container.transform.GetChild(subIx).gameObject;

            int PlayerId = lineup[lineupIx];
            int playerPos = PlayerData.GetPreferredPosition(PlayerId);
            bool isRight = (playerPos & 1) != 0;

            PlayerAttributes attributes = Attributes.GetAttributesForDisplay(PlayerId);


            // activeInHierarchy is false while any parent is hidden, so cards in a hidden
            // container are all switched to overall.
            if (playerClone.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.activeInHierarchy)
            {
                playerClone.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(false);
                playerClone.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(true);
                playerClone.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(true);
                overallStats = false;
            }
            else
            {
                playerClone.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(true);
                playerClone.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(false);
                playerClone.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(false);
                overallStats = true;
            }
            lineupIx++;
            subIx++;
        }

    }

    /// <summary>
    /// Lays out the eleven pitch cards for a formation and fills each with the player in that
    /// lineup slot: grid position, fitness and rating from matchPlayerStats, a name coloured by
    /// positional fit, morale, ratings and status markers. It refills playerRatings, playersMorale,
    /// playersFitness and currentPositionColours from scratch, and writes the wrapped formation ID
    /// back to tacticsMatch.inst.
    /// </summary>
    private void DrawFormation(int formationID)
    {
        if (Game.isDesktop)
        {
            tacticsScreen = GameObject.Find("TacticsScreen_Desktop");

            // Wraps the ID: 28 becomes 0 and -1 becomes 27, so stepping past either end of the
            // list cycles around.
            if (formationID > formationCount)
            {
                formationID = 0;
            }
            else if (formationID < 0)
            {
                formationID = formationCount;
            }

            playerRatings.Clear();
            playersMorale.Clear();
            playersFitness.Clear();
            currentPositionColours.Clear();

            tacticsMatch.inst.formationid = formationID;
            GameObject pitch = tacticsScreen.transform.Find("TacticPitch").gameObject;
            GameObject pitchContainer = pitch.transform.Find("Formation").gameObject;
            Vector2 sizeDelta = pitchContainer.GetComponent<RectTransform>().sizeDelta;
            // Half a cell in each direction. Example: a container 700 wide gives 700 / 7 / 2 = 50,
            // so grid column 2 lands at 50 * 2 * 2 + 50 = 250, the middle of the third cell.
            float offsetX = (sizeDelta.x / numCols / 2);
            float offsetY = (sizeDelta.y / numRows / 2);

            // Slots are drawn from 10 down to 0, which is why currentPositionColours ends up in
            // reverse slot order.
            for (int i = 10; i >= 0; i--)
            {
                int[] pos = FormationData.g_formations[formationID][i];
                currentPositions = FormationData.g_formations[formationID];
                int col = currentPositions[i][0];
                int row = currentPositions[i][1];
                int PlayerId = lineup[i];
                int currPlayerId = newLineupForStats[i + 1];
                bool isInjured = injuredPlayers.Contains(PlayerId);
                bool isSentOff = sentOffPlayers.Contains(PlayerId);
                bool hasYellow = yellowCardPlayers.Contains(PlayerId);
                int playerPos = Player.GetPosition(PlayerId);
                string pos_name = Tactics.getFormationPositionName(pos);
                bool isRight = (playerPos & 1) != 0;

                PlayerAttributes attributes = Attributes.GetAttributesForDisplay(PlayerId);
                playersFitness.Add((int)matchPlayerStats[i + 1].fitness);
                playersMorale.Add(Player.GetMorale(PlayerId, Game.instance.CurrentDate));
                // Grid columns are mirrored before drawing: column 0 goes to cell 6 and column 6
                // to cell 0. Rows are used as stored.
                int presetX = SwitchPosXFormationData(pos[0]);

                GameObject playerClone = pitchContainer.transform.GetChild(i).gameObject;

                playerClone.name = "Player" + PlayerId;
                playerClone.GetComponent<RectTransform>().anchoredPosition = new Vector2(offsetX * 2 * presetX + offsetX, offsetY * 2 * pos[1] + offsetY);
                playerClone.transform.Find("Injured").gameObject.SetActive(isInjured);
                playerClone.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = isInjured ? Color.red : Helpers.HexToColour("4CB439FF");
                playerClone.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = matchPlayerStats[currPlayerId].fitness;
                playerClone.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100;
                // A perf of -1 is shown as a dash.
                playerClone.transform.Find("PlayerShirt/PlayerRating/Text").GetComponent<Text>().text = matchPlayerStats[currPlayerId].perf != -1 ? matchPlayerStats[currPlayerId].perf.ToString() : "-";
                playerClone.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = matchPlayerStats[currPlayerId].fitness.ToString() + "%";
                // GetOutOfPosition also appends this slot's fit score to playerRatings, so it must
                // run exactly once per card per draw.
                playerClone.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color = GetOutOfPosition(playerPos, col, row);
                playerClone.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(PlayerId);
                playerClone.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(PlayerId, Game.instance.CurrentDate));

                playerClone.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = isRight ? attributes.groupedAttrs[2].ToString() : attributes.groupedAttrs[2].ToString();
                playerClone.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = isRight ? attributes.groupedAttrs[1].ToString() : attributes.groupedAttrs[1].ToString();
                playerClone.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = isRight ? attributes.groupedAttrs[0].ToString() : attributes.groupedAttrs[0].ToString();

                playerClone.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = pos_name;
                playerClone.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = PlayerId;
                playerClone.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = i;
                // Saved after the fit colour is set, so ResetBestPosition can restore it after a
                // drag.
                currentPositionColours.Add(playerClone.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color);

                if (Game.instance.IsChinaBuild)
                {
                    if (playerClone.transform.Find("PlayerShirt/PlayerRatingOverall"))
                    {
                        playerClone.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(true);
                        playerClone.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(false);
                        playerClone.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(false);
                    }
                }


                playerClone.transform.Find("Suspended").gameObject.SetActive(false);
                playerClone.transform.Find("yellow").gameObject.SetActive(false);

                // Shirt colour: grey for subbed-off, pending (unless cancelChanges) and sent-off
                // players; otherwise green for slot 0 and the club's first home colour for the
                // rest. A yellow card adds its icon on top.
                if (subbedOff.Contains(PlayerId) || (subsPending.Contains(PlayerId) && !cancelChanges))
                {
                    playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
                }
                else if (isSentOff)
                {
                    playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
                    playerClone.transform.Find("Suspended").gameObject.SetActive(true);
                }
                else if (hasYellow)
                {
                    playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = (i == 0 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1));
                    playerClone.transform.Find("yellow").gameObject.SetActive(true);
                }
                else
                {
                    playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = (i == 0 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1));
                    playerClone.transform.Find("Suspended").gameObject.SetActive(false);
                }
            }
            pitchContainer.SetActive(true);
        }
        else
        {
            // Mobile branch: the same layout as above, using the tacticsScreen found in Awake.
            if (formationID > formationCount)
            {
                formationID = 0;
            }
            else if (formationID < 0)
            {
                formationID = formationCount;
            }

            playerRatings.Clear();
            playersMorale.Clear();
            playersFitness.Clear();
            currentPositionColours.Clear();

            tacticsMatch.inst.formationid = formationID;
            GameObject pitch = tacticsScreen.transform.Find("TacticPitch").gameObject;
            GameObject pitchContainer = pitch.transform.Find("Formation").gameObject;
            Vector2 sizeDelta = pitchContainer.GetComponent<RectTransform>().sizeDelta;
            float offsetX = (sizeDelta.x / numCols / 2);
            float offsetY = (sizeDelta.y / numRows / 2);

            for (int i = 10; i >= 0; i--)
            {
                int[] pos = FormationData.g_formations[formationID][i];
                currentPositions = FormationData.g_formations[formationID];
                int col = currentPositions[i][0];
                int row = currentPositions[i][1];
                int PlayerId = lineup[i];
                int currPlayerId = newLineupForStats[i + 1];
                bool isInjured = injuredPlayers.Contains(PlayerId);
                bool isSentOff = sentOffPlayers.Contains(PlayerId);
                bool hasYellow = yellowCardPlayers.Contains(PlayerId);
                int playerPos = Player.GetPosition(PlayerId);
                string pos_name = Tactics.getFormationPositionName(pos);
                bool isRight = (playerPos & 1) != 0;

                PlayerAttributes attributes = Attributes.GetAttributesForDisplay(PlayerId);
                playersFitness.Add((int)matchPlayerStats[i + 1].fitness);
                playersMorale.Add(Player.GetMorale(PlayerId, Game.instance.CurrentDate));
                int presetX = SwitchPosXFormationData(pos[0]);

                GameObject playerClone = pitchContainer.transform.GetChild(i).gameObject;

                playerClone.name = "Player" + PlayerId;
                playerClone.GetComponent<RectTransform>().anchoredPosition = new Vector2(offsetX * 2 * presetX + offsetX, offsetY * 2 * pos[1] + offsetY);
                playerClone.transform.Find("Injured").gameObject.SetActive(isInjured);
                playerClone.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = isInjured ? Color.red : Helpers.HexToColour("4CB439FF");
                playerClone.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = matchPlayerStats[currPlayerId].fitness;
                playerClone.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100;
                playerClone.transform.Find("PlayerShirt/PlayerRating/Text").GetComponent<Text>().text = matchPlayerStats[currPlayerId].perf != -1 ? matchPlayerStats[currPlayerId].perf.ToString() : "-";
                playerClone.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = matchPlayerStats[currPlayerId].fitness.ToString() + "%";
                playerClone.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color = GetOutOfPosition(playerPos, col, row);
                playerClone.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(PlayerId);
                playerClone.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(PlayerId, Game.instance.CurrentDate));

                playerClone.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = isRight ? attributes.groupedAttrs[2].ToString() : attributes.groupedAttrs[2].ToString();
                playerClone.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = isRight ? attributes.groupedAttrs[1].ToString() : attributes.groupedAttrs[1].ToString();
                playerClone.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = isRight ? attributes.groupedAttrs[0].ToString() : attributes.groupedAttrs[0].ToString();

                playerClone.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = pos_name;
                playerClone.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = PlayerId;
                playerClone.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = i;
                currentPositionColours.Add(playerClone.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color);
                playerClone.transform.Find("Suspended").gameObject.SetActive(false);
                playerClone.transform.Find("yellow").gameObject.SetActive(false);

                // With IsChinaBuild set, the mobile pitch shows a single rating, the overall value
                // written into the attack label.
                if (Game.instance.IsChinaBuild)
                {
                    if (playerClone.transform.Find("PlayerShirt/PlayerRatingOverall"))
                    {
                        playerClone.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(false);
                        playerClone.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(true);
                        playerClone.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(false);
                        playerClone.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = isRight ? attributes.groupedAttrs[0].ToString() : attributes.groupedAttrs[0].ToString();
                    }
                }

                if (subbedOff.Contains(PlayerId) || (subsPending.Contains(PlayerId) && !cancelChanges))
                {
                    playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
                }
                else if (isSentOff)
                {
                    playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = Color.grey;
                    playerClone.transform.Find("Suspended").gameObject.SetActive(true);
                }
                else if (hasYellow)
                {
                    playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = (i == 0 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1));
                    playerClone.transform.Find("yellow").gameObject.SetActive(true);
                }
                else
                {
                    playerClone.transform.Find("PlayerShirt").GetComponent<Image>().color = (i == 0 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1));
                    playerClone.transform.Find("Suspended").gameObject.SetActive(false);
                }
            }
            pitchContainer.SetActive(true);
        }
    }

    /// <summary>
    /// Scores how far a player is from his positions at grid cell (x, y), taking the lowest
    /// Grid_outtapos_multi value over all his position bits. It stores 100 minus that value in
    /// playerRatings and returns a colour: white for 0, the fixed hex colour below 15, red
    /// otherwise. Example: best 10 stores 90 and returns the hex colour.
    /// </summary>
    private Color GetOutOfPosition(int playerPos, int x, int y)
    {
        int pp = 1;

        int best = 100;
        for (int COUNT = 0; COUNT < 16; COUNT++)
        {
            if (COUNT > 0)
            {
                pp <<= 1;
            }

            if ((playerPos & pp) != 0)
            {
                int row = FormationData.Grid_outtapos_multi[COUNT, y, x];
                if (row < best)
                {
                    best = row;
                }
            }
        }

        // ratin on scale of 0-100
        int teamRating = 100 - best;
        // The local teamRating above hides the field of the same name; only this list receives the
        // score. A player with no bits set keeps best 100 and stores 0.
        playerRatings.Add(teamRating);

        // Resting names are white on a perfect fit, while ShowBestPositions paints a perfect fit
        // green during a drag.
        if (best == 0)
        {
            return Color.white; // player's in one of his favourite positions
        }
        else if (best < 15)
        {
            return Helpers.HexToColour("FF6200FF");  //player's in a half-way decent position
        }
        else
        {
            return Color.red;  //he's been put just anywhere!
        }

    }

    /// <summary>
    /// Mirrors a grid column within 0 to 6 by returning 6 - posX; any other value gives 0.
    /// </summary>
    private int SwitchPosXFormationData(int posX)
    {
        switch (posX)
        {
            case 6:
                return 0;
            case 5:
                return 1;
            case 4:
                return 2;
            case 3:
                return 3;
            case 2:
                return 4;
            case 1:
                return 5;
            case 0:
                return 6;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Syncs the formation picker and, on the first draw, builds it. Existing toggles are matched
    /// by the name "Formation " plus the ID, and their handlers are invoked directly so the
    /// selected box turns green and redraws the formation. On the first draw, every child except
    /// the template at index 0 is destroyed, and one box is cloned from the template for each
    /// non-empty formation entry.
    /// </summary>
    private void DrawFormationOptions()
    {
        GameObject FormationOptions = tacticsScreen.transform.Find("FormationOptions").gameObject;

        GameObject Content = FormationOptions.transform.Find("FormationContent/ScrollView/FormationPanel/FormationBox").gameObject;

        int formationID = tacticsMatch.inst.formationid;
        // Without the includeInactive argument, GetComponentsInChildren skips inactive objects,
        // such as the template hidden below.
        Toggle[] toggles = FormationOptions.transform.Find("FormationContent/ScrollView/FormationPanel").GetComponentsInChildren<Toggle>();
        for (int i = 0; i < toggles.Length; i++)
        {
            if (toggles[i].name == "Formation " + formationID) toggles[i].isOn = true;
            else toggles[i].isOn = false;
            // Invoke runs the handlers even when isOn did not change, so the selected box calls
            // DrawFormation again.
            toggles[i].onValueChanged.Invoke(toggles[i].isOn);
        }

        if (firstDraw)
        {
            // Object.Destroy takes effect at the end of the frame, so childCount does not shrink
            // during this loop.
            for (int i = 1; i < Content.transform.parent.childCount; ++i) // destroy previous ones
            {
                Object.Destroy(Content.transform.parent.GetChild(i).gameObject);
            }

            for (int i = 0; i < FormationData.g_formations.Length; i++)
            {
                if (FormationData.g_formations[i].Length > 0)
                {
                    // A per-iteration copy of i for the handler below, so each box redraws its own
                    // formation.
                    int formationID1 = i;
                    GameObject boxClone = Object.Instantiate(Content, Content.transform.parent, false);
                    boxClone.transform.localScale = Content.transform.localScale;
                    boxClone.name = "Formation " + i;
                    boxClone.transform.Find("FormationTitle").GetComponentInChildren<Text>().text = FormationData.GetName(i);
                    boxClone.GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
                    {
                        if (value)
                        {
                            boxClone.GetComponent<Image>().color = Helpers.HexToColour("4CB439FF");
                            DrawFormation(formationID1);
                        }
                        else
                        {
                            boxClone.GetComponent<Image>().color = Helpers.HexToColour("323232FF");
                        }
                    });
                    // When the value changes, setting isOn runs the listener attached just above,
                    // which colours the box and draws the formation.
                    if (formationID1 == formationID)  boxClone.GetComponent<Toggle>().isOn = true;
                    // Hides the template so only the clones are visible.
                    Content.SetActive(false);
                    boxClone.SetActive(true);
                }
            }
        }
    }


    /// <summary>
    /// Toggles the per-player direction toggles on the pitch cards and blocks dragging while they
    /// are shown. Each toggle under a card's Directions child is rebound to write its child index +
    /// 1 for that card's slot. When hiding, toggles that are off are hidden and all toggles are
    /// disabled, so a chosen direction stays visible but cannot be changed.
    /// </summary>
    private void ShowPlayerInstructions()
    {
        plyInstShown = !plyInstShown;
        canDrag = !plyInstShown;
        GameObject formation = tacticsScreen.transform.Find("TacticPitch/Formation").gameObject;
        for (int k = 0; k < formation.transform.childCount; k++)
        {
            Transform directions = formation.transform.GetChild(k).transform.Find("Directions");
            if (directions != null)
            {
                int lineupIx = k; // must copy into local variable for delegate below.

                for (int i = 0; i < directions.transform.childCount; i++)
                {
                    Transform playerInstr = directions.transform.GetChild(i);
                    // Instruction numbers start at 1, because SetInstructions stores 0 for no
                    // instruction.
                    int instruction = i + 1; // Must copy into local variable for delegate below.
                    playerInstr.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
                    playerInstr.GetComponent<Toggle>().onValueChanged.AddListener((bool value) =>
                    {
                        SetInstructions(value, playerInstr.gameObject, instruction, lineupIx);
                    });
                    playerInstr.GetComponent<Toggle>().enabled = plyInstShown;
                    if (!playerInstr.GetComponent<Toggle>().isOn)
                    {
                        playerInstr.gameObject.SetActive(plyInstShown);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes the choice straight into the managed club's PlyrInst at the slot index, or 0 when the
    /// toggle is turned off, and tints the toggle. It does not change tacticsMatch.inst.
    /// </summary>
    private void SetInstructions(bool value, GameObject playerInstrGO, int instruction, int lineupIx)
    {
        if (value)
        {
            playerInstrGO.transform.GetComponent<Image>().color = instrColour;
            Game.instance.ManagedClub[Game.instance.g_currUser].PlyrInst[lineupIx] = instruction;
        }
        else
        {
            playerInstrGO.transform.GetComponent<Image>().color = noInstrColour;
            Game.instance.ManagedClub[Game.instance.g_currUser].PlyrInst[lineupIx] = 0;
        }
    }
    /// <summary>
    /// Shows the toggle for a saved instruction: 1 shows Up switched on and hides Down, 2 does the
    /// reverse, and any other value leaves both as they are.
    /// </summary>
    private void FillDirectionIndicators(int instruction, GameObject playerDirections)
    {
        if (instruction == 1)
        {
            playerDirections.transform.Find("Up").gameObject.SetActive(true);
            playerDirections.transform.Find("Down").gameObject.SetActive(false);
            playerDirections.transform.Find("Up").GetComponent<Toggle>().isOn = true;
        }
        else if (instruction == 2)
        {
            playerDirections.transform.Find("Up").gameObject.SetActive(false);
            playerDirections.transform.Find("Down").gameObject.SetActive(true);
            playerDirections.transform.Find("Down").GetComponent<Toggle>().isOn = true;
        }
    }

    /// <summary>
    /// Fills the six team instruction rows from tacticsMatch.inst and binds each row's arrows. All
    /// listeners on every button in the panel are removed first: this runs on each full draw and
    /// after each substitution, and without the removal one click would step several times. Each
    /// arrow steps its option, wraps at the ends, updates the label and writes the new key straight
    /// into tacticsMatch.inst.
    /// </summary>
    private void DrawTeamInstructions()
    {
        GameObject Content = tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel").gameObject;

        GameObject tacklingOption = Content.transform.Find("TacklingStyle").gameObject;
        GameObject passingOption = Content.transform.Find("PassingStyle").gameObject;
        GameObject tempoOption = Content.transform.Find("Tempo").gameObject;
        GameObject mentalityOption = Content.transform.Find("Mentality").gameObject;
        GameObject attackingOption = Content.transform.Find("Attacking Style").gameObject;
        GameObject pressingOption = Content.transform.Find("Pressing").gameObject;

        // Remove listeners
        foreach (Transform child in Content.transform)
        {
            List<Button> buttons = child.GetComponentsInChildren<Button>().ToList();
            buttons.ForEach(i => i.onClick.RemoveAllListeners());
        }

        // config based on current tactics
        currTacklingStyle = tacticsMatch.inst.tacklingstyle;
        currPassingStyle = tacticsMatch.inst.passingstyleid;
        currTempoStyle = tacticsMatch.inst.tempoid;
        currMentalityStyle = tacticsMatch.inst.mentality;
        currAttStyle = tacticsMatch.inst.attackingstyle;
        currPressingStyle = tacticsMatch.inst.pressingid;

        // The stored keys index the option tables directly, so they must be keys those tables
        // hold.
        tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
        passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
        tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
        mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
        attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
        pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);

        tacklingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currTacklingStyle--;
            // Wraps at key 0, so keys are expected to start at 1. Example: with keys 1 to 3, Left
            // from 1 reaches 0 and wraps to the last key, 3; Right from 3 reaches 4, which exceeds
            // the count of 3, and wraps to the first key, 1.
            if (currTacklingStyle == 0)
            {
                currTacklingStyle = Tactics.tacklingStyles.Last().Key;
            }
            tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
            tacticsMatch.inst.tacklingstyle = currTacklingStyle;
        });

        tacklingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currTacklingStyle++;
            // Wraps once the value exceeds the number of entries, which equals the highest key
            // when keys run from 1 to Count.
            if (currTacklingStyle > Tactics.tacklingStyles.Count)
            {
                currTacklingStyle = Tactics.tacklingStyles.First().Key;
            }
            tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
            tacticsMatch.inst.tacklingstyle = currTacklingStyle;
        });


        passingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Same stepping and wrapping as the tackling row; the tempo, mentality, attacking and
            // pressing rows below repeat it for their own tables.
            currPassingStyle--;
            if (currPassingStyle == 0)
            {
                currPassingStyle = Tactics.passingStyles.Last().Key;
            }
            passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
            tacticsMatch.inst.passingstyleid = currPassingStyle;
        });

        passingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currPassingStyle++;
            if (currPassingStyle > Tactics.passingStyles.Count)
            {
                currPassingStyle = Tactics.passingStyles.First().Key;
            }
            passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
            tacticsMatch.inst.passingstyleid = currPassingStyle;
        });

        tempoOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currTempoStyle--;
            if (currTempoStyle == 0)
            {
                currTempoStyle = Tactics.tempoStyle.Last().Key;
            }
            tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
            tacticsMatch.inst.tempoid = currTempoStyle;
        });

        tempoOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currTempoStyle++;
            if (currTempoStyle > Tactics.tempoStyle.Count)
            {
                currTempoStyle = Tactics.tempoStyle.First().Key;
            }
            tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
            tacticsMatch.inst.tempoid = currTempoStyle;
        });

        mentalityOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currMentalityStyle--;
            if (currMentalityStyle == 0)
            {
                currMentalityStyle = Tactics.mentalityStyle.Last().Key;
            }
            mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
            tacticsMatch.inst.mentality = currMentalityStyle;
        });

        mentalityOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currMentalityStyle++;
            if (currMentalityStyle > Tactics.mentalityStyle.Count)
            {
                currMentalityStyle = Tactics.mentalityStyle.First().Key;
            }
            mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
            tacticsMatch.inst.mentality = currMentalityStyle;
        });


        attackingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currAttStyle--;
            if (currAttStyle == 0)
            {
                currAttStyle = Tactics.attackingStyle.Last().Key;
            }
            attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
            tacticsMatch.inst.attackingstyle = currAttStyle;
        });

        attackingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currAttStyle++;
            if (currAttStyle > Tactics.attackingStyle.Count)
            {
                currAttStyle = Tactics.attackingStyle.First().Key;
            }
            attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
            tacticsMatch.inst.attackingstyle = currAttStyle;
        });

        pressingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currPressingStyle--;
            if (currPressingStyle == 0)
            {
                currPressingStyle = Tactics.pressingStyle.Last().Key;
            }
            pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);
            tacticsMatch.inst.pressingid = currPressingStyle;
        });

        pressingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currPressingStyle++;
            if (currPressingStyle > Tactics.pressingStyle.Count)
            {
                currPressingStyle = Tactics.pressingStyle.First().Key;
            }
            pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);
            tacticsMatch.inst.pressingid = currPressingStyle;
        });

    }

    /// <summary>
    /// Builds the captain and set-piece selectors. playersAvailble becomes the first eleven minus
    /// sent-off and subbed-off players. Each role's holder is looked up through its 1-based slot,
    /// and a role whose holder is no longer available gets a default. The selectors then cycle
    /// through playersAvailble by list position, and each click stores position + 1 back into the
    /// role.
    /// </summary>
    private void DrawPlayerInstructions()
    {
        GameObject Content = tacticsScreen.transform.Find("PlayerInstructions/Content").gameObject;
        GameObject captainOption = Content.transform.Find("Captain").gameObject;
        GameObject penatlyOption = Content.transform.Find("PenaltyTaker").gameObject;
        GameObject freeKickOption = Content.transform.Find("FreeKicks").gameObject;
        GameObject cornerOption = Content.transform.Find("CornerTaker").gameObject;
        GameObject playMakerOption = Content.transform.Find("playmaker").gameObject;

        // Remove listeners
        foreach (Transform child in Content.transform)
        {
            List<Button> buttons = child.GetComponentsInChildren<Button>().ToList();
            buttons.ForEach(i => i.onClick.RemoveAllListeners());
        }
        // GetRange returns a copy, so zeroing entries below does not change lineup.
        playersAvailble = lineup.ToList().GetRange(0, 11);

        // remove players that are off the pitch
        for (int i = 0; i < playersAvailble.Count; i++)
        {
            // Unavailable players become 0 instead of being removed, so positions still match
            // lineup slots during the role lookup; the zeros are removed afterwards.
            if (sentOffPlayers.Contains(playersAvailble[i]) || subbedOff.Contains(playersAvailble[i]))
            {
                playersAvailble[i] = 0;
            }
        }

        int captain = -1;
        int penaltyTaker = -1;
        int freeKick = -1;
        int cornerTaker = -1;
        int playMaker = -1;
        // set any instructions to any instructions
        for (int i = 0; i < 11; i++)
        {
            // A role matches only if the player in its slot is still available; otherwise its
            // variable stays -1. Roles read lineup[role - 1], so each role must lie between 1 and
            // the lineup length.
            if (playersAvailble[i] == lineup[tacticsMatch.inst.captain - 1])
            {
                captain = playersAvailble[i];
            }
            if (playersAvailble[i] == lineup[tacticsMatch.inst.penaltytaker - 1])
            {
                penaltyTaker = playersAvailble[i];
            }
            if (playersAvailble[i] == lineup[tacticsMatch.inst.deadballtaker - 1])
            {
                freeKick = playersAvailble[i];
            }
            if (playersAvailble[i] == lineup[tacticsMatch.inst.cornertaker - 1])
            {
                cornerTaker = playersAvailble[i];
            }
            if (playersAvailble[i] == lineup[tacticsMatch.inst.playmaker - 1])
            {
                playMaker = playersAvailble[i];
            }
        }

        // After this removal, positions in playersAvailble no longer line up with lineup slots
        // whenever any player was dropped.
        playersAvailble.RemoveAll(i => i == 0);

        // Defaults: the captain is the first available player, with role value 1; the penalty
        // taker is the last available; the other three roles take the sixth. That last default
        // needs at least six available players.
        if (captain == -1)
        {
            tacticsMatch.inst.captain = 1;
            captain = playersAvailble[0];
        }
        if (penaltyTaker == -1)
        {
            tacticsMatch.inst.penaltytaker = playersAvailble.Count;
            penaltyTaker = playersAvailble[tacticsMatch.inst.penaltytaker - 1];
        }
        if (freeKick == -1)
        {
            tacticsMatch.inst.deadballtaker = 6;
            freeKick = playersAvailble[tacticsMatch.inst.deadballtaker - 1];
        }
        if (cornerTaker == -1)
        {
            tacticsMatch.inst.cornertaker = 6;
            cornerTaker = playersAvailble[tacticsMatch.inst.cornertaker - 1];
        }
        if (playMaker == -1)
        {
            tacticsMatch.inst.playmaker = 6;
            playMaker = playersAvailble[tacticsMatch.inst.playmaker - 1];
        }


        // Lower bounds for ChangePlayerInstruction. The captain cycles from position 0 and the
        // other roles from position 1, so clicking never lands those roles on the first available
        // player.
        int includeGkIndex = 0;
        int excludeGKIndex = 1;
        // Each selector starts at the position of its current holder in the compacted list.
        capIndex = playersAvailble.IndexOf(captain);
        penaltyIndex = playersAvailble.IndexOf(penaltyTaker);
        freeKickIndex = playersAvailble.IndexOf(freeKick);
        cornerTakerIndex = playersAvailble.IndexOf(cornerTaker);
        playMakerIndex = playersAvailble.IndexOf(playMaker);

        captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(captain);
        penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(penaltyTaker);
        freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(freeKick);
        cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(cornerTaker);
        playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(playMaker);

        captainOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            capIndex--;
            captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref capIndex, includeGkIndex);
            // Stores list position + 1, the same form the role defaults above use.
            tacticsMatch.inst.captain = capIndex + 1;
        });
        captainOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            capIndex++;
            captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref capIndex, includeGkIndex);
            tacticsMatch.inst.captain = capIndex + 1;
        });

        penatlyOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            penaltyIndex--;
            penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref penaltyIndex, excludeGKIndex);
            tacticsMatch.inst.penaltytaker = penaltyIndex + 1;
        });
        penatlyOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            penaltyIndex++;
            penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref penaltyIndex, excludeGKIndex);
            tacticsMatch.inst.penaltytaker = penaltyIndex + 1;
        });

        freeKickOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            freeKickIndex--;
            freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref freeKickIndex, excludeGKIndex);
            tacticsMatch.inst.deadballtaker = freeKickIndex + 1;
        });

        freeKickOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            freeKickIndex++;
            freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref freeKickIndex, excludeGKIndex);
            tacticsMatch.inst.deadballtaker = freeKickIndex + 1;
        });
        cornerOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            cornerTakerIndex--;
            cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref cornerTakerIndex, excludeGKIndex);
            tacticsMatch.inst.cornertaker = cornerTakerIndex + 1;
        });
        cornerOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            cornerTakerIndex++;
            cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref cornerTakerIndex, excludeGKIndex);
            tacticsMatch.inst.cornertaker = cornerTakerIndex + 1;
        });

        playMakerOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            playMakerIndex--;
            playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref playMakerIndex, excludeGKIndex);
            tacticsMatch.inst.playmaker = playMakerIndex + 1;
        });
        playMakerOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            playMakerIndex++;
            playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref playMakerIndex, excludeGKIndex);
            tacticsMatch.inst.playmaker = playMakerIndex + 1;
        });
    }

    /// <summary>
    /// Wraps a selector position into startIndex to Count - 1. Because the position is passed by
    /// ref, the caller's field keeps the wrapped value. Returns that player's name. Example: with
    /// 10 available and startIndex 1, position 0 becomes 9 and position 10 becomes 1.
    /// </summary>
    private string ChangePlayerInstruction(ref int playerIndex, int startIndex = 0)
    {
        if (playerIndex < startIndex)
        {
            playerIndex = playersAvailble.Count - 1;
        }
        else if (playerIndex > playersAvailble.Count - 1)
        {
            playerIndex = startIndex;
        }
        return Player.GetName(playersAvailble[playerIndex]);
    }

    /// <summary>
    /// Maps morale to an icon in bands of two: up to 2 very low, 3 to 4 low, 5 to 6 average, 7 to 8
    /// good, and anything above 8 very good. Negative values fall in the lowest band.
    /// </summary>
    private Sprite GetMoralSprite(int morale)
    {
        if (morale <= 2)
        {
            return veryLowMorale;
        }
        else if (morale > 2 && morale <= 4)
        {
            return lowMorale;
        }
        else if (morale > 4 && morale <= 6)
        {
            return averageMorale;
        }
        else if (morale > 6 && morale <= 8)
        {
            return goodMorale;
        }

        return veryGoodMorale;
    }

    /// <summary>
    /// Opens the player profile card over the match. The modal panel is activated before the card
    /// is initialised with the player and the current user's club.
    /// </summary>
    private void ShowPlayerCard(int playerID)
    {
        GameObject matchOverlay = GameObject.Find("OverlayCanvasMatch");
        GameObject playerProfile = matchOverlay.transform.Find("ModalPanel/PlayerProfileModalCard").gameObject;

        matchOverlay.transform.Find("ModalPanel").gameObject.SetActive(true);

        playerProfile.GetComponent<PlayerProfileScreen>().InitPlayerProfileScreenCard(true, playerID, Game.GetCurrentUserClubID());
    }
}
