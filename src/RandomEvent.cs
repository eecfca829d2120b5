using System;
using System.Collections.Generic;

/// <summary>
/// Questions put to the manager in the inbox by the media and the club, at most one a day.
/// </summary>
public static class RandomEvent
{
    public enum QuestionType
    {
        LowBalance,
        Discipline
    }

    public const int LOW_BALANCE_WEEKS_OF_WAGES = 4;
    public const int DISCIPLINE_CHANCE_PERCENT = 5;
    public const int QUESTION_REPEAT_DAYS = 28;
    public const int QUESTION_MAX_AGE_DAYS = 7;

    public static bool MEDIA_QUESTION_SENT_TODAY = false;

    /// <summary>
    /// LowBalance: when the balance covers less than LOW_BALANCE_WEEKS_OF_WAGES weeks of wages, the
    /// board warns the manager, with CONST_LOW_BALANCE_PROMPT_CHANCE. Discipline: with
    /// DISCIPLINE_CHANCE_PERCENT, the coaches ask about a player of the squad who is serving a ban,
    /// else one picked at random. Neither repeats within QUESTION_REPEAT_DAYS.
    /// </summary>
    public static void SendMediaQuestion(QuestionType questionType)
    {
        Game game = Game.instance;
        ManagedClub managedClub = Game.GetCurrentUserClub(game.g_currUser);
        if (MEDIA_QUESTION_SENT_TODAY || managedClub == null || managedClub.ClubID == 0)
        {
            return;
        }
        int clubId = managedClub.ClubID;
        if (questionType == QuestionType.LowBalance)
        {
            if (managedClub.Balance >= (double)Club.GetWages(clubId) * LOW_BALANCE_WEEKS_OF_WAGES
                || game.Random.GetRand(99) >= Constants.CONST_LOW_BALANCE_PROMPT_CHANCE
                || SentRecently(Constants.CONST_MESSAGE_RANDEV_LOW_BALANCE))
            {
                return;
            }
            MEDIA_QUESTION_SENT_TODAY = Messages.Add(Constants.CONST_MESSAGE_RANDEV_LOW_BALANCE) != null;
        }
        else
        {
            List<int> players = ClubPlayer.GetPlayers(clubId);
            if (players.Count == 0 || game.Random.GetRand(99) >= DISCIPLINE_CHANCE_PERCENT || SentRecently(Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING))
            {
                return;
            }
            int associationId = Club.GetAssociationID(clubId);
            List<int> banned = players.FindAll(p => Player.IsSuspended(p, associationId, Constants.CONST_COMPETITION_TYPE_LEAGUE, 0));
            List<int> candidates = banned.Count > 0 ? banned : players;
            int playerId = candidates[game.Random.GetRand(candidates.Count - 1)];
            MEDIA_QUESTION_SENT_TODAY = Messages.Add(Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING, playerId, clubId) != null;
        }
    }

    private static bool SentRecently(int messageType)
    {
        ManagedClub managedClub = Game.GetCurrentUserClub(Game.instance.g_currUser);
        DateTime since = Game.instance.CurrentDate.AddDays(-QUESTION_REPEAT_DAYS);
        return managedClub.messages.Exists(m => m.Type == messageType && m.Date > since);
    }

    /// <summary>
    /// After the managed club's match, questions older than QUESTION_MAX_AGE_DAYS that were never
    /// answered are taken back: their answers go and they no longer wait for the manager.
    /// </summary>
    public static void ClearOldMessages()
    {
        ManagedClub managedClub = Game.GetCurrentUserClub(Game.instance.g_currUser);
        if (managedClub == null)
        {
            return;
        }
        DateTime before = Game.instance.CurrentDate.AddDays(-QUESTION_MAX_AGE_DAYS);
        foreach (Message message in managedClub.messages)
        {
            if (message.questions != null && message.Date < before)
            {
                message.questions = null;
                message.ResponseRequired = false;
                message.Important = false;
            }
        }
    }
}
