using System;

/// <summary>
/// One answer option of a message that asks the user a question.
/// </summary>
[Serializable]
public class QuestionDetails
{
    public string text;
    public int i;
    public string msgID;
    public string msgType;
    public string qType;
}
