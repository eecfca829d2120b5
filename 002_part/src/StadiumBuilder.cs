using System;
using UnityEngine;

public class StadiumBuilder : MonoBehaviour
{
    public void ToggleEditScreen()
    {
        throw new NotImplementedException();
    }
}
