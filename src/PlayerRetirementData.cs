/*
 * Holds an age and a map from a string key to an int array of rating ranges, as given to the
 * constructor.
 */
using System.Collections.Generic;

public class PlayerRetirementData
{
    public int age;
    public Dictionary<string, int[]> ratingRanges;

    public PlayerRetirementData(int age, Dictionary<string, int[]> ratingRanges)
    {
        this.age = age;
        this.ratingRanges = ratingRanges;
    }
}
