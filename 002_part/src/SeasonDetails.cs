using System;

[Serializable]
public class SeasonDetails
{
    public DateTime StartDate;
}
