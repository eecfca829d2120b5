using System;

/// <summary>
/// PromotedClubs lists a league's clubs from the top of its final table; 0 ends the list.
/// </summary>
[Serializable]
public class PromotionLog
{
    public int[] PromotedClubs = new int[24];
}
