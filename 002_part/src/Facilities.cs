using System;

public static class Facilities
{
    public static float GetFacilityBoost(int unlockableId)
    {
        throw new NotImplementedException();
    }

    public static int GetFacilitiesBlobCount()
    {
        throw new NotImplementedException();
    }

    public static void ResetFacilities()
    {
        throw new NotImplementedException();
    }
}
