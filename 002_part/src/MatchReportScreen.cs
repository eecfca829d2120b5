using System;
using UnityEngine;

/// <summary>
/// The report of a played fixture: score, scorers, cards, substitutions and player ratings.
/// </summary>
public class MatchReportScreen : MonoBehaviour
{
    public void DrawMatchReport(Fixture fixture)
    {
        throw new NotImplementedException();
    }
}
