/*
 * Serializable wrapper around a list of dates, with add and a membership test.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ListDate
{
    public List<DateTime> List = new List<DateTime>();

    public void Add(DateTime value)
    {
        List.Add(value);
    }

    public bool Contains(DateTime value)
    {
        return List.Contains(value);
    }
}
