using System;
using UnityEngine;

public class StadiumGenerator : MonoBehaviour
{
    public void GenerateStadium(int clubId, bool matchView, bool reset)
    {
        throw new NotImplementedException();
    }
}
