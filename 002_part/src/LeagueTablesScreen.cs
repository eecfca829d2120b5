using System;
using UnityEngine;

public class LeagueTablesScreen : MonoBehaviour
{
    public void drawLeagueTablesScreen(int leagueID)
    {
        throw new NotImplementedException();
    }
}
