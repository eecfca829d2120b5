using System;
using UnityEngine;

public class ManagerScreen : MonoBehaviour
{
    public enum ScreenTypes
    {
        Profile
    }

    public void DrawManagerScreen(ScreenTypes screenType)
    {
        throw new NotImplementedException();
    }
}
