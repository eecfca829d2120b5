using System;

public static class ManagerTraits
{
    /// <summary>
    /// Called after a load to refill the traits of the manager's level; the game's data holds no
    /// manager traits, so there is nothing to fill.
    /// </summary>
    public static void fillLevelManagerTraits()
    {
    }
}
