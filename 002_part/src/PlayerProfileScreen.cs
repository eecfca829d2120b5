using System;
using UnityEngine;

public class PlayerProfileScreen : MonoBehaviour
{
    public void InitPlayerProfileScreenCard(bool isCard, int playerID, int clubID)
    {
        throw new NotImplementedException();
    }
}
