/*
 * Serializable wrapper around a list of strings, with an indexer and count but no add.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ListString
{
    public List<string> List = new List<string>();

    public string this[int index]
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
}
