using System;
using UnityEngine;

public class StadiumScreen : MonoBehaviour
{
    public void SwitchScreens(int screen, bool animate)
    {
        throw new NotImplementedException();
    }

    public void drawStadiumScreen()
    {
        throw new NotImplementedException();
    }

    public void drawStadiumScreenUnmanaged(int clubID)
    {
        throw new NotImplementedException();
    }
}
