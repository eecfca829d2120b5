/*
 * Shuffles a list in place by swapping each element, from the end down, with one at a random
 * index. It draws from the international game's random source when that instance exists, and
 * otherwise from the main game's.
 */
using System.Collections.Generic;

public static class Extensions
{
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = (InternationalGame.Instance != null ? InternationalGame.Instance.Random : Game.instance.Random).GetRand(i);
            T swap = list[i];
            list[i] = list[j];
            list[j] = swap;
        }
    }
}
