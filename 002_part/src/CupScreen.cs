using System;
using UnityEngine;

public class CupScreen : MonoBehaviour
{
    public void drawCupScreen(Cup cup)
    {
        throw new NotImplementedException();
    }
}
