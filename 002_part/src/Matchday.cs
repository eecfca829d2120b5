using System;

public static class Matchday
{
    public static bool Process()
    {
        throw new NotImplementedException();
    }

    public static bool BuildUpProcess()
    {
        throw new NotImplementedException();
    }

    public static void ProcessAfterMatchDay()
    {
        throw new NotImplementedException();
    }
}
