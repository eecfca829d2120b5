using System;

public static class RandomEvent
{
    public enum QuestionType
    {
        LowBalance,
        Discipline
    }

    public static bool MEDIA_QUESTION_SENT_TODAY = false;

    public static void SendMediaQuestion(QuestionType questionType)
    {
        throw new NotImplementedException();
    }

    public static void ClearOldMessages()
    {
        throw new NotImplementedException();
    }
}
