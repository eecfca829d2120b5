/*
 * Serializable season record: a SeasonID string and a start date.
 */
using System;

[Serializable]
public class SeasonDetails
{
    public string SeasonID;
    public DateTime StartDate;
}
