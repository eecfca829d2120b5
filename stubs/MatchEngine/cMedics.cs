// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System;

/// <summary>
/// The stretcher crew; medicState 0 means they are off the pitch.
/// </summary>
public class cMedics
{
    public int medicState;

    public v3d getPosition(float dt)
    {
        throw new NotImplementedException();
    }
}
