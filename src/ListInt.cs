/*
 * Serializable wrapper around a list of ints, with an indexer, count and add; an index out of
 * range throws, as List does.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ListInt
{
    public List<int> List = new List<int>();

    public int this[int index]
    {
        get
        {
            return List[index];
        }
        set
        {
            List[index] = value;
        }
    }

    public int Count()
    {
        return List.Count;
    }

    public void Add(int value)
    {
        List.Add(value);
    }
}
