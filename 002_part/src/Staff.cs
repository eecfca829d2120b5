using System;

[Serializable]
public class Staff
{
    public static void GenerateStaff()
    {
        throw new NotImplementedException();
    }

    public static bool ProcessTransfers()
    {
        throw new NotImplementedException();
    }
}
