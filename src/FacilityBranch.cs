/*
 * A named branch of a facility tree, holding its unlockables in the list it was given.
 */
using System.Collections.Generic;

public class FacilityBranch
{
    public string nameKey;
    public List<FacilityUnlockable> unlockables;

    public FacilityBranch(string nameKey, List<FacilityUnlockable> unlockables)
    {
        this.nameKey = nameKey;
        this.unlockables = unlockables;
    }
}
