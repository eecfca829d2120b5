/*
 * Serializable wrapper around a Manager list; Add appends in call order, keeping duplicates.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ManagerList
{
    public List<Manager> List = new List<Manager>();

    public void Add(Manager manager)
    {
        List.Add(manager);
    }
}
