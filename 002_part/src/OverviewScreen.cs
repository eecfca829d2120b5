using System;
using UnityEngine;

public class OverviewScreen : MonoBehaviour
{
    public void DrawOverviewScreen(int clubID)
    {
        throw new NotImplementedException();
    }

    public void UpdateFacilitiesBlobs()
    {
        throw new NotImplementedException();
    }
}
