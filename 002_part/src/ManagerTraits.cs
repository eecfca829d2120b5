using System;

public static class ManagerTraits
{
    public static void fillLevelManagerTraits()
    {
        throw new NotImplementedException();
    }
}
