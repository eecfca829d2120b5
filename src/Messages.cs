/*
 * Keeps the current user's club inbox: a flag toggles whether new messages are recorded, old
 * messages are trimmed from the front, and stored messages can have their text rebuilt. Add
 * creates a message only while the flag is set, so after Disable it returns null and records
 * nothing.
 */
using System;

public partial class Messages 
{
    public static void Enable()
    {
        Game.instance.ClubMessagesEnabled = true;
    }

    public static void Disable()
    {
        Game.instance.ClubMessagesEnabled = false;
    }
     
    // remove older messages (two weeks old)
    public static void CleanupInbox()
    {
        var club = Game.GetCurrentUserClub(Game.instance.g_currUser);
        if (club != null)
        {
            var date = Game.instance.CurrentDate;
            var removeUpTo = -1;
            int n = club.messages.Count;
            // The scan relies on messages being ordered oldest first and stops at the first one
            // aged 14 days or less, so ages 20, 16, 3 give removeUpTo 2.
            for (int i = 0; i < n; i++)
            {
                var diff = date - club.messages[i].Date;
                if (diff.Days > 14)
                {
                    removeUpTo = i + 1;
                }
                else break;
            }

            // The inbox is never emptied: when every message is old, all of them stay.
            if (removeUpTo != -1 && removeUpTo != n)
            {
                club.messages.RemoveRange(0, removeUpTo);
            }
        }
    }

    public static void RefreshMessageContent()
    {
        var club = Game.GetCurrentUserClub(Game.instance.g_currUser); if (club != null)
        foreach (var msg in club.messages)
        {
            // Both texts are cleared, then rebuilt from the stored type and parameters.
            msg.Text = msg.FullText = string.Empty;
            GenerateText(msg, msg.Type, msg.Params);
        }
    }
    
    static Func<int, string> cgd;    
    public static Message Add(int msgType, params Object[] variableArgumentPlaceholder)
    {
        // Stays null when messages are disabled, so callers must allow a null result.
        Message msg = null;
        if (Game.instance.ClubMessagesEnabled)
        {
            msg = new Message();
            msg.Date = Game.instance.CurrentDate;
            msg.Type = msgType;            

            // Read is set here only on the start date; other dates keep the Message default.
            if (Game.instance.CurrentDate == Game.instance.StartDate)
            {
                msg.Read = false;
            }

            GenerateText(msg, msgType, variableArgumentPlaceholder);
            Game.instance.ManagedClub[Game.instance.g_currUser].messages.Add(msg);
        }

        return msg;
    }
}
