using System;
using UnityEngine;

public class YouthScreen : MonoBehaviour
{
    public enum Screens
    {
        ACADEMY = Constants.CONST_FACILITY_ACTIVITY_SCREEN
    }

    public void RedrawAllUnlockedUnlockables(bool animate)
    {
        throw new NotImplementedException();
    }

    public void SwitchScreens(int screen)
    {
        throw new NotImplementedException();
    }
}
