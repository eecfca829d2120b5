/*
 * Serializable player stats: an App count, an AvP value and a form list.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerStats
{
    public int App;
    public float AvP;
    public List<int> form = new List<int>();
}
