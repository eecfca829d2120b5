using System;
using UnityEngine;

/// <summary>
/// The platform achievements the career unlocks.
/// </summary>
public static class Achievements
{
    public const string UPGRADE_STADIUM = "upgrade-stadium";

    /// <summary>
    /// A stadium upgrade finished: the achievement is reported complete to the signed-in platform.
    /// </summary>
    public static void SetUpradeStadium()
    {
        Social.ReportProgress(UPGRADE_STADIUM, 100.0, delegate (bool success) { });
    }
}
