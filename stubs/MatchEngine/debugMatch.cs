// Stand-in for the match engine (plain replacement so the match scene runs headless).
using UnityEngine;

/// <summary>
/// Inspector switches for debugging the match engine; debugTime is minutes.seconds.
/// </summary>
public class debugMatch : MonoBehaviour
{
    public bool debugDeadball;
    public bool debugDelay;
    public bool debugFormations;
    public bool debugFreekick;
    public bool debugReplay;
    public bool debugStop;
    public float debugTime;
}
