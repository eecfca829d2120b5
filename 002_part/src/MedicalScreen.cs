using System;
using UnityEngine;

public class MedicalScreen : MonoBehaviour
{
    public void RedrawAllUnlockedUnlockables(bool animate)
    {
        throw new NotImplementedException();
    }
}
