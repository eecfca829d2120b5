using System;
using UnityEngine;

public class PlayerCompareScreen : MonoBehaviour
{
    public void DrawPlayerCompareScreen(int playerID1, int playerID2)
    {
        throw new NotImplementedException();
    }
}
