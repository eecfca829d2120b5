// Stand-in for the match engine (plain replacement so the match scene runs headless).
using System;

/// <summary>
/// The referee; refState 0 means he is not shown.
/// </summary>
public class cReferee
{
    public int refState;

    public v3d getPosition(float dt)
    {
        throw new NotImplementedException();
    }
}
