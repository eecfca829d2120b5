using System;

/// <summary>
/// The game's seeded random generator: a linear congruential generator whose whole state is the
/// seed, so GetSeed/SetSeed save and restore a sequence exactly.
/// </summary>
[Serializable]
public class RNG
{
    public int seed;

    public int GetSeed()
    {
        return seed;
    }

    public void SetSeed(int newSeed)
    {
        seed = newSeed;
    }

    /// <summary>
    /// 0 to 32767.
    /// </summary>
    public int GetRand()
    {
        seed = unchecked(seed * 214013 + 2531011);
        return (seed >> 16) & 0x7FFF;
    }

    /// <summary>
    /// 0 to max inclusive.
    /// </summary>
    public int GetRand(int max)
    {
        if (max <= 0)
        {
            return 0;
        }
        return GetRand() % (max + 1);
    }

    /// <summary>
    /// min to max inclusive.
    /// </summary>
    public int GetRand(int min, int max)
    {
        return min + GetRand(max - min);
    }
}
