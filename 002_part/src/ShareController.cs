using System;

public static class ShareController
{
    public static void ShareLink(string language)
    {
        throw new NotImplementedException();
    }
}
