using System;
using UnityEngine;

public class ClubListScreen : MonoBehaviour
{
    public void drawClubList(int listID)
    {
        throw new NotImplementedException();
    }
}
