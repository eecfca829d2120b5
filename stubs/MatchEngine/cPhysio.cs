// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System;

/// <summary>
/// The physio who comes on for an injury; physioState 0 means he is off the pitch.
/// </summary>
public class cPhysio
{
    public int physioState;

    public v3d getPosition(float dt)
    {
        throw new NotImplementedException();
    }
}
