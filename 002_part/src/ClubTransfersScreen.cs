using System;
using UnityEngine;

public class ClubTransfersScreen : MonoBehaviour
{
    public void DrawClubTransfers(int clubID)
    {
        throw new NotImplementedException();
    }
}
