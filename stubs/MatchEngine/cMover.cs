// Stand-in for the match engine (plain replacement so the match scene runs headless).
using UnityEngine;

/// <summary>
/// Anything the engine moves: during the current engine state it goes in a straight line from
/// "from" to "to" over duration sim seconds, lifted by a parabola of the given height (the ball in
/// the air). dt counts from the start of the current engine state.
/// </summary>
public class cMover
{
    internal v3d from = new v3d(0f, 0f, 0f);
    internal v3d to = new v3d(0f, 0f, 0f);
    internal float duration = 1f;
    internal float height;

    public v3d getPosition(float dt)
    {
        float f = Mathf.Clamp01(dt / duration);
        return new v3d(from.vx + (to.vx - from.vx) * f, from.vy + (to.vy - from.vy) * f,
            from.vz + (to.vz - from.vz) * f + 4f * height * f * (1f - f));
    }

    public v3d getVelocity(float dt)
    {
        if (dt >= duration)
            return new v3d(0f, 0f, 0f);
        float f = Mathf.Clamp01(dt / duration);
        return new v3d((to.vx - from.vx) / duration, (to.vy - from.vy) / duration,
            (to.vz - from.vz + 4f * height * (1f - 2f * f)) / duration);
    }

    internal void moveTo(v3d target, float time, float lift)
    {
        from = new v3d(to.vx, to.vy, to.vz);
        to = new v3d(target.vx, target.vy, target.vz);
        duration = Mathf.Max(time, 0.01f);
        height = lift;
    }

    internal void place(v3d pos)
    {
        from = new v3d(pos.vx, pos.vy, pos.vz);
        to = new v3d(pos.vx, pos.vy, pos.vz);
        height = 0f;
    }
}
