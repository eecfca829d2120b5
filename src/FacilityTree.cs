/*
 * A facility's upgrade tree, as a list of branches kept as passed in.
 */
using System;
using System.Collections.Generic;

public class FacilityTree
{
    public List<FacilityBranch> Branches;

    public FacilityTree(List<FacilityBranch> branches)
    {
        Branches = branches;
    }
}
