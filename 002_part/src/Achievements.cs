using System;

public static class Achievements
{
    public static void SetUpradeStadium()
    {
        throw new NotImplementedException();
    }
}
