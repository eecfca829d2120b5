using System;

public static class YouthAcademy
{
    public static void Process()
    {
        throw new NotImplementedException();
    }

    public static int GetNumUnviewedYouthPlayers()
    {
        throw new NotImplementedException();
    }

    public static void ClearYouthPlayersList()
    {
        throw new NotImplementedException();
    }
}
