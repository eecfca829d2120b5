using System;
using UnityEngine;

/// <summary>
/// The match scene's sun and weather: picks the time of day and weather for a fixture and runs the
/// weather effects at the match's time scale. A kick-off at 18:00 or later is a night match (a
/// kick-off with no time of day is one now and then); some days are foggy. The scene's
/// SeController takes the result as nightMatch and fogDensity. The draw is seeded from the home
/// club and the date, so the same fixture always gets the same weather.
/// </summary>
public class MatchTimeOfDay : MonoBehaviour
{
    private float weatherEffectSpeed = 1f;

    public void RandomiseTimeOfDay(int homeClubId)
    {
        Fixture fixture = Game.instance.g_matchday_nextfix;
        DateTime kickOff = fixture != null ? fixture.Time : Game.instance.CurrentDate;
        RNG rng = new RNG();
        rng.SetSeed(unchecked(homeClubId * 7919 + kickOff.Year * 400 + kickOff.DayOfYear));
        bool night = kickOff.TimeOfDay.TotalHours >= 18 || (kickOff.TimeOfDay == TimeSpan.Zero && rng.GetRand(99) < 30);
        float fog = rng.GetRand(99) < 15 ? 0.01f + rng.GetRand(20) / 1000f : 0f;

        SeController controller = FindObjectOfType<SeController>();
        if (controller != null)
        {
            controller.nightMatch = night;
            controller.fogDensity = fog;
        }
    }

    public void SetWeatherEffectSpeed(float speed)
    {
        weatherEffectSpeed = speed;
    }
}
