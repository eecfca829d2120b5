using System;
using UnityEngine;

public class ContinentalCompScreen : MonoBehaviour
{
    public void drawContinentalCompScreen(int compID)
    {
        throw new NotImplementedException();
    }
}
