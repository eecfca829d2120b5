using System;
using UnityEngine;

public class Squad : MonoBehaviour
{
    public void DrawSquad(int clubID)
    {
        throw new NotImplementedException();
    }
}
