/*
 * Drives the squad-selection screen. It paints the starting eleven on a pitch grid, the bench and
 * a squad list of up to seven rows from the club's lineup array, and lets the user drop one shirt
 * onto another to swap players. InitTacticsScreen must run first to fetch the screen root and
 * lineup. DrawTacticsScreen then paints the squad list, pitch, bench, formation list and
 * instruction panels, while Update polls the mouse each frame and routes a drop through
 * SwapPlayers, which rewrites lineup slots and set-piece roles before repainting the panels
 * involved. The firstDraw, autoPick and redraw flags force full repaints; otherwise only shirts
 * flagged as swapped are refreshed, and formation, team-style and role buttons write their choices
 * straight into the current user's ManagedClub entry.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using SimpleUI;
using LitJson;



public class TacticsScreen : MonoBehaviour
{
    public enum RatingView { Overall, Individual }
    /// <summary>
    /// Selects which shirt container ToggleRating walks, and whether its players come from lineup
    /// slots or from playersNotInLineup.
    /// </summary>
    public enum SquadView { LineUp, Subs, Squad}
    /// <summary>
    /// The pitch grid is numCols columns by numRows rows. DrawFormation divides the formation
    /// panel's size by these to get one cell, so a 700 x 900 panel gives 100 x 100 cells.
    /// </summary>
    static int numCols = 7, numRows = 9;
    public static TacticsScreen instance = null;
    /// <summary>
    /// Highest formation ID DrawFormation accepts. IDs above it wrap to 0, and negative IDs wrap to
    /// this value.
    /// </summary>
    static int formationCount = 27;
    /// <summary>
    /// Forces DrawSubs and PopulateSquadList to repaint every row and forces the squad list to be
    /// rebuilt. DrawTacticsScreen clears it after its first full pass.
    /// </summary>
    public bool firstDraw = true;
    /// <summary>
    /// Image colour of a direction toggle after SetInstructions switches it off. instrColour below
    /// is used when it is switched on.
    /// </summary>
    Color noInstrColour = new Color(255,255,255,0.25f);
    Color instrColour = Color.yellow;
    /// <summary>
    /// Name-text colours of the eleven pitch shirts as DrawFormation painted them. They are stored
    /// in slot order 10 down to 0, and ResetBestPosition reads them backwards to undo
    /// showBestPositions.
    /// </summary>
    List<Color> currentPositionColours = new List<Color>();

    //For dragging n dropping
    Vector3 mousePos = new Vector3();
    /// <summary>
    /// World-space point the dragged shirt follows, rebuilt each frame from the mouse position.
    /// </summary>
    Vector3 currentMousePos = new Vector3();
    /// <summary>
    /// Anchored position the dragged shirt had when pressed. It is restored on release whether or
    /// not a swap happens.
    /// </summary>
    Vector3 originalObjectPos = new Vector3();
    //private variables to check whether dragging or not and if playing player instruction modal is true, toggle movement on/off 
    bool draggingObject;
    /// <summary>
    /// Cleared by ShowPlayerInstructions while the direction toggles are shown, which stops Update
    /// from starting or continuing any drag.
    /// </summary>
    bool canDrag = true;
    UnityEngine.RaycastHit2D[] hits2D;
    /// <summary>
    /// Shirt under the mouse at press time. It is set on button-down and cleared at the end of
    /// every frame in which the button is up.
    /// </summary>
    GameObject objectToDrag;
    GameObject objectToReset;
    int teamRating = 100;
    /// <summary>
    /// Per-slot position scores (100 minus the grid distance), appended by GetOutOfPosition during
    /// DrawFormation in slot order 10 down to 0.
    /// </summary>
    List<int> playerRatings = new List<int>();
    /// <summary>
    /// Per-slot morale and fitness values, refilled by DrawFormation in the same reversed slot
    /// order as playerRatings.
    /// </summary>
    List<int> playersMorale = new List<int>();
    List<int> playersFitness = new List<int>();
    Vector3 firstPressCoords;
    /// <summary>
    /// Screen position of the press. The shirt only starts following the cursor once the mouse has
    /// moved more than 5 pixels from here.
    /// </summary>
    Vector2 originalPressLocation = new Vector2();
    float currentTime;
    /// <summary>
    /// Seconds the button has been held on a shirt. A release at 0.2 s or less counts as a tap and
    /// opens the player card.
    /// </summary>
    float pressTime;
    private static UI ui;
    /// <summary>
    /// Set from outside so the next DrawTacticsScreen repaints every shirt and rebuilds the squad
    /// list as on a first draw.
    /// </summary>
    public bool redraw = false;
    /// <summary>
    /// True only while AutoPickTeam runs, so the redraw it triggers repaints every bench and
    /// squad-list row.
    /// </summary>
    private bool autoPick = false;
    /// <summary>
    /// Tracks whether the last shirt ToggleRating flipped shows the single overall rating.
    /// DrawTacticsScreen uses it to label the rating-view button.
    /// </summary>
    private bool overallStats = true;

    GameObject tacticsScreen;

    /// <summary>
    /// Lineup slots 0 to 10 are the starters drawn on the pitch, and slot 0 always gets the green
    /// shirt; slots 11 and up are the bench. An entry of 0 counts as unfilled. The array is taken
    /// from the club's Lineup in InitTacticsScreen.
    /// </summary>
    int[] lineup;
    /// <summary>
    /// First-team players outside the lineup, in the order the squad list shows them. SwapPlayers
    /// replaces entries in place, so a player moved out of the lineup takes the row of the player
    /// who came in.
    /// </summary>
    List<int> playersNotInLineup;
    /// <summary>
    /// Whether the direction toggles are currently shown; each call to ShowPlayerInstructions flips
    /// it.
    /// </summary>
    bool plyInstShown = false;

    //teamInstructions
    int capIndex = 0, penaltyIndex = 0, freeKickIndex = 0, cornerTakerIndex = 0, playMakerIndex = 0;

    //Team Instructions
    int currTacklingStyle;
    /// <summary>
    /// The style IDs in this group are loaded from the club by DrawTeamInstructions and stepped by
    /// its arrow-button closures, which write each change straight back to the club.
    /// </summary>
    int currPassingStyle;
    int currTempoStyle;
    int currMentalityStyle;
    int currAttStyle;
    int currPressingStyle;

    /// <summary>
    /// Morale icons chosen by GetMoralSprite, from the lowest band (morale 2 or less) up to the
    /// highest (above 8).
    /// </summary>
    public Sprite veryLowMorale;
    public Sprite lowMorale;
    public Sprite averageMorale;
    public Sprite goodMorale;
    public Sprite veryGoodMorale;

    GameObject tacticsBG;


    /// <summary>
    /// Grid coordinates of the current formation's eleven slots: [slot][0] is the column and
    /// [slot][1] the row. DrawFormation sets it and showBestPositions reads it.
    /// </summary>
    int[][] currentPositions;

    private GameObject overlayCanvas;

    /// <summary>
    /// Runs every frame. It first hides or restores the squad panel and pitch around the save/load
    /// modal, then polls mouse button 0 to pick up, drag and drop shirts. A drop never leaves the
    /// shirt where it was released: the shirt snaps back, and any swap is made by rewriting lineup
    /// data and redrawing.
    /// </summary>
    void Update()
    {
        GameObject squadContainer = null;
        GameObject subBench = null;
        GameObject formation = null;
        squadContainer = tacticsScreen.transform.Find("SquadContainer").gameObject;
        // Children are looked up by path on every frame. On desktop the bench sits under
        // TacticsBG; otherwise it sits inside the squad container.
        subBench = Game.isDesktop ? tacticsScreen.transform.Find("TacticsBG/SubBench").gameObject : squadContainer.transform.Find("SubBench").gameObject;
        formation = tacticsScreen.transform.Find("TacticPitch/Formation").gameObject;

        if (ModalController.Instance().IsSaveLoadModalActive())
        {
            squadContainer.SetActive(false);
            formation.SetActive(false);
            Debug.Log("Save Modal Active");
        }
        else if(!ModalController.Instance().IsSaveLoadModalActive() && !squadContainer.activeInHierarchy)
        {
            // Once the save/load modal closes, the squad panel returns only if the formation,
            // team-instruction and player-instruction panels are all closed. The pitch is always
            // restored.
            GameObject formationOptions = tacticsScreen.transform.Find("FormationOptions").gameObject;
            GameObject teamInstructions = tacticsScreen.transform.Find("TeamInstructions").gameObject;
            GameObject playerInstr = tacticsScreen.transform.Find("PlayerInstructions").gameObject;

            if(!formationOptions.activeInHierarchy && !teamInstructions.activeInHierarchy && !playerInstr.activeInHierarchy)
            {
                squadContainer.SetActive(true);
            }

            formation.SetActive(true);
            Debug.Log("Save Modal Not Active");
        }

        // Dragging is allowed only when no modal panel is open, the second-bar hover is not
        // showing, the direction toggles are hidden (canDrag) and no tutorial is running.
        if (!ModalController.Instance().modalPanelActive && !UI.GetInstance().isSecondBarHoverShowing && canDrag == true && !Game.instance.tutorial.IsTutorialActive())
        {
            if (Input.GetMouseButton(0))
            {
                if (Input.GetMouseButtonDown(0))
                {
                    // A zero-length 2D raycast at the mouse's world point returns the colliders
                    // under the cursor. The first hit becomes the dragged shirt, and its
                    // DragDropElement is read at once.
                    hits2D = UnityEngine.Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                    if (hits2D.Length != 0)
                    {
                        objectToDrag = hits2D[0].transform.gameObject;
                        // The pre-drag anchored position and parent are saved so the release
                        // branch can put the shirt back exactly.
                        originalObjectPos = new Vector3(objectToDrag.GetComponent<RectTransform>().anchoredPosition.x, objectToDrag.GetComponent<RectTransform>().anchoredPosition.y);
                        //Set dragged objects original parent
                        objectToDrag.GetComponent<DragDropElement>().parentGameObject = objectToDrag.transform.parent.gameObject;
                        // The press location is kept in screen pixels for the 5-pixel movement
                        // threshold below.
                        originalPressLocation = Input.mousePosition;

                        draggingObject = true;
                    }
                }
            }
            else
            {
                // This branch runs on every frame the button is up, not only on the release frame.
                // With objectToDrag null and pressTime 0 it does nothing.
                draggingObject = false;
                // A tap is a hold of at most 0.2 s. pressTime grows only while draggingObject is
                // set, so a 0.15 s hold opens the player card and a 0.3 s hold does not.
                if (pressTime > 0 && pressTime <= 0.2f)
                {
                    //Short press, display player card
                    ModalController.Instance().ShowPlayerProfileModalCard(objectToDrag.GetComponent<DragDropElement>().playerID);
                    pressTime = 0;
                }

                // On release, the name colours are reset and the shirt returns to its saved
                // parent, sibling position, anchored position and parent-sized rect. Any swap
                // below then changes lineup data and repaints rather than moving this object.
                if (null != objectToDrag)
                {
                    ResetBestPosition();
                    //reset who to original parent.
                    objectToDrag.transform.SetParent(objectToDrag.GetComponent<DragDropElement>().parentGameObject.transform);
                    objectToDrag.transform.SetAsFirstSibling(); //Just incase another player is overlayed before.
                    //Move back original coords
                    objectToDrag.GetComponent<RectTransform>().anchoredPosition = originalObjectPos;
                    objectToDrag.GetComponent<RectTransform>().sizeDelta = objectToDrag.GetComponent<DragDropElement>().parentGameObject.transform.GetComponent<RectTransform>().sizeDelta;
                    // A second raycast at the release point finds drop targets. Hits on the
                    // dragged shirt itself and on objects without a DragDropElement are ignored,
                    // and each remaining hit must pass PositionsCanSwap.
                    hits2D = UnityEngine.Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                    if (hits2D.Length != 0 && !ModalController.Instance().modalPanelActive)
                    {
                        for (int i = 0; i < hits2D.Length; i++)
                        {
                            if (objectToDrag != hits2D[i].transform.gameObject)
                            {
                                if (hits2D[i].transform.gameObject.GetComponent<DragDropElement>())
                                {
                                    DragDropElement dragElement = objectToDrag.GetComponent<DragDropElement>();
                                    DragDropElement hitDragElement = hits2D[i].transform.gameObject.GetComponent<DragDropElement>();

                                    if (PositionsCanSwap(dragElement.playerID, hitDragElement.playerID, dragElement.lineupIndex, hitDragElement.lineupIndex))
                                    {
                                        SwapPlayers(objectToDrag, hits2D[i].transform.gameObject);
                                    }
                                }
                            }

                        }


                    }
                }

                // Clearing both here ends the gesture, so the next press starts with no held time
                // and no target.
                pressTime = 0;
                objectToDrag = null;

            }

            // While the button is held, the shirt is lifted out of its panel only after the mouse
            // has moved more than 5 pixels. A tap therefore leaves it in place, and the
            // best-position colouring starts only once a real drag begins.
            if (draggingObject)
            {
                pressTime += Time.deltaTime;
                if (!ModalController.Instance().modalPanelActive && Vector2.Distance(originalPressLocation, Input.mousePosition) > 5f)
                {
                    objectToDrag.transform.SetParent(tacticsScreen.transform); //so it can be dragged outside canvas.
                                                                               //Make it follow cursor.
                    currentMousePos = Input.mousePosition;
                    // The z value sets how far in front of the camera ScreenToWorldPoint projects
                    // the point, so the shirt follows the cursor at 10 units depth.
                    currentMousePos.z = 10f;
                    currentMousePos = Camera.main.ScreenToWorldPoint(currentMousePos);
                    objectToDrag.transform.position = currentMousePos;

                    //Show what positions can go where.
                    showBestPositions(objectToDrag.GetComponent<DragDropElement>().playerID);
                }

            }

        }
    }
    /// <summary>
    /// Two players may swap when bit 0 of their position masks matches (both set or both clear), or
    /// when neither occupies a starting slot, meaning each index is above 10 (bench) or -1 (squad
    /// list). Example: a bench player at 14 and a squad-list player at -1 may always swap, while a
    /// starter at 3 and a bench player at 12 need matching bits.
    /// </summary>
    bool PositionsCanSwap(int playerID1, int playerID2, int lineupIx1, int lineupIx2)
    {
        bool p1IsOutfield = (Player.GetPosition(playerID1) & 1) != 0;
        bool p2IsOutfield = (Player.GetPosition(playerID2) & 1) != 0;
        bool bothOutfield = p1IsOutfield && p2IsOutfield;
        bool bothGKs = !p1IsOutfield && !p2IsOutfield;

        bool bothOffPitch = ((lineupIx1 > 10 || lineupIx1 == -1) && (lineupIx2 > 10 || lineupIx2 == -1));

        return bothOutfield || bothGKs || bothOffPitch;
    }

    /// <summary>
    /// Swaps two shirts' players in the data and keeps set-piece roles consistent. A pair of
    /// squad-list players (-1, -1) is left alone. Two lineup slots are exchanged through
    /// SwapPositions after the roles are settled. A lineup slot and a squad-list player trade
    /// places through playersNotInLineup and ChangePlayerInLineup.
    /// </summary>
    void SwapPlayers(GameObject dragObject, GameObject hitObject)
    {
        DragDropElement dragElement, hitDragElement;
        int dragPlayerID, hitPlayerID, dragIndex, hitIndex;

        dragElement = dragObject.GetComponent<DragDropElement>();
        hitDragElement = hitObject.GetComponent<DragDropElement>();
        dragPlayerID = dragElement.playerID;
        hitPlayerID = hitDragElement.playerID;
        dragIndex = dragElement.lineupIndex;
        hitIndex = hitDragElement.lineupIndex;

        // Computed before the early return, but read only when both players hold lineup slots and
        // PlayerOffPitch finds no starter-bench pair.
        bool shouldSwapDragPlayerInstruction = ShouldSwapDragPlayerInstruction(dragPlayerID, hitPlayerID);
        if (dragIndex == -1 && hitIndex == -1)
        {
            return;
        }

        // The swapped flags make DrawSubs and PopulateSquadList repaint these two shirts even when
        // no full redraw is forced.
        dragElement.swapped = true;
        hitDragElement.swapped = true;

        if (dragIndex != -1 && hitIndex != -1) //Both in lineup
        {
            //If one of the player is off pitch (has the greatest index) we must correct instructions 
            int offPitchIndex = PlayerOffPitch(dragIndex, hitIndex);
            // offPitchIndex equals dragIndex when the dragged player is a starter and the target
            // is on the bench. Dragging slot 3 onto slot 14 gives 3, so roles held by the starter
            // pass to the bench player who takes slot 3. The mirror case hands the target
            // starter's roles to the dragged bench player.
            if (offPitchIndex == dragIndex)
            {
                PlayerInstructionSwap(dragPlayerID, hitPlayerID, dragIndex);
            }
            else if (offPitchIndex == hitIndex)
            {
                PlayerInstructionSwap(hitPlayerID, dragPlayerID, hitIndex);
            }
            else if (shouldSwapDragPlayerInstruction)
            {
                // Two starters or two bench players: the role slot indexes follow the players.
                // They are keyed on the dragged player when ShouldSwapDragPlayerInstruction
                // returns true, and on the target otherwise.
                CorrectInstructionIndex(dragPlayerID, hitIndex, dragIndex);//correct instruction index
            }
            else
            {
                CorrectInstructionIndex(hitPlayerID, dragIndex, hitIndex);
            }
            // The slots are exchanged only after the role indexes are settled, and SwapPositions
            // then redraws from the updated lineup.
            SwapPositions(dragIndex, hitIndex, dragPlayerID, hitPlayerID);
        }
        else  //One is a squad list player
        {
            // hitLineUpIndex is whichever of the two indexes is a real slot. playerToRemove ends
            // up as the squad-list player, who enters that slot, and playerToAdd as the player
            // currently in the slot, who moves to the squad list. Example: dragging slot 5 onto a
            // squad-list player gives hitLineUpIndex 5, playerToRemove equal to that squad-list
            // player, and playerToAdd equal to the slot-5 player.
            int hitLineUpIndex = (dragIndex != -1) ? dragIndex : hitIndex;
            int playerToRemove = (hitLineUpIndex == dragIndex) ? hitPlayerID : dragPlayerID;
            int playerToAdd = (playerToRemove == dragPlayerID) ? hitPlayerID : dragPlayerID;
            int dragLineupIndex = hitLineUpIndex == dragIndex ? hitIndex : dragIndex;
        
            // The squad-list entry is overwritten in place, so the outgoing player appears in the
            // row just vacated. The list is not re-sorted until a forced redraw.
            if (playersNotInLineup.Contains(playerToRemove))
            {
                int indexOfPly = playersNotInLineup.IndexOf(playerToRemove);
                playersNotInLineup[indexOfPly] = (playerToAdd);
            }
            

            // Roles pass from the player leaving the slot to the one entering it before the slot
            // is rewritten and repainted.
            PlayerInstructionSwap(playerToAdd, playerToRemove, hitLineUpIndex);
            ChangePlayerInLineup(hitLineUpIndex, playerToRemove);
        }

    }

    /// <summary>
    /// For each of the five roles: if the role's stored player ID is playerIdSwapped, its slot
    /// index moves to AddedIx; otherwise, if the role pointed at slot AddedIx, it moves to
    /// playerSwappedIX, following the other player in the swap. Role IDs stay unchanged. Example:
    /// the captain at slot 4 is dragged to slot 7, so CorrectInstructionIndex(captainID, 7, 4) sets
    /// Captain to 7; had slot 7's player been captain instead, Captain 7 would become 4.
    /// </summary>
    void CorrectInstructionIndex(int playerIdSwapped, int AddedIx, int playerSwappedIX)
    {
            
        
        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].CaptainID)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].Captain = AddedIx;
        }
        else if (AddedIx == Game.instance.ManagedClub[Game.instance.g_currUser].Captain)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].Captain = playerSwappedIX;
        }

        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTakerID)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTaker = AddedIx;
        }
        else if (AddedIx == Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTaker)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTaker = playerSwappedIX;
        }

        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTakerID)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTaker = AddedIx;
        }
        else if (AddedIx == Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTaker)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTaker = playerSwappedIX;
        }

        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].CornerTakerID)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTaker = AddedIx;
        }
        else if (AddedIx == Game.instance.ManagedClub[Game.instance.g_currUser].CornerTaker)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTaker = playerSwappedIX;
        }

        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].PlaymakerID)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].Playmaker = AddedIx;
        }
        else if (AddedIx == Game.instance.ManagedClub[Game.instance.g_currUser].Playmaker)
        {
            Game.instance.ManagedClub[Game.instance.g_currUser].Playmaker = playerSwappedIX;
        }
    }

    //We will only swap instructions beween players in the lineup, not with players off the pitch. We basically just care when we swap two player from the lineup
    bool ShouldSwapDragPlayerInstruction(int dragPlayerId, int hitPlayerId)
    {
        // Compares the dragged player's ID with the five stored role values. Any match makes
        // SwapPlayers key CorrectInstructionIndex on the dragged player instead of the target.
        bool shouldSwapDrag = false; //by default we don't swap
        ManagedClub managedClub = Game.instance.ManagedClub[Game.instance.g_currUser];
        if (dragPlayerId == managedClub.Captain || dragPlayerId == managedClub.PenaltyTaker ||
             dragPlayerId == managedClub.DeadballTaker || dragPlayerId == managedClub.CornerTaker ||
             dragPlayerId == managedClub.Playmaker)
        {
            shouldSwapDrag = true;
        }
 
        return shouldSwapDrag;
    }

    /// <summary>
    /// Returns the pitch-side index when exactly one index is above 10. Otherwise it returns -1,
    /// including when neither player is on the bench.
    /// </summary>
    int PlayerOffPitch(int lineupIxPlayer1, int lineupPlayerIx2)
    {
        // Examples: (3, 14) returns 3, and (14, 3) also returns 3. Both (3, 7) and (12, 15) return
        // -1.
        int returnIx = -1;
        if (lineupIxPlayer1 > 10 && lineupPlayerIx2 <= 10)
        {
            returnIx = lineupPlayerIx2;
        }
        else if (lineupPlayerIx2 > 10 && lineupIxPlayer1 <= 10)
        {
            returnIx = lineupIxPlayer1;
        }

        return returnIx;
    }
    /// <summary>
    /// Hands every role held by playerIdSwapped to playerIdAdded. Each matching role gets the new
    /// player ID, the slot index AddedIx and a refreshed name label in the player-instructions
    /// panel. The five checks are independent, so a player holding several roles passes them all,
    /// and a player holding none changes nothing.
    /// </summary>
    void PlayerInstructionSwap(int playerIdSwapped, int playerIdAdded, int AddedIx)
    {
        GameObject playerInstructions = tacticsScreen.transform.Find("PlayerInstructions/Content").gameObject;

        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].CaptainID)
        {
            //Captain
            Game.instance.ManagedClub[Game.instance.g_currUser].CaptainID = playerIdAdded;

            Game.instance.ManagedClub[Game.instance.g_currUser].Captain = AddedIx;

            playerInstructions.transform.Find("Captain/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded, false);
        }
        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTakerID)
        {
            playerInstructions.transform.Find("PenaltyTaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded, false);

            //Penalty
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTakerID = playerIdAdded;
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTaker  = AddedIx;
        }
        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTakerID)
        {
            //Freekick
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTakerID = playerIdAdded;
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTaker = AddedIx;
            playerInstructions.transform.Find("FreeKicks/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded, false);
        }
        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].CornerTakerID)
        {
            //Corners
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTakerID = playerIdAdded;
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTaker = AddedIx;
            playerInstructions.transform.Find("CornerTaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded, false);
        }
        if (playerIdSwapped == Game.instance.ManagedClub[Game.instance.g_currUser].PlaymakerID)
        {
            //Playmaker
            Game.instance.ManagedClub[Game.instance.g_currUser].PlaymakerID = playerIdAdded;
            Game.instance.ManagedClub[Game.instance.g_currUser].Playmaker = AddedIx;
            playerInstructions.transform.Find("playmaker/Options/OptionsText").GetComponent<Text>().text = Player.GetName(playerIdAdded, false);
        }
    }

    /// <summary>
    /// Exchanges two lineup slots and redraws. The formation is always redrawn because it reads
    /// slots 0 to 10; the bench is redrawn only when one slot is above 10. The squad list is left
    /// untouched because neither player leaves the lineup.
    /// </summary>
    void SwapPositions(int lineupIndexP1, int lineupIndexP2, int playerID1, int playerID2)
    {
        //First change array.
        lineup[lineupIndexP1] = playerID2;
        lineup[lineupIndexP2] = playerID1;

        //Then draw formation.
        DrawFormation(Game.instance.ManagedClub[Game.instance.g_currUser].FormationID);
        if (lineupIndexP1 > 10 || lineupIndexP2 > 10)
        {
            DrawSubs();
        }
    }
    /// <summary>
    /// Puts a squad-list player into a lineup slot and repaints either the bench or the pitch,
    /// depending on the slot. PopulateSquadList then repaints the squad-list rows flagged as
    /// swapped; the list itself is rebuilt only on a forced redraw.
    /// </summary>
    void ChangePlayerInLineup(int lineUpIndex, int playerIdToAdd)
    {
        lineup[lineUpIndex] = playerIdToAdd;

        //Then draw formation.
        if (lineUpIndex > 10)
        {
            DrawSubs();
        }
        else
        {
            DrawFormation(Game.instance.ManagedClub[Game.instance.g_currUser].FormationID);
        }

        PopulateSquadList();
    }

    /// <summary>
    /// Recolours each starter slot's name to show how well the dragged player would fit there,
    /// using the current formation's grid cells. A slot keeps its colour when the player's mask
    /// shares a bit with g_black_gridpos for that cell, or when its shirt has no name text.
    /// Elsewhere, the smallest Grid_outtapos_multi distance over the player's set bits picks green
    /// (0), the fixed hex colour (below 15) or red.
    /// </summary>
    void showBestPositions(int playerID)
    {
        int playerPositions = Player.GetPosition(playerID);
        GameObject pitch = tacticsScreen.transform.Find("TacticPitch").gameObject;
        GameObject tacticts = pitch.transform.Find("Formation").gameObject;

        for (int i = 0; i < 11; i++)
        {
            int posX = currentPositions[i][0];
            int posY = currentPositions[i][1];
            int distanceAway = 100; //abitrary number to make all checks pass

            int pow = 1;
            if ((playerPositions & FormationData.g_black_gridpos[posY, posX]) == 0 && tacticts.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text") != null)
            {
                GameObject nameTextObj = tacticts.transform.GetChild(i).Find("PlayerShirt/PlayerNameBox/Text").gameObject;
                // pow takes the values 1, 2, 4 ... 32768 as p runs from 0 to 15, so each set bit p
                // of the mask looks up distance table p. Example: bits 1 and 3 set, with distances
                // 20 and 10, give 10 and the middle colour; a mask with no bits set keeps 100 and
                // turns red.
                for (int p = 0; p < 16; p++)
                {
                    if (p > 0)
                        pow <<= 1;

                    if ((playerPositions & pow) != 0)
                    {
                        int distanceAwayFromPos = FormationData.Grid_outtapos_multi[p, posY, posX];


                        if (distanceAwayFromPos < distanceAway)
                        {
                            distanceAway = distanceAwayFromPos;
                        }
                    }
                }

                if (distanceAway == 0)
                {
                    nameTextObj.GetComponent<Text>().color = Color.green;
                }
                else if (distanceAway < 15)
                {
                    nameTextObj.GetComponent<Text>().color = Helpers.HexToColour("FF6200FF");
                }
                else
                {
                    nameTextObj.GetComponent<Text>().color = Color.red;
                }
            }
        }
    }

    /// <summary>
    /// Restores the name colours DrawFormation painted. currentPositionColours holds slot 10 first
    /// and slot 0 last, so posCounter walks it backwards while lineUpIx counts up: slot 0 gets
    /// entry 10 and slot 10 gets entry 0. An empty list skips the loop.
    /// </summary>
    void ResetBestPosition()
    {
        int posCounter = currentPositionColours.Count - 1;
        int lineUpIx = 0;
        while (posCounter >= 0)
        {
            GameObject pitch = tacticsScreen.transform.Find("TacticPitch").gameObject;
            GameObject tacticts = pitch.transform.Find("Formation").gameObject;
            GameObject nameTextObj = tacticts.transform.GetChild(lineUpIx).Find("PlayerShirt/PlayerNameBox/Text") != null ?
                   tacticts.transform.GetChild(lineUpIx).Find("PlayerShirt/PlayerNameBox/Text").gameObject : null;

            if (nameTextObj != null)
            {
                nameTextObj.GetComponent<Text>().color = currentPositionColours[posCounter];
            }
            posCounter--;
            lineUpIx++;
        }
    }

    /// <summary>
    /// Flips every shirt on the pitch, bench and squad list between the overall rating and the
    /// attack/defence pair. It then swaps the button label by comparing the label's current text
    /// with the translated overall string.
    /// </summary>
    public void ChangeRatingView()
    {
        GameObject formation = tacticsScreen.transform.Find("TacticPitch/Formation").gameObject;
        ToggleRating(formation, SquadView.LineUp);
        GameObject subBench = Game.isDesktop ? tacticsScreen.transform.Find("TacticsBG/SubBench").gameObject : tacticsScreen.transform.Find("SquadContainer/SubBench").gameObject;
        ToggleRating(subBench, SquadView.Subs);
        GameObject squadList = tacticsScreen.transform.Find("SquadContainer/SquadPanel").gameObject;
        ToggleRating(squadList, SquadView.Squad);

        if (tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text == Translation.GetText("overall"))
        {
            tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text = $"{Translation.GetText("attacking")} / {Translation.GetText("defending")}";
        }
        else
        {
            tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("overall");
        }
    }
    /// <summary>
    /// Flips each shirt in one container based on that shirt's own current state: a shirt showing
    /// the overall rating switches to attack and defence, and any other shirt shows overall with a
    /// refreshed number. overallStats ends up matching the last shirt flipped.
    /// </summary>
    public void ToggleRating(GameObject container, SquadView type)
    {
        int maxIndx, minIndx;
        // Index ranges per view: LineUp walks children and slots 0 to 10. Subs walks bench
        // children 0 to 6 for slots 11 to 17. Squad makes seven passes, in which i only counts and
        // j picks both the child and the playersNotInLineup entry.
        if (type == SquadView.LineUp)
        {
            maxIndx = 11;
            minIndx = 0;
        }
        else if (type == SquadView.Subs)
        {
            maxIndx = 18;
            minIndx = 11;
        }
        else
        {
            maxIndx = 24;
            minIndx = 17;
        }
        for (int i = minIndx, j = 0; i < maxIndx; i++, j++)
        {

            // Squad rows past the end of playersNotInLineup have no player to read, so they are
            // skipped; PopulateSquadList keeps those rows hidden.
            if(type == SquadView.Squad && j >= playersNotInLineup.Count)
            {
                continue;
            }

            // Pitch shirts are addressed by slot i, and bench and squad rows by their row j. For
            // Subs, for example, i = 11 reads lineup[11] into bench child 0.
            GameObject playerShirt = (type == SquadView.LineUp) ? container.transform.GetChild(i).gameObject : container.transform.GetChild(j).gameObject;
            int playerID = (type != SquadView.Squad) ? lineup[i] : playersNotInLineup[j];
            int pos = PlayerData.GetPreferredPosition(playerID);
            bool injured = (pos & 1) != 0;

            PlayerAttributes playerAttributes = Attributes.GetAttributesForDisplay(playerID, null);

            if (playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.activeInHierarchy)
            {
                playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(false);
                playerShirt.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(true);
                playerShirt.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(true);
                overallStats = false;
            }
            else
            {
                playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(true);
                playerShirt.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(false);
                playerShirt.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(false);
                overallStats = true;

                playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = injured ? 
                    playerAttributes.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString()
                    : playerAttributes.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString();
            }           
        }
    }
    /// <summary>
    /// Replaces lineup slots 0 to 17 with Team.PickTeam's choice for the current formation, the
    /// current date and the next fixture's competition, using -1 for both when there is no next
    /// fixture. It then redraws the whole screen, and it relies on both lineup arrays holding at
    /// least 18 entries.
    /// </summary>
    public void AutoPickTeam()
    {
        int clubID = Game.GetCurrentUserClubID();
        Game.instance.MatchClubsSquadHealthCheck(new int[] { clubID }, Club.GetAssociationID(clubID), -1, -1);
        // autoPick stays set through DrawTacticsScreen, so every bench and squad-list row is
        // repainted and the squad list is rebuilt from the new lineup.
        autoPick = true;
        Team team = new Team();
        team.clubid = clubID;
        int competitionID = -1, competitionType = -1;
        if (Game.instance.g_matchday_nextfix != null)
        {
            competitionID = Game.instance.g_matchday_nextfix.competitionid;
            competitionType = Game.instance.g_matchday_nextfix.competitiontype;
        }
        Team.PickTeam(team, Game.instance.ManagedClub[Game.instance.g_currUser].FormationID, Game.instance.CurrentDate, 0, competitionType, competitionID, true);
        for (int i = 0; i < 18; i++)
        {
            // For the eleven starters, roles held by each slot's old occupant pass to the new one
            // before the slot is overwritten. Bench slots are copied without any role changes.
            if (i< 11)
                PlayerInstructionSwap(lineup[i], team.lineup[i], i);
            lineup[i] = team.lineup[i];
        }
        DrawTacticsScreen();
        autoPick = false;
    }


    /// <summary>
    /// Must run before DrawTacticsScreen or Update, because both use tacticsScreen and lineup.
    /// </summary>
    public void InitTacticsScreen()
    {
        //Init current vars
        lineup = Game.instance.ManagedClub[Game.instance.g_currUser].Lineup;
        tacticsScreen = UI.screens[(int)UI.SCREEN_INDEX.TACTICS];
    }
    /// <summary>
    /// Description:
    /// Draws the players lineup, squad and subs.
    /// Input inputs: none
    /// Returns: void
    /// </summary>
    public void DrawTacticsScreen()
    {
        Translation.TranslateTacticsScreen(gameObject);

        // The auto-pick and rating-view buttons drop all listeners before adding one, so repeated
        // draws leave a single handler per button.
        tacticsScreen.transform.Find("AutoPickButton").GetComponent<Button>().onClick.RemoveAllListeners();
        tacticsScreen.transform.Find("AutoPickButton").GetComponent<Button>().onClick.AddListener(() => { AutoPickTeam(); });

        // The rating-view button is set up only when IsChinaBuild is off. Its label follows
        // overallStats, so a redraw keeps the last rating view.
        if (!Game.instance.IsChinaBuild)
        {
            GameObject ratingsBtn = tacticsScreen.transform.Find("ChooseRatingViewButton").GetComponent<Button>().gameObject;
            ratingsBtn.SetActive(true);
            ratingsBtn.GetComponent<Button>().onClick.RemoveAllListeners();
            
            ratingsBtn.GetComponent<Button>().onClick.AddListener(() 
                =>{ ChangeRatingView(); });

            if (overallStats)
            {
                tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text = Translation.GetText("overall");
            }
            else
            {
                tacticsScreen.transform.Find("ChooseRatingViewButton/Text").GetComponent<Text>().text = $"{Translation.GetText("attacking")} / { Translation.GetText("defending")}";
            }
        }

        bool needsSubs = false;
        // If the club falls short of the first-team minimum, the loop works through players not
        // flagged as first-team, calling SetFirstTeam on each, and stops as soon as
        // checkMinFirstTeam passes.
        if (!Player.checkMinFirstTeam(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID))
        {
            List<int> players = ClubPlayer.GetPlayers(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
            for (int i = 0; i < players.Count; i++)
            {
                if (Player.GetFirstTeam(players[i])) continue;

                Player.SetFirstTeam(players[i], false);
                if (Player.checkMinFirstTeam(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID))
                    break;
            }
        }

        // Any slot holding 0 is treated as unfilled and triggers an automatic pick before anything
        // is drawn.
        for (int i = 0; i < lineup.Length; i++)
        {
            if (lineup[i] == 0)
            {
                needsSubs = true;
                break;
            }
        }

        if (needsSubs)
        {
            AutoPickTeam();
        }

        // DrawPlayerInstructions runs after any auto-pick, because it looks up the role holders in
        // the current lineup.
        DrawSquadList();
        DrawFormation(Game.instance.ManagedClub[Game.instance.g_currUser].FormationID);
        DrawSubs();
        DrawFormationOptions();
        DrawPlayerInstructions();
        DrawTeamInstructions();

        // With both flags cleared, later partial redraws repaint only shirts marked as swapped.
        firstDraw = false;
        redraw = false;
    }
    private void DrawSquadList()
    {
        PopulateSquadList();
    }

    /// <summary>
    /// Paints bench slots 11 up to the end of lineup onto bench children 0, 1 and so on. A row is
    /// repainted only when its swapped flag or one of firstDraw, autoPick or redraw is set, and its
    /// swapped flag is then cleared.
    /// </summary>
    private void DrawSubs()
    {

        GameObject squadContainer = tacticsScreen.transform.Find("SquadContainer").gameObject;
        GameObject subBench = Game.isDesktop ? tacticsScreen.transform.Find("TacticsBG/SubBench").gameObject : squadContainer.transform.Find("SubBench").gameObject;
        for (int i = 11, j = 0; i < lineup.Length; i++, j++)
        {
            GameObject playerShirt = subBench.transform.GetChild(j).gameObject;
            if (playerShirt.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped == true || firstDraw == true || autoPick == true || redraw == true)
            {
                //Player Info Here
                int playerID = lineup[i];
                // Injury is judged on the game's current date, and suspension on the competition
                // of the club's next fixture.
                bool injured = Player.IsInjured(playerID, Game.instance.CurrentDate);
                bool suspended = IsPlayerSuspended(playerID);

                int pos = PlayerData.GetPreferredPosition(playerID);
                // Bit 0 of the preferred-position mask picks the green shirt; other players wear
                // the club's first home colour.
                bool gk = (pos & 1) != 0;

                PlayerAttributes pa = Attributes.GetAttributesForDisplay(playerID, null);


                playerShirt.name = "Player" + playerID;
                playerShirt.transform.Find("Injured").gameObject.SetActive(injured);
                playerShirt.transform.Find("Suspended").gameObject.SetActive(suspended);
                // The fitness bar is red for injured players and a fixed hex colour otherwise. Its
                // value is the fitness figure out of a maximum of 100.
                playerShirt.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = injured ? Color.red : Helpers.HexToColour("4CB439FF");
                playerShirt.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = Player.GetFitness(playerID, DateTime.MinValue);
                playerShirt.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100;
                playerShirt.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = playerID;
                // lineupIndex tells drag-and-drop which bench slot this shirt stands for;
                // PositionsCanSwap and SwapPlayers read it.
                playerShirt.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = i;
                playerShirt.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = Player.GetFitness(playerID, DateTime.MinValue)+ "%";
                playerShirt.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);
                playerShirt.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = gk ? 
                       pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.ATTACK].ToString()
                        : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.ATTACK].ToString();
                playerShirt.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = gk ? 
                        pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.DEFENCE].ToString()
                       : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.DEFENCE].ToString();
                playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = gk ?
                        pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString()
                        : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString();

                playerShirt.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(playerID, Game.instance.CurrentDate));
                playerShirt.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(pos);
                playerShirt.transform.Find("PlayerShirt").GetComponent<Image>().color = gk ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
                playerShirt.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped = false; //reset swap.

                //Avaviable for China Mode only
                if (Game.instance.IsChinaBuild && playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall") )
                {
                    // With IsChinaBuild set, only the attack element stays visible, and it carries
                    // the overall rating instead of the attack rating.
                    playerShirt.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = gk ?
                        pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString()
                       : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString();
                    playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(false);
                    playerShirt.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(true);
                    playerShirt.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(false);
                    playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = gk ?
                        pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString()
                        : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString();
                }
            }
        }
    }

    /// <summary>
    /// On a forced redraw, the list is rebuilt from the club's players minus anyone in lineup,
    /// keeping only first-team players, and sorted with CustomSort.SortByRatingDesc. Except also
    /// collapses duplicate IDs. Without a forced redraw, the existing list and its order are
    /// reused, so in-place swaps survive.
    /// </summary>
    private void PopulateSquadList()
    {
        GameObject squadList = tacticsScreen.transform.Find("SquadContainer/SquadPanel").gameObject;
        if (firstDraw || autoPick || redraw)
        {
            var nonStarters = new List<int>();
            playersNotInLineup = ClubPlayer.GetPlayers(Game.instance.ManagedClub[0].ClubID).Except(lineup).ToList();
            playersNotInLineup = playersNotInLineup.Where(i => Player.GetStatus(i).firstTeam).ToList();
            playersNotInLineup.Sort(CustomSort.SortByRatingDesc);



        }
        for (int i = 0; i < playersNotInLineup.Count; i++)
        {

            int playerID = playersNotInLineup[i];
            bool injured = Player.IsInjured(playerID, Game.instance.CurrentDate);
            int pos = PlayerData.GetPreferredPosition(playerID);
            bool gk = (pos & 1) != 0;
            bool suspended = IsPlayerSuspended(playerID);

            PlayerAttributes pa = Attributes.GetAttributesForDisplay(playerID, null);

            //Squad list limited to seven players visible at one point
            if (i < 7)
            {
                // Only the first seven entries have rows. Later entries stay in the list for swaps
                // but are not shown.
                GameObject playerShirt = squadList.transform.GetChild(i).gameObject;
                if (playerShirt.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped == true || firstDraw == true || autoPick == true || redraw == true)
                {

                    //Player Info Here
                    playerShirt.name = "Player" + playerID;
                    playerShirt.transform.Find("Injured").gameObject.SetActive(injured);
                    playerShirt.transform.Find("Suspended").gameObject.SetActive(suspended);
                    playerShirt.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = injured ? Color.red : Helpers.HexToColour("4CB439FF");
                    playerShirt.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = Player.GetFitness(playerID, DateTime.MinValue);
                    playerShirt.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100;
                    playerShirt.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = Player.GetFitness(playerID, DateTime.MinValue) + "%";
                    playerShirt.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = playerID;
                    // A lineupIndex of -1 marks a squad-list shirt for PositionsCanSwap and
                    // SwapPlayers.
                    playerShirt.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = -1;
                    playerShirt.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);
                    playerShirt.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = gk ?
                            pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.ATTACK].ToString()
                        : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.ATTACK].ToString();
                    playerShirt.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = gk ?
                            pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.DEFENCE].ToString()
                            : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.DEFENCE].ToString();

                    playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = gk ?
                            pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString()
                            : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString();

                    playerShirt.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(playerID, Game.instance.CurrentDate));
                    playerShirt.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = Helpers.GetPlayerPositionString(pos);
                    playerShirt.transform.Find("PlayerShirt").GetComponent<Image>().color = gk ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);
                    playerShirt.transform.Find("PlayerShirt").GetComponent<DragDropElement>().swapped = false; //reset swap.
                    playerShirt.SetActive(true);

                    //Avaviable for China Mode only
                    if (Game.instance.IsChinaBuild && playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall"))
                    {
                        playerShirt.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = gk ?
                               pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString()
                                : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString();
                           
                        playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(false);
                        playerShirt.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(true);
                        playerShirt.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(false);
                        playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = gk ?
                            pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString()
                            : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString();
                    }


                }
            }
        }

        // Rows with no player are hidden: with four squad players, rows 4 to 6 are deactivated;
        // with seven or more, none are.
        for (int i = playersNotInLineup.Count; i < 7; i++)
        {
            squadList.transform.GetChild(i).gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Places and paints the eleven starters for a formation and stores the formation ID on the
    /// club. IDs above formationCount wrap to 0, and negative IDs wrap to formationCount. The
    /// per-slot lists are cleared first because every slot appends to them again.
    /// </summary>
    private void DrawFormation(int formationID)
    {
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

        Game.instance.ManagedClub[Game.instance.g_currUser].FormationID = formationID;

        GameObject pitch = tacticsScreen.transform.Find("TacticPitch").gameObject;
        GameObject tacticts = pitch.transform.Find("Formation").gameObject;
        Vector2 size = tacticts.GetComponent<RectTransform>().sizeDelta;

        // halfWidth and halfHeight are half a grid cell, so adding them places each shirt at the
        // centre of its cell.
        float halfWidth = (size.x / TacticsScreen.numCols) / 2;
        float halfHeight = (size.y / TacticsScreen.numRows) / 2;

        float initShiftAmount = halfWidth;
        // Slots are drawn from 10 down to 0, which is why the per-slot lists and
        // currentPositionColours end up in reverse slot order.
        for (int i = 10; i >= 0; i--) //11 players in formation 
        {
            int[] formation = FormationData.g_formations[formationID][i];
            currentPositions = FormationData.g_formations[formationID];

            int posX = currentPositions[i][0];
            int posY = currentPositions[i][1];

            // Columns are mirrored for placement only. The position-fit colour and position name
            // use the unmirrored grid coordinates.
            int x = SwitchPosXFormationData(formation[0]);
            int playerID = lineup[i];
            int instruction = Game.instance.ManagedClub[Game.instance.g_currUser].PlyrInst[i];

            bool injured = Player.IsInjured(playerID, Game.instance.CurrentDate);
            bool suspended = IsPlayerSuspended(playerID);

            // The name colour uses the full position mask from Player.GetPosition, while bench and
            // squad rows label players with the preferred-position mask.
            int pos = Player.GetPosition(playerID);

            string playerPos = getFormationPositionName(formation);
            bool gk = (pos & 1) != 0;
            PlayerAttributes pa = Attributes.GetAttributesForDisplay(playerID, null);

            playersFitness.Add((int)Player.GetFitness(playerID, DateTime.MinValue));
            playersMorale.Add(Player.GetMorale(playerID, Game.instance.CurrentDate));

            // Unlike bench and squad rows, pitch shirts are repainted on every DrawFormation call,
            // whatever the swapped flags say.
            GameObject playerShirt = tacticts.transform.GetChild(i).gameObject;

            playerShirt.name = "Player" + playerID;
            // Centre of the cell: with a 700 x 900 panel each cell is 100 x 100, so formation
            // column 1 (mirrored to 5) in row 2 lands at (550, 250).
            playerShirt.GetComponent<RectTransform>().anchoredPosition = new Vector2((halfWidth * 2) * x + initShiftAmount, (halfHeight * 2) * formation[1] + halfHeight);
            playerShirt.transform.Find("Injured").gameObject.SetActive(injured);
            playerShirt.transform.Find("Suspended").gameObject.SetActive(suspended);
            playerShirt.transform.Find("PlayerShirt/progbar/Image").GetComponent<Image>().color = injured ? Color.red : Helpers.HexToColour("4CB439FF");
            playerShirt.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().currentAmount = Player.GetFitness(playerID, DateTime.MinValue);
            playerShirt.transform.Find("PlayerShirt/progbar").GetComponent<ProgressBar>().maxAmount = 100;
            playerShirt.transform.Find("PlayerShirt/progbar/pointstext").GetComponent<Text>().text = Player.GetFitness(playerID, DateTime.MinValue) + "%";
            // GetOutOfPosition also appends this slot's position score to playerRatings as a side
            // effect.
            playerShirt.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color = GetOutOfPosition(pos, posX, posY);

            playerShirt.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().text = Player.GetShortName(playerID);

            playerShirt.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = gk ?
                    pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.ATTACK].ToString()
                : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.ATTACK].ToString();
            playerShirt.transform.Find("PlayerShirt/PlayerRatingDefence/PlayerRating").GetComponent<Text>().text = gk ?
                    pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.DEFENCE].ToString()
                   : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.DEFENCE].ToString();
            playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = gk ?
                    pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString()
                    : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString();
            playerShirt.transform.Find("PlayerShirt/PlayerMoral/Moral").GetComponent<Image>().sprite = GetMoralSprite(Player.GetMorale(playerID, Game.instance.CurrentDate));
            playerShirt.transform.Find("PlayerShirt/Pos").GetComponent<Text>().text = playerPos;
            playerShirt.transform.Find("PlayerShirt").GetComponent<DragDropElement>().playerID = playerID;
            playerShirt.transform.Find("PlayerShirt").GetComponent<DragDropElement>().lineupIndex = i;

            // Slot 0 is always drawn with the green shirt, whichever player is in it.
            playerShirt.transform.Find("PlayerShirt").GetComponent<Image>().color
                = i == 0 ? Color.green : Helpers.HexToColour(Game.instance.g_ClubData[Game.instance.ManagedClub[Game.instance.g_currUser].ClubID].HomeColour1);

            // Saved after the fit colour is applied, so ResetBestPosition can restore this colour
            // after a drag.
            currentPositionColours.Add(playerShirt.transform.Find("PlayerShirt/PlayerNameBox/Text").GetComponent<Text>().color);

            //Avaviable for China Mode only
            if (Game.instance.IsChinaBuild && playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall"))
            {
                playerShirt.transform.Find("PlayerShirt/PlayerRatingAttack/PlayerRating").GetComponent<Text>().text = gk ? 
                            pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString()
                            : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString();
                playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall").gameObject.SetActive(false);
                playerShirt.transform.Find("PlayerShirt/PlayerRatingAttack").gameObject.SetActive(true);
                playerShirt.transform.Find("PlayerShirt/PlayerRatingDefence").gameObject.SetActive(false);
                playerShirt.transform.Find("PlayerShirt/PlayerRatingOverall/Image/Num").GetComponent<Text>().text = gk ?
                        pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString ()
                         : pa.groupedAttrs[(int)Player.ATTRIBUTE_NAMES.OVERALL].ToString();
            }

        }

        tacticts.SetActive(true);
    }

    /// <summary>
    /// Looks up the label by [row, column], using the formation entry's [column, row] pair.
    /// </summary>
    private string getFormationPositionName(int[] formationValues)
    {
        string temp = string.Empty;

        temp = Tactics.formationPositionNames[formationValues[1], formationValues[0]];

        return temp;
    }
    /// <summary>
    /// Finds the smallest Grid_outtapos_multi distance from cell (x, y) over every set bit of the
    /// position mask, records 100 minus that distance in playerRatings, and picks the name colour:
    /// white at 0, the fixed hex colour below 15 and red otherwise. Example: a best distance of 10
    /// records 90 and gets the middle colour; a mask with no set bits keeps 100, records 0 and is
    /// red.
    /// </summary>
    private Color GetOutOfPosition(int playerPos, int x, int y)
    {
        int pow = 1;
        int distanceAway = 100; //abitrary number to make all checks pass

        for (int i = 0; i < 16; i++)
        {
            if (i > 0)
                pow <<= 1;

            if ((playerPos & pow) != 0)
            {
                int distanceAwayFromPos = FormationData.Grid_outtapos_multi[i, y, x];


                if (distanceAwayFromPos < distanceAway)
                {
                    distanceAway = distanceAwayFromPos;
                }
            }
        }

        int rating = 100 - distanceAway;
        playerRatings.Add(rating);

        if (distanceAway == 0)
        {
            return Color.white;
        }
        else if (distanceAway < 15)
        {
            return Helpers.HexToColour("FF6200FF");
        }
        else
        {
            // red
            return Color.red;
        }
    }

    /// <summary>
    /// Mirrors a column index across the seven columns: x becomes 6 - x, so 2 becomes 4. Values
    /// outside 0 to 6 give 0.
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
        }

        return 0;
    }
    /// <summary>
    /// Builds one toggle per non-empty formation by cloning the template box. Cloning happens only
    /// while the template is its parent's only child, so later calls reuse the toggles already
    /// built. The template itself is hidden afterwards.
    /// </summary>
    private void DrawFormationOptions()
    {
        GameObject formationOptions = tacticsScreen.transform.Find("FormationOptions").gameObject;
        GameObject formationPanelBox = formationOptions.transform.Find("FormationContent/ScrollView/FormationPanel/FormationBox").gameObject;
        int currentFormationID = Game.instance.ManagedClub[Game.instance.g_currUser].FormationID;
        if (formationPanelBox.transform.parent.childCount == 1)
        {
            for (int i = 0; i < FormationData.g_formations.Length; i++)
            {
                if (FormationData.g_formations[i].Length > 0)
                {
                    // A per-iteration copy of i, so each listener draws its own formation instead
                    // of the loop variable's final value.
                    int formationID = i;

                    GameObject boxClone = Instantiate(formationPanelBox);

                    boxClone.transform.SetParent(formationPanelBox.transform.parent);
                    boxClone.transform.localScale = formationPanelBox.transform.localScale;
                    boxClone.name = "Formation " + i;

                    boxClone.transform.Find("FormationTitle").GetComponentInChildren<Text>().text = FormationData.GetName(i);

                    // The listener fires on both select and deselect. Either way it recolours the
                    // box and calls DrawFormation with this box's formation, and it completes a
                    // tutorial step that is waiting for an action.
                    boxClone.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
                    {
                        if (value)
                        {
                            boxClone.GetComponent<Image>().color = Helpers.HexToColour("4CB439FF");
                        }
                        else
                        {
                            boxClone.GetComponent<Image>().color = Helpers.HexToColour("323232FF");
                        }
                        DrawFormation(formationID);

                        if (Game.instance.tutorial.IsWaitingForAction())
                        {
                            Game.instance.tutorial.CompleteAction();
                        }
                    });

                    // Turning on the current formation's toggle after the listener is attached
                    // fires the listener when the state changes, which colours the box and draws
                    // that formation.
                    if ((formationID) == currentFormationID)
                    {
                        boxClone.GetComponent<Toggle>().isOn = true;
                    }
                    boxClone.SetActive(true);
                }
            }
        }
        formationPanelBox.SetActive(false);

    }
    /// <summary>
    /// Each call flips the direction-toggle mode. While it is shown, dragging is disabled and every
    /// toggle is enabled and visible. When it is hidden, toggles are disabled and only those
    /// switched on stay visible. Listeners are rebound on each call, with the slot index and
    /// instruction number captured per toggle.
    /// </summary>
    private void ShowPlayerInstructions()
    {
        plyInstShown = !plyInstShown;
        canDrag = !plyInstShown;
        GameObject tacticts = tacticsScreen.transform.Find("TacticPitch/Formation").gameObject;
        // Only formation children that have a Directions child take part; their child index is
        // used as the lineup slot.
        for (int i = 0; i < tacticts.transform.childCount; i++)
        {
            Transform directions = tacticts.transform.GetChild(i).transform.Find("Directions");

            if (directions != null)
            {
                int lineupIx = i;
                for (int j = 0; j < directions.transform.childCount; j++)
                {

                    Transform child = directions.transform.GetChild(j);
                    // Instruction numbers start at 1 (j + 1). SetInstructions writes 0 when a
                    // toggle is switched off.
                    int instruction = j + 1;
                    child.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
                    child.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value)
                    {
                        SetInstructions(value, child.gameObject, instruction, lineupIx);
                    });
                    // The Toggle component is disabled rather than hidden, so switched-on toggles
                    // stay visible but cannot be changed while the mode is off.
                    child.GetComponent<Toggle>().enabled = plyInstShown;
                    if (!child.GetComponent<Toggle>().isOn)
                        child.gameObject.SetActive(plyInstShown);
                }
            }

        }
    }
    /// <summary>
    /// Stores the instruction for a starter slot in the club's PlyrInst array, or 0 when the toggle
    /// is switched off, and recolours the toggle to match.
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
    /// Shows and switches on Up for instruction 1, or Down for instruction 2, and hides the other
    /// one. Any other value leaves both as they are.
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
    /// Description:
    /// Draw tacking, passing etc buttons to change style
    /// Input inputs: none
    /// Returns: void
    /// </summary>
    private void DrawTeamInstructions()
    {

        GameObject panel = tacticsScreen.transform.Find("TeamInstructions/Content/TeamInstrPanel").gameObject;

        GameObject tacklingOption = panel.transform.Find("TacklingStyle").gameObject;
        GameObject passingOption = panel.transform.Find("PassingStyle").gameObject;
        GameObject tempoOption = panel.transform.Find("Tempo").gameObject;
        GameObject mentalityOption = panel.transform.Find("Mentality").gameObject;
        GameObject attackingOption = panel.transform.Find("Attacking Style").gameObject;
        GameObject pressingOption = panel.transform.Find("Pressing").gameObject;

        // The current style IDs are reloaded from the club on every draw. The closures below then
        // step these fields and write each change back to the club immediately.
        currTacklingStyle = Game.instance.ManagedClub[Game.instance.g_currUser].TacklingStyle;
        currPassingStyle = Game.instance.ManagedClub[Game.instance.g_currUser].PassingStyleID;
        currTempoStyle = Game.instance.ManagedClub[Game.instance.g_currUser].TempoID;
        currMentalityStyle = Game.instance.ManagedClub[Game.instance.g_currUser].Mentality;
        currAttStyle = Game.instance.ManagedClub[Game.instance.g_currUser].AttackingStyle;
        currPressingStyle = Game.instance.ManagedClub[Game.instance.g_currUser].PressingID;

        // Each label is a translation key looked up by ID in the matching Tactics style table.
        tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
        passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
        tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
        mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
        attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
        pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);

        // Listeners are cleared before adding, so each redraw leaves one handler per arrow button.
        tacklingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        tacklingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Left steps down and wraps to the table's last key on reaching 0. Right steps up and
            // wraps to the first key once past the table's count, so the IDs are taken to run from
            // 1 to Count. Example with three styles: left from 1 gives 3, and right from 3 gives
            // 1.
            currTacklingStyle--;
            if (currTacklingStyle == 0)
            {
                currTacklingStyle = Tactics.tacklingStyles.Last().Key;
            }
            tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].TacklingStyle = currTacklingStyle;
        });

        tacklingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        tacklingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The right wrap tests against Count: with keys 1 to 4, stepping right from 4 gives 5,
            // which is above 4 and wraps to the first key.
            currTacklingStyle++;
            if (currTacklingStyle > Tactics.tacklingStyles.Count)
            {
                currTacklingStyle = Tactics.tacklingStyles.First().Key;
            }
            tacklingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tacklingStyles[currTacklingStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].TacklingStyle = currTacklingStyle;
        });

        // Passing style follows the same wrap rule as tackling style, and each click saves the
        // result to PassingStyleID.
        passingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        passingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currPassingStyle--;
            if (currPassingStyle == 0)
            {
                currPassingStyle = Tactics.passingStyles.Last().Key;
            }
            passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].PassingStyleID = currPassingStyle;
        });

        passingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        passingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currPassingStyle++;
            if (currPassingStyle > Tactics.passingStyles.Count)
            {
                currPassingStyle = Tactics.passingStyles.First().Key;
            }
            passingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.passingStyles[currPassingStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].PassingStyleID = currPassingStyle;
        });

        // Tempo cycles with the same wrap rule and is saved to TempoID on every click.
        tempoOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        tempoOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currTempoStyle--;
            if (currTempoStyle == 0)
            {
                currTempoStyle = Tactics.tempoStyle.Last().Key;
            }
            tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].TempoID = currTempoStyle;
        });

        tempoOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        tempoOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currTempoStyle++;
            if (currTempoStyle > Tactics.tempoStyle.Count)
            {
                currTempoStyle = Tactics.tempoStyle.First().Key;
            }
            tempoOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.tempoStyle[currTempoStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].TempoID = currTempoStyle;
        });

        // Mentality cycles with the same wrap rule and is saved to Mentality on every click.
        mentalityOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        mentalityOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currMentalityStyle--;
            if (currMentalityStyle == 0)
            {
                currMentalityStyle = Tactics.mentalityStyle.Last().Key;
            }
            mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].Mentality = currMentalityStyle;
        });

        mentalityOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        mentalityOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currMentalityStyle++;
            if (currMentalityStyle > Tactics.mentalityStyle.Count)
            {
                currMentalityStyle = Tactics.mentalityStyle.First().Key;
            }
            mentalityOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.mentalityStyle[currMentalityStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].Mentality = currMentalityStyle;
        });

        // Attacking style cycles with the same wrap rule and is saved to AttackingStyle on every
        // click.
        attackingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        attackingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currAttStyle--;
            if (currAttStyle == 0)
            {
                currAttStyle = Tactics.attackingStyle.Last().Key;
            }
            attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].AttackingStyle = currAttStyle;
        });

        attackingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        attackingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currAttStyle++;
            if (currAttStyle > Tactics.attackingStyle.Count)
            {
                currAttStyle = Tactics.attackingStyle.First().Key;
            }
            attackingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.attackingStyle[currAttStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].AttackingStyle = currAttStyle;
        });

        // Pressing cycles with the same wrap rule and is saved to PressingID on every click.
        pressingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        pressingOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currPressingStyle--;
            if (currPressingStyle == 0)
            {
                currPressingStyle = Tactics.pressingStyle.Last().Key;
            }
            pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].PressingID = currPressingStyle;
        });

        pressingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.RemoveAllListeners();
        pressingOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            currPressingStyle++;
            if (currPressingStyle > Tactics.pressingStyle.Count)
            {
                currPressingStyle = Tactics.pressingStyle.First().Key;
            }
            pressingOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Translation.GetText(Tactics.pressingStyle[currPressingStyle]);
            Game.instance.ManagedClub[Game.instance.g_currUser].PressingID = currPressingStyle;
        });
    }
    /// <summary>
    /// Description:
    /// Draw player captain, free kick taker etc buttons to change player
    /// Input inputs: none
    /// Returns: void
    /// </summary>
    private void DrawPlayerInstructions()
    {
        GameObject panel = tacticsScreen.transform.Find("PlayerInstructions/Content").gameObject;

        GameObject captainOption = panel.transform.Find("Captain").gameObject;
        GameObject penatlyOption = panel.transform.Find("PenaltyTaker").gameObject;
        GameObject freeKickOption = panel.transform.Find("FreeKicks").gameObject;
        GameObject cornerOption = panel.transform.Find("CornerTaker").gameObject;
        GameObject playMakerOption = panel.transform.Find("playmaker").gameObject;

        // Clears every button listener under each role row before the new ones below are added, so
        // redraws do not stack handlers.
        foreach (Transform instruction in panel.transform)
        {
            List<Button> allButtons = instruction.GetComponentsInChildren<Button>().ToList();
            allButtons.ForEach(i => i.onClick.RemoveAllListeners());

        }

        int captainID = Game.instance.ManagedClub[Game.instance.g_currUser].CaptainID;
        int penaltyTakerID = Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTakerID;
        int freeKickTakerID = Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTakerID;
        int cornerTakerID = Game.instance.ManagedClub[Game.instance.g_currUser].CornerTakerID;
        int playmakerID = Game.instance.ManagedClub[Game.instance.g_currUser].PlaymakerID;

        List<int> lineupList = lineup.ToList<int>();

        // IndexOf gives the first slot holding the role's player, or -1 when that player is no
        // longer in lineup.
        capIndex = lineupList.IndexOf(captainID);
        penaltyIndex = lineupList.IndexOf(penaltyTakerID);
        freeKickIndex = lineupList.IndexOf(freeKickTakerID);
        cornerTakerIndex = lineupList.IndexOf(cornerTakerID);
        playMakerIndex = lineupList.IndexOf(playmakerID);

        // A role whose player is no longer in the lineup falls back to a fixed slot. Captain goes
        // to slot 0, penalty taker to the last starter's slot, and the other roles to slot 6. Only
        // the displayed name and the local index change here; the stored club values stay until a
        // button is pressed.
        if (capIndex == -1)
        {
            capIndex = 0;
            captainID = lineupList[capIndex];
        }
        if (penaltyIndex == -1)
        {
            penaltyIndex = Team.NUM_STARTERS - 1;
            penaltyTakerID = lineupList[penaltyIndex];
        }
        if (freeKickIndex == -1)
        {
            freeKickIndex = 6;
            freeKickTakerID = lineupList[freeKickIndex];
        }
        if (cornerTakerIndex == -1)
        {
            cornerTakerIndex = 6;
            cornerTakerID = lineupList[cornerTakerIndex];
        }
        if (playMakerIndex == -1)
        {
            playMakerIndex = 6;
            playmakerID = lineupList[playMakerIndex];
        }

        captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(captainID, false);
        penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(penaltyTakerID, false);
        freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(freeKickTakerID, false);
        cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(cornerTakerID, false);
        playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = Player.GetName(playmakerID, false);
        // The captain cycles through slots 0 to 10. Each click writes both the player ID in the
        // chosen slot and the slot index to the club.
        captainOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            capIndex--;
            captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref capIndex); //Set PlayerName
            Game.instance.ManagedClub[Game.instance.g_currUser].CaptainID = lineup[capIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].Captain = capIndex;
        });
        captainOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            capIndex++;
            captainOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref capIndex); //Set PlayerName
            Game.instance.ManagedClub[Game.instance.g_currUser].CaptainID = lineup[capIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].Captain = capIndex;
        });

        // The penalty, free-kick, corner and playmaker buttons pass startIndex 1, so they cycle
        // through slots 1 to 10 and never pick slot 0. Example: left from 1 gives 0, which wraps
        // to 10; right from 10 gives 11, which wraps to 1.
        penatlyOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            penaltyIndex--;
            penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref penaltyIndex, 1); //Set PlayerName
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTakerID = lineup[penaltyIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTaker = penaltyIndex;
        });
        penatlyOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            penaltyIndex++;
            penatlyOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref penaltyIndex, 1); //Set PlayerName
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTakerID = lineup[penaltyIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].PenaltyTaker = penaltyIndex;
        });

        // Free-kick choices are stored in the club's DeadballTaker fields, which
        // CorrectInstructionIndex and PlayerInstructionSwap also keep in step with swaps.
        freeKickOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            freeKickIndex--;
            freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref freeKickIndex, 1); //Set PlayerName
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTakerID = lineup[freeKickIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTaker = freeKickIndex;
        });
        freeKickOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            freeKickIndex++;
            freeKickOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref freeKickIndex, 1); //Set PlayerName
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTakerID = lineup[freeKickIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].DeadballTaker = freeKickIndex;
        });

        cornerOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            cornerTakerIndex--;
            cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref cornerTakerIndex, 1); //Set PlayerName
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTakerID = lineup[cornerTakerIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTaker = cornerTakerIndex;
        });
        cornerOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            cornerTakerIndex++;
            cornerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref cornerTakerIndex, 1); //Set PlayerName
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTakerID = lineup[cornerTakerIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].CornerTaker = cornerTakerIndex;
        });

        playMakerOption.transform.Find("LeftBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            playMakerIndex--;
            playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref playMakerIndex, 1); //Set PlayerName
            Game.instance.ManagedClub[Game.instance.g_currUser].PlaymakerID = lineup[playMakerIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].Playmaker = playMakerIndex;
        });
        playMakerOption.transform.Find("RightBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            playMakerIndex++;
            playMakerOption.transform.Find("Options/OptionsText").GetComponent<Text>().text = ChangePlayerInstruction(ref playMakerIndex, 1); //Set PlayerName
            Game.instance.ManagedClub[Game.instance.g_currUser].PlaymakerID = lineup[playMakerIndex];
            Game.instance.ManagedClub[Game.instance.g_currUser].Playmaker = playMakerIndex;
        });

    }




    /// <summary>
    /// Wraps playerIndex into the range startIndex to 10 through ref, so the caller's field keeps
    /// the wrapped value, and returns the name of the player in that slot. An index below
    /// startIndex goes to 10, and one above 10 goes back to startIndex.
    /// </summary>
    string ChangePlayerInstruction(ref int playerIndex, int startIndex = 0)
    {
        if (playerIndex < startIndex)
        {
            playerIndex = 10;
        }
        else if (playerIndex > 10)
        {
            playerIndex = startIndex;
        }

        return Player.GetName(lineup[playerIndex], false);
    }


    /// <summary>
    /// Maps morale bands to icons: 2 or less is very low, 3 to 4 low, 5 to 6 average, 7 to 8 good
    /// and above 8 very good. For example, 5 gives average and 9 very good; negative values fall in
    /// the lowest band.
    /// </summary>
    Sprite GetMoralSprite(int morale)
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
        else
        {
            return veryGoodMorale;
        }
    }

    /// <summary>
    /// Checks suspension against the competition type and ID of the club's next fixture. With no
    /// next fixture, the player counts as not suspended.
    /// </summary>
    bool IsPlayerSuspended(int playerID)
    {
        Game.NextFixtureInfo nextFixture = Game.instance.GetNextFixture(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID);
        if (nextFixture != null)
        {
            Fixture fixture = nextFixture.fixture;
            return Player.IsSuspended(playerID, Player.GetAssociationID(playerID), fixture.competitiontype, fixture.competitionid);
        }
        return false;
    }

}
