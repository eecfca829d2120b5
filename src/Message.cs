/*
 * Serializable inbox message. It holds the date, a type and a subtype (subtype is -1 when unset),
 * format parameters, the headline and full text, read and important flags, info box ids, and an
 * optional response button with its callback. It can also carry answer choices.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Message
{
    public const int AWARD_TEAMOFTHEMONTH = Constants.CONST_MESSAGE_TYPE_TEAM_MONTH;
    public const int AWARD_PLAYEROFTHEMONTH = Constants.CONST_MESSAGE_TYPE_PLAYER_MONTH;

    public DateTime Date;
    public int Type;
    public int SubType = -1;
    public object[] Params;
    public string Text = string.Empty;
    public string FullText = string.Empty;
    public bool Read;
    public bool Important;
    public int InfoBoxType;
    public int InfoBoxID1;
    public int InfoBoxID2;
    public bool ResponseRequired;
    public string ButtonText;
    public string ButtonCallback;
    public object[] ButtonCallbackParams;
    public List<QuestionDetails> questions;
}
