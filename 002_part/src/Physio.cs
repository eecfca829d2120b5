using System;

public static class Physio
{
    public static bool Process()
    {
        throw new NotImplementedException();
    }
}
