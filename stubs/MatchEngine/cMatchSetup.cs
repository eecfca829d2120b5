// Stand-in for the match engine (plain replacement so the match scene runs headless).
using UnityEngine;

/// <summary>
/// The match's fixed setup: the pitch markings in metres (a 104 x 78 pitch, x along its length).
/// </summary>
public class cMatchSetup
{
    public cDimensions dimensions = new cDimensions();

    public class cDimensions
    {
        public float penaltyspot = 11f;
        public float centreCircle = 9.15f;
        // goal width across the pitch (vy) and height (vz)
        public v3d goal = new v3d(0f, 7.32f, 2.44f);
        // depth from the goal line (x) and width (y)
        public Vector2 penaltyarea = new Vector2(16.5f, 40.32f);
        public Vector2 goalarea = new Vector2(5.5f, 18.32f);
    }
}
