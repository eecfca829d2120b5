using UnityEngine;

/// <summary>
/// Marks a player shirt on the tactics screens that can be dragged: the player, his lineup slot
/// (-1 in the squad list), the parent to return to after a drag, and whether it needs redrawing
/// after a swap or was substituted off.
/// </summary>
public class DragDropElement : MonoBehaviour
{
    public int playerID;
    public int lineupIndex;
    [System.NonSerialized]
    public GameObject parentGameObject;
    public bool swapped;
    public bool subbedOff;
}
