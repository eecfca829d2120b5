using System;
using UnityEngine;

public class CupDrawScreen : MonoBehaviour
{
    public int compid = -1;

    public void drawGroupDrawScreen(ContinentalComp comp)
    {
        throw new NotImplementedException();
    }

    public void drawCupDrawScreen(Cup cup, bool drawDone)
    {
        throw new NotImplementedException();
    }

    public void finishContinentalDraw()
    {
        throw new NotImplementedException();
    }
}
