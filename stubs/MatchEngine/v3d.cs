// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System;

/// <summary>
/// A point or vector in engine metres: x along the pitch length, y across it, z height. The
/// static helpers return a new object when newObj is true and change the first argument otherwise.
/// </summary>
public class v3d
{
    public float vx;
    public float vy;
    public float vz;

    public v3d(float x, float y, float z)
    {
        vx = x;
        vy = y;
        vz = z;
    }

    public static v3d add(v3d a, v3d b, bool newObj)
    {
        v3d r = newObj ? new v3d(a.vx, a.vy, a.vz) : a;
        r.vx += b.vx;
        r.vy += b.vy;
        r.vz += b.vz;
        return r;
    }

    public static v3d sub(v3d a, v3d b, bool newObj)
    {
        v3d r = newObj ? new v3d(a.vx, a.vy, a.vz) : a;
        r.vx -= b.vx;
        r.vy -= b.vy;
        r.vz -= b.vz;
        return r;
    }

    public static v3d scale(v3d a, float s, bool newObj)
    {
        v3d r = newObj ? new v3d(a.vx, a.vy, a.vz) : a;
        r.vx *= s;
        r.vy *= s;
        r.vz *= s;
        return r;
    }

    public static v3d cross(v3d a, v3d b, bool newObj)
    {
        float x = a.vy * b.vz - a.vz * b.vy;
        float y = a.vz * b.vx - a.vx * b.vz;
        float z = a.vx * b.vy - a.vy * b.vx;
        if (newObj)
            return new v3d(x, y, z);
        a.vx = x;
        a.vy = y;
        a.vz = z;
        return a;
    }

    public static float lengthSquared(v3d a)
    {
        return a.vx * a.vx + a.vy * a.vy + a.vz * a.vz;
    }

    public static float length(v3d a)
    {
        return (float)Math.Sqrt(lengthSquared(a));
    }
}
