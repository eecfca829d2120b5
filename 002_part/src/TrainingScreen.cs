using System;
using UnityEngine;

public class TrainingScreen : MonoBehaviour
{
    public enum Screens
    {
        TRAINING_PANEL = Constants.CONST_FACILITY_ACTIVITY_SCREEN
    }

    public void RedrawAllUnlockedUnlockables(bool animate)
    {
        throw new NotImplementedException();
    }

    public void switchScreens(int screen)
    {
        throw new NotImplementedException();
    }
}
