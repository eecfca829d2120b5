using UnityEngine;

/// <summary>
/// Builds a club's stadium model (stands, roof, floodlights) around the pitch, for the match scene
/// (matchView) or the stadium screen (reset rebuilds it). The models only matter to a renderer,
/// and the headless engine has none, so there is nothing to build.
/// </summary>
public class StadiumGenerator : MonoBehaviour
{
    public void GenerateStadium(int clubId, bool matchView, bool reset)
    {
    }
}
