using System;
using System.Collections.Generic;

/// <summary>
/// One finished season of an association: per league (top division first) its final placings,
/// and the main domestic cup's winner (-1 for none).
/// </summary>
[Serializable]
public class SeasonLog
{
    public string SeasonID;
    public List<PromotionLog> Leagues = new List<PromotionLog>();
    public int CupWinners = -1;
}
