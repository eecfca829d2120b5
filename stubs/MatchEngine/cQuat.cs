// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System;
using UnityEngine;

public static class cQuat
{
    /// <summary>
    /// Scales q to unit length; a zero quaternion becomes the identity.
    /// </summary>
    public static Quaternion Normalize(Quaternion q)
    {
        float len = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
        if (len < 1e-6f)
            return Quaternion.identity;
        return new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len);
    }
}
