using System;

public static class UsernameChange
{
    public static void ChangeUsername(string username, bool showModal)
    {
        throw new NotImplementedException();
    }
}
