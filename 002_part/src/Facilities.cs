using System;
using System.Collections.Generic;

/// <summary>
/// The managed club's facility upgrades: the level of each unlockable of
/// Constants.CONST_FACILITY_TECH_TREES, bought with club points, is kept in Game.FacilityLevels.
/// </summary>
public static class Facilities
{
    public const float BOOST_PER_LEVEL = 0.05f;

    public static int GetLevel(int unlockableId)
    {
        int level;
        Game.instance.FacilityLevels.TryGetValue(unlockableId, out level);
        return level;
    }

    /// <summary>
    /// The factor an unlockable applies: 1 (none) plus BOOST_PER_LEVEL for each level bought.
    /// </summary>
    public static float GetFacilityBoost(int unlockableId)
    {
        return 1f + BOOST_PER_LEVEL * GetLevel(unlockableId);
    }

    /// <summary>
    /// The upgrades the manager could buy now: unlockables below their top level, open (the first
    /// of their branch's tiers, or a tier whose tier before has a level bought) and affordable with
    /// the club points.
    /// </summary>
    public static int GetFacilitiesBlobCount()
    {
        int count = 0;
        foreach (FacilityTree tree in Constants.CONST_FACILITY_TECH_TREES.Values)
        {
            foreach (FacilityBranch branch in tree.Branches)
            {
                foreach (FacilityUnlockable unlockable in branch.unlockables)
                {
                    bool open = unlockable.tier == 1 || branch.unlockables.Exists(u => u.tier == unlockable.tier - 1 && GetLevel(u.id) > 0);
                    if (open && GetLevel(unlockable.id) < unlockable.maxLevel && unlockable.cost <= Game.instance.ClubPoints)
                    {
                        count++;
                    }
                }
            }
        }
        return count;
    }

    public static void ResetFacilities()
    {
        Game.instance.FacilityLevels.Clear();
        Game.instance.g_FacilityUpgrades.Clear();
    }
}
