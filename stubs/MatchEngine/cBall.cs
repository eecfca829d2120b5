// Stand-in for the match engine (plain replacement so the match scene runs headless).

/// <summary>
/// The ball. Positions and velocities are given dt sim seconds after the start of the current
/// engine state; angVel is the spin SeController works out for drawing.
/// </summary>
public class cBall : cMover
{
    public v3d angVel = new v3d(0f, 0f, 0f);
}
