using System;
using System.Collections.Generic;

/// <summary>
/// One finished season of an association: per league its final placings, and the domestic cup
/// winner (-1 for none).
/// </summary>
[Serializable]
public class SeasonLog
{
    public List<PromotionLog> Leagues = new List<PromotionLog>();
    public int CupWinners = -1;
}
