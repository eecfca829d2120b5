using System;
using System.Collections.Generic;

/// <summary>
/// The managed club's training of one day: when, how many sessions were run and who gained a
/// rating point.
/// </summary>
[Serializable]
public class LastTrainingReport
{
    public DateTime Date;
    public int SessionsRun;
    public List<int> Improved = new List<int>();
}
