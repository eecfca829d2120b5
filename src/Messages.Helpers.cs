/*
 * Static helpers for inbox messages. They join message parameters into one string, pick a
 * newspaper name from the message's details, and clear the current user's club inbox.
 */
using System;
using System.Collections.Generic;

public partial class Messages
{
    private const int NUM_NEWSPAPERS = 4;

    public static string GetParamsAsString(object[] messageParams)
    {
        if (messageParams == null)
        {
            return string.Empty;
        }

        string[] parts = new string[messageParams.Length];
        for (int i = 0; i < messageParams.Length; i++)
        {
            // Null entries become empty strings, so {1, null, "a"} gives "1,,a".
            parts[i] = messageParams[i] == null ? string.Empty : messageParams[i].ToString();
        }
        return string.Join(",", parts);
    }

    /// <summary>
    /// One of the association's papers, picked from everything the message is about, so a message
    /// rebuilt later names the same paper.
    /// </summary>
    public static string GetNewspaperName(int assocId, int clubId, int msgType, DateTime date, int param)
    {
        // The sum is done in long to avoid int overflow. Because % can be negative for negative
        // inputs, Math.Abs is applied below, and +1 maps the pick to the keys newspaper-1 to
        // newspaper-4. For example, assoc 1, club 2, type 3, day 10, param 0 gives 31+34+21+10 =
        // 96, and 96 % 4 = 0, so newspaper-1.
        int pick = (int)(((long)assocId * 31 + clubId * 17L + msgType * 7L + date.DayOfYear + param) % NUM_NEWSPAPERS);
        return Translation.TemplateReplace(Translation.GetText("newspaper-" + (Math.Abs(pick) + 1)), new Dictionary<string, string>
        {
            { "Nationality", CountryData.GetNationality(assocId) }
        });
    }

    public static void DeleteAllMessages()
    {
        ManagedClub club = Game.GetCurrentUserClub(Game.instance.g_currUser);
        // Nothing is cleared when there is no current user club.
        if (club != null)
        {
            club.messages.Clear();
        }
    }
}
