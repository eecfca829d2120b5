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
                    if (IsOpen(branch, unlockable) && GetLevel(unlockable.id) < unlockable.maxLevel && unlockable.cost <= Game.instance.ClubPoints)
                    {
                        count++;
                    }
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Open: the first of its branch's tiers, or a tier whose tier before has a level bought.
    /// </summary>
    public static bool IsOpen(FacilityBranch branch, FacilityUnlockable unlockable)
    {
        return unlockable.tier == 1 || branch.unlockables.Exists(u => u.tier == unlockable.tier - 1 && GetLevel(u.id) > 0);
    }

    /// <summary>
    /// Buys the next level of an unlockable with club points, then redraws the top bar and the
    /// blobs. One that is not open or at its top level is refused with a toast, one that costs
    /// more than the club points with the not-enough modal that leads to the shop's club points.
    /// </summary>
    public static bool Buy(FacilityBranch branch, FacilityUnlockable unlockable)
    {
        Game game = Game.instance;
        if (!IsOpen(branch, unlockable) || GetLevel(unlockable.id) >= unlockable.maxLevel)
        {
            Helpers.ShowToast(Translation.GetText("facility-locked"));
            return false;
        }
        if (unlockable.cost > game.ClubPoints)
        {
            ModalController.Instance().ShowConfirmModal("not-enough-club-points", "not-enough-club-points", () =>
            {
                ModalController.Instance().CloseAllModals();
                UI.GetInstance().ChangeScreen(Constants.SCREEN_ID_SHOP, ShopScreen.ScreenTypes.Points);
            }, "go-to-shop");
            return false;
        }
        game.SpendClubPoints(unlockable.cost);
        game.FacilityLevels[unlockable.id] = GetLevel(unlockable.id) + 1;
        UI ui = UI.GetInstance();
        ui.UpdateTopBar();
        ui.UpdateClubPointsBlobs();
        ui.UpdateFacilitiesBlobs();
        ui.UpdateFacilitiesSideBarBlobs();
        return true;
    }

    public static void ResetFacilities()
    {
        Game.instance.FacilityLevels.Clear();
        Game.instance.g_FacilityUpgrades.Clear();
    }
}
