using System;
using UnityEngine;

/// <summary>
/// The match scene's sun and weather: picks the time of day and weather for a fixture and runs the
/// weather effects at the match's time scale.
/// </summary>
public class MatchTimeOfDay : MonoBehaviour
{
    private float weatherEffectSpeed = 1f;

    public void RandomiseTimeOfDay(int homeClubId)
    {
        throw new NotImplementedException();
    }

    public void SetWeatherEffectSpeed(float speed)
    {
        weatherEffectSpeed = speed;
    }
}
