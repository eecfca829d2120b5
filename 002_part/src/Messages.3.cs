using System;

public partial class Messages
{
    public static string GetParamsAsString(object[] messageParams)
    {
        if (messageParams == null)
        {
            return string.Empty;
        }

        string[] parts = new string[messageParams.Length];
        for (int i = 0; i < messageParams.Length; i++)
        {
            parts[i] = messageParams[i] == null ? string.Empty : messageParams[i].ToString();
        }
        return string.Join(",", parts);
    }

    public static string GetNewspaperName(int assocId, int clubId, int msgType, DateTime date, int param)
    {
        throw new NotImplementedException();
    }

    public static void DeleteAllMessages()
    {
        ManagedClub club = Game.GetCurrentUserClub(Game.instance.g_currUser);
        if (club != null)
        {
            club.messages.Clear();
        }
    }
}
