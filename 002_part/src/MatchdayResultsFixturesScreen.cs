using System;
using UnityEngine;

public class MatchdayResultsFixturesScreen : MonoBehaviour
{
    public void drawMatchdayFixtures(MatchdayResultsFixturesScreenStackOpts opts)
    {
        throw new NotImplementedException();
    }
}
