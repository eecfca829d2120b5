using System;
using UnityEngine;

public class FacilitiesOverviewScreen : MonoBehaviour
{
    public void DrawFacilitiesOverviewScreen()
    {
        throw new NotImplementedException();
    }
}
