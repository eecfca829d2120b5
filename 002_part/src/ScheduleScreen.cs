using System;
using UnityEngine;

public class ScheduleScreen : MonoBehaviour
{
    public void drawScheduleScreen(int clubID)
    {
        throw new NotImplementedException();
    }
}
