/*
 * Builds the display text for game messages. GenerateText reads a numeric type and the message's
 * parameter array, picks translated templates through Translation.GetText, and fills their named
 * placeholders with club, player, manager, stadium and competition names or links. It writes a
 * short title to Text and a body to FullText. Many branches also set SubType, the InfoBox type and
 * ids, the ResponseRequired and Important flags, a button, or a list of answer choices in
 * questions, for other code to read when the message is shown. Text is generated once per message:
 * a non-empty FullText makes the method return at once, and any exception inside the type switch
 * becomes an error title and body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Messages {
    /// <summary>
    /// Fills message.Text and message.FullText for one message. The branch is chosen by msgType,
    /// not by message.Type, although the error path logs message.Type. messageParams is only a
    /// fallback for a message that carries no parameters of its own. Every branch reads Params by
    /// fixed position, so each type has its own parameter layout, noted at the start of its branch
    /// below. Most branches convert ids with (int) unboxing, so those positions must hold a boxed
    /// int. Some branches draw random numbers, so two calls on fresh messages can give different
    /// wording.
    /// </summary>
    public static void GenerateText(Message message, int msgType, object[] messageParams) {
        // The locals below are shared by all branches, and several branches reuse them: player,
        // clubID1, managerName, responses, details and more. Each branch assigns the ones it
        // reads, so nothing depends on a value left over from another branch. questionType stays
        // empty except in the two branches that take it from Params[2], and its value is copied
        // into every QuestionDetails built anywhere below.
        string questionType = string.Empty;
        int player = 0;
        string name = string.Empty;
        int clubID1 = 0;
        int managerID = 0;
        string managerName = string.Empty;
        string optionText = string.Empty;
        int scoutID = 0;
        Scout scout = null;
        // playerIDs, playerLinks and count are used by the training and media branches. Some of
        // those branches replace playerLinks with a new list before filling it, while others add
        // to this initial empty list, which is why their first link is always at index 0.
        List<int> playerIDs = new List<int>();
        int count = 0;
        List<string> playerLinks = new List<string>();
        string playerLink = string.Empty;
        string bodyText = string.Empty;
        string fullText = string.Empty;
        bool onTransferList = true;
        int responseCount = 0;
        // responses holds the answer choices for the question-style branches. Each RandEvResponse
        // is built from an already translated text and a list of ints, and the loops below read
        // its stringID to make the entries stored in message.questions.
        List<RandEvResponse> responses = null;
        string optionsHtml = string.Empty;
        string responseText = string.Empty;
        RandEvResponse response = null;
        string paramsString = string.Empty;
        // optionTemplate is assigned in just one branch, the 609 media question; every other
        // branch that passes it to TemplateReplace passes this empty value.
        string optionTemplate = string.Empty;
        string checkedAttr = string.Empty;
        QuestionDetails details = null;
        string[] arguments = null;
        // The current user's managed club is read before the try block. A missing Game.instance,
        // or a g_currUser index outside the ManagedClub array, therefore throws to the caller
        // instead of becoming an error message. clubID is the default info-box target for several
        // club-level notices below.
        ManagedClub[] managedClubs = Game.instance.ManagedClub;
        int clubID = managedClubs[Game.instance.g_currUser].ClubID;
        // A message whose FullText already has text is left untouched. That covers normal earlier
        // generation and also earlier failures, since the catch fills FullText as well. Branches
        // that end with an empty FullText, such as a SubType without wording, will be tried again
        // on the next call. FullText must not be null here, because its Length is read outside the
        // try.
        if (message.FullText.Length > 0) {
            return;
        }
        // Parameters already stored on the message take priority. messageParams is copied in only
        // when the message has none, so a caller regenerating a saved message may pass null or an
        // empty array without losing data.
        if ((message.Params == null) || (message.Params.Length == 0)) {
            message.Params = messageParams;
        }
        // Any failure inside this block is caught: a missing index, a null that is unboxed, a
        // boxed long or short where (int) unboxing expects an int, a failed int.Parse, or a null
        // returned by a lookup. Such a failure does not reach the caller; it ends in the catch
        // handler at the bottom.
        try {
            switch (msgType) {
                default:
                    // A type with no branch gets a visible placeholder that includes its number.
                    // The same string goes into FullText, so later calls see the message as
                    // already generated and return early.
                    message.Text = "UNKNOWN MESSAGE TYPE " + msgType;
                    message.FullText = message.Text;
                    break;

                case 11:
                    // Params[0] is the club id named in the body. The title template takes no
                    // placeholders.
                    message.Text = Translation.GetText("string-msg-rejected-job-offer-title");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-rejected-job-offer"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) } });
                    break;

                // Only SubType 0 has wording. An unset SubType of -1 is first turned into 0, and
                // any other stored SubType leaves both Text and FullText empty.
                case 0xec:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    int subType = message.SubType;
                    if (subType == 0) {
                        message.Text = Translation.GetText("string-msg-tactics-playerleft-title");
                        // Params[0] is a player id, shown as a link through Player.GetLink with
                        // false as its second argument.
                        message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-tactics-playerleft"), new Dictionary<string, string> { { "Player Name", Player.GetLink((int)message.Params[0], false) } });
                    }
                    break;

                // Parameter layout for this type: 0 the club shown in the info box, 1 a country id
                // used for the nationality and the competition name, 2 the cup id, 3 the round
                // number shown as an ordinal.
                case 500:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        message.Text = Translation.GetText("string-msg-cup-bye-title");
                        // getCompetitionName receives 3, then Params[2], then Params[1]. Other cup
                        // branches pass different positions into the same call, so each type's
                        // layout has to be read from its own branch.
                        message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-cup-bye"), new Dictionary<string, string> { { "Country Nationality", CountryData.GetNationality((int)message.Params[1]) }, { "Cup Round Number", Helpers.GetOrdinalString((int)message.Params[3]) }, { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) } });
                    }
                    // The info box fields are set for every SubType, including one that produced
                    // no text.
                    message.InfoBoxType = 1;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 13:
                    message.Text = Translation.GetText("string-msg-television-revenue-announcement-title");
                    message.FullText = Translation.GetText("string-msg-television-revenue-announcement-1");
                    message.FullText += Environment.NewLine;
                    message.FullText += Environment.NewLine;
                    message.FullText += Translation.TemplateReplace(Translation.GetText("string-msg-television-revenue-announcement-2"), new Dictionary<string, string> { { "Date", message.Params[0].ToString() }, { "Value", Helpers.GetValueText(Convert.ToDouble(message.Params[1]), true) } });
                    // No club id is passed for this type, so the info box points at the user's own
                    // club.
                    message.InfoBoxID1 = clubID;
                    message.InfoBoxType = 1;
                    break;

                // Match-day preview. Params: 0 and 1 the two clubs, 2 the stadium id, 3 the
                // competition kind with branches for 2, 3, 4 and 5. Position 4 is a continental
                // competition id read only by kind 4, and position 5 is a bool read only when the
                // kind is not 5.
                case 100:
                    if (message.SubType == -1) {
                        // SubType is rolled only while unset and then kept on the message. The
                        // switches below have wordings for 0 and 1, both for the body and for the
                        // rival paragraph.
                        message.SubType = Game.instance.Random.GetRand(1);
                    }
                    int opponentID;
                    int stadiumID;
                    // The opponent is whichever id is not the current user's club. If Params[0] is
                    // the user's club, Params[1] is the opponent; otherwise Params[0] is taken,
                    // with Params[1] treated as the user's side.
                    if (((int)message.Params[0]) == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) {
                        opponentID = (int)message.Params[1];
                    } else {
                        opponentID = (int)message.Params[0];
                    }
                    stadiumID = (int)message.Params[2];
                    // A competition kind with no case here leaves Text and FullText unchanged. The
                    // rival paragraph below can still be added to that empty body.
                    switch (((int)message.Params[3])) {
                        case 3:
                            // Titles use plain names from Club.GetName, while bodies use
                            // Club.GetLink. Most branches in this method follow the same split
                            // between Text and FullText.
                            message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-match-today-cup-title"), new Dictionary<string, string> { { "Club Name", Club.GetName(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) }, { "Opponent Club Name", Club.GetName(opponentID) } });
                            switch (message.SubType) {
                                case 0:
                                    message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-match-today-cup-1"), new Dictionary<string, string> { { "Club Name", Club.GetLink(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) }, { "Opponent Club Name", Club.GetLink(opponentID) }, { "Stadium Name", StadiumData.GetName(stadiumID) } });
                                    break;

                                case 1:
                                    message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-match-today-cup-2"), new Dictionary<string, string> { { "Club Name", Club.GetLink(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) }, { "Opponent Club Name", Club.GetLink(opponentID) }, { "Stadium Name", StadiumData.GetName(stadiumID) } });
                                    break;
                            }
                            break;

                        case 5:
                            message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-match-today-friendly-title"), new Dictionary<string, string> { { "Club Name", Club.GetName(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) }, { "Opponent Club Name", Club.GetName(opponentID) } });
                            switch (message.SubType) {
                                case 0:
                                    message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-match-today-friendly-1"), new Dictionary<string, string> { { "Club Name", Club.GetLink(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) }, { "Opponent Club Name", Club.GetLink(opponentID) }, { "Stadium Name", StadiumData.GetName(stadiumID) } });
                                    break;

                                case 1:
                                    message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-match-today-friendly-2"), new Dictionary<string, string> { { "Club Name", Club.GetLink(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) }, { "Opponent Club Name", Club.GetLink(opponentID) }, { "Stadium Name", StadiumData.GetName(stadiumID) } });
                                    break;
                            }
                            break;

                        case 2:
                            message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-match-today-league-title"), new Dictionary<string, string> { { "Club Name", Club.GetName(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) }, { "Opponent Club Name", Club.GetName(opponentID) } });
                            switch (message.SubType) {
                                case 0:
                                    message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-match-today-league-1"), new Dictionary<string, string> { { "Club Name", Club.GetLink(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) }, { "Opponent Club Name", Club.GetLink(opponentID) }, { "Stadium Name", StadiumData.GetName(stadiumID) } });
                                    break;

                                case 1:
                                    message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-match-today-league-1"), new Dictionary<string, string> { { "Club Name", Club.GetLink(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) }, { "Opponent Club Name", Club.GetLink(opponentID) }, { "Stadium Name", StadiumData.GetName(stadiumID) } });
                                    break;
                            }
                            break;

                        case 4:
                            // Kind 4 also names the continental competition from Params[4], in
                            // both the title and the body.
                            message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-match-today-compname-title"), new Dictionary<string, string> { { "Club Name", Club.GetName(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) }, { "Competition Name", ContinentalComp.GetName((int)message.Params[4]) }, { "Opponent Club Name", Club.GetName(opponentID) } });
                            switch (message.SubType) {
                                case 0:
                                    message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-match-today-compname-1"), new Dictionary<string, string> { { "Club Name", Club.GetLink(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) }, { "Opponent Club Name", Club.GetLink(opponentID) }, { "Stadium Name", StadiumData.GetName(stadiumID) }, { "Competition Name", ContinentalComp.GetName((int)message.Params[4]) } });
                                    break;

                                case 1:
                                    message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-match-today-compname-2"), new Dictionary<string, string> { { "Club Name", Club.GetLink(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) }, { "Opponent Club Name", Club.GetLink(opponentID) }, { "Stadium Name", StadiumData.GetName(stadiumID) }, { "Competition Name", ContinentalComp.GetName((int)message.Params[4]) } });
                                    break;
                            }
                            break;
                    }
                    // The && short-circuits, so for kind 5 Params[5] is never read and may be
                    // absent. For every other kind it must be a boxed bool, or the cast throws.
                    if ((((int)message.Params[3]) != 5) && ((bool)message.Params[5])) {
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-match-today-rival"), new Dictionary<string, string> { { "Club Name", Club.GetLink(Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) }, { "Opponent Club Name", Club.GetLink(opponentID) } });
                        // The stored SubType also picks the closing rival sentence. Variant 0 adds
                        // a fixed text, and variant 1 adds a text naming the stadium from
                        // Params[2].
                        switch (message.SubType) {
                            case 0:
                                message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-match-today-rival-1");
                                break;

                            case 1:
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-match-today-rival-2"), new Dictionary<string, string> { { "Stadium", StadiumData.GetName(stadiumID) } });
                                break;
                        }
                    }
                    // Info box type 3 takes both club ids in their Params order, whichever of them
                    // belongs to the user.
                    message.InfoBoxType = 3;
                    message.InfoBoxID1 = (int)message.Params[0];
                    message.InfoBoxID2 = (int)message.Params[1];
                    break;

                // Transfer window closing notice. Params: 0 a country id, 1 the closing date as a
                // boxed DateTime, 2 the day count that selects the wording.
                case 0xee:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        message.Text = Translation.GetText("msg-window-closing-soon-title");
                        // Only day counts 7, 3 and 1 have wording, and any other count leaves
                        // FullText empty. Count 7 reads neither the country nor the date, so
                        // Params[0] and Params[1] are needed only for 3 and 1.
                        switch (((int)message.Params[2])) {
                            case 7:
                                message.FullText = Translation.GetText("string-msg-window-closing-get-funds");
                                message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-window-closing-week");
                                break;

                            case 3:
                                // In a custom .NET format string the '/' is replaced by the
                                // current culture's date separator, so the printed date follows
                                // the player's locale.
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-window-closing-on"), new Dictionary<string, string> { { "Nationality", CountryData.GetNationality((int)message.Params[0]) }, { "Date", ((DateTime)message.Params[1]).ToString("dd/MM/yyyy") } });
                                message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-window-closing-days");
                                break;

                            case 1:
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-window-closing-on"), new Dictionary<string, string> { { "Nationality", CountryData.GetNationality((int)message.Params[0]) }, { "Date", ((DateTime)message.Params[1]).ToString("dd/MM/yyyy") } });
                                message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-window-closing-tomorrow");
                                break;
                        }
                    }
                    // Info box type 5 is set for every SubType and day count, with no id.
                    message.InfoBoxType = 5;
                    break;

                // Board reaction after a loss. Ids here are read with int.Parse on ToString(), so
                // a boxed int, long, short or numeric string are all accepted.
                case 0x68:
                    if (message.SubType == -1) {
                        message.SubType = Game.instance.Random.GetRand(1);
                    }
                    message.Text = Translation.GetText("string-msg-result-boardreaction-title");
                    // The user's club is recognised by comparing with ManagedClub[0]. The ids are
                    // swapped so that Club Name is Params[0] when it matches and Params[1] when it
                    // does not, with the other id as the opponent.
                    if (int.Parse(message.Params[0].ToString()) == Game.instance.ManagedClub[0].ClubID) {
                        switch (message.SubType) {
                            case 0:
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-result-loss-boardreaction-1"), new Dictionary<string, string> {
                                    { "Club Name", Club.GetName(int.Parse(message.Params[0].ToString())) },
                                    { "Opponent Club Name", Club.GetName(int.Parse(message.Params[1].ToString())) }
                                });
                                break;

                            case 1:
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-result-loss-boardreaction-2"), new Dictionary<string, string> {
                                    { "Club Name", Club.GetName(int.Parse(message.Params[0].ToString())) },
                                    { "Opponent Club Name", Club.GetName(int.Parse(message.Params[1].ToString())) }
                                });
                                break;
                        }
                    } else {
                        switch (message.SubType) {
                            case 0:
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-result-loss-boardreaction-1"), new Dictionary<string, string> {
                                    { "Club Name", Club.GetName(int.Parse(message.Params[1].ToString())) },
                                    { "Opponent Club Name", Club.GetName(int.Parse(message.Params[0].ToString())) }
                                });
                                break;

                            case 1:
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-result-loss-boardreaction-2"), new Dictionary<string, string> {
                                    { "Club Name", Club.GetName(int.Parse(message.Params[1].ToString())) },
                                    { "Opponent Club Name", Club.GetName(int.Parse(message.Params[0].ToString())) }
                                });
                                break;
                        }
                    }
                    break;

                // Params: 0 the player, 2 the club; Params[1] is not read. The title uses only the
                // surname, and the body links both the club and the player.
                case 0xf2:
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-transfer-contract-accepted-title"), new Dictionary<string, string> {
                        { "Player Name", Player.GetSurname((int)message.Params[0]) },
                        { "Club Name", Club.GetName((int)message.Params[2]) }
                    });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-contract-accepted"), new Dictionary<string, string> {
                        { "Club Name", Club.GetLink((int)message.Params[2]) },
                        { "Player Name", Player.GetLink((int)message.Params[0], false) }
                    });
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                // Bid by one club for a player held by another. Params: 0 the player, 1 a second
                // club used by variant 3 and the closing line, 2 the bidding club, 3 the amount.
                // Unlike most branches, SubType is rerolled on every call, so any stored value is
                // overwritten.
                case 0xeb:
                    message.SubType = Game.instance.Random.GetRand(0, 3);
                    // The switch has wordings for variants 0 to 3. Any other value would leave the
                    // opening paragraph empty, while the closing paragraph below is still added.
                    switch (message.SubType) {
                        case 0:
                            message.Text = Translation.TemplateReplace(Translation.GetText("msg-unmanaged-bid-title"), new Dictionary<string, string> {
                                { "Player Name", Player.GetSurname((int)message.Params[0]) },
                                { "Club Name", Club.GetName((int)message.Params[2]) }
                            });
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-unmanaged-bid-1"), new Dictionary<string, string> {
                                { "Club Name", Club.GetLink((int)message.Params[2]) },
                                { "Player Name", Player.GetLink((int)message.Params[0], false) },
                                { "Amount", Helpers.GetValueText(Convert.ToDouble(message.Params[3]), true) }
                            });
                            break;

                        case 1:
                            message.Text = Translation.TemplateReplace(Translation.GetText("msg-unmanaged-bid-title-2"), new Dictionary<string, string> {
                                { "Player Name", Player.GetSurname((int)message.Params[0]) },
                                { "Club Name", Club.GetName((int)message.Params[2]) }
                            });
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-unmanaged-bid-2"), new Dictionary<string, string> {
                                { "Club Name", Club.GetLink((int)message.Params[2]) },
                                { "Player Name", Player.GetLink((int)message.Params[0], false) },
                                { "Amount", Helpers.GetValueText(Convert.ToDouble(message.Params[3]), true) }
                            });
                            break;

                        case 2:
                            message.Text = Translation.TemplateReplace(Translation.GetText("msg-unmanaged-bid-title-3"), new Dictionary<string, string> {
                                { "Player Name", Player.GetSurname((int)message.Params[0]) },
                                { "Club Name", Club.GetName((int)message.Params[2]) }
                            });
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-unmanaged-bid-3"), new Dictionary<string, string> {
                                { "Club Name", Club.GetLink((int)message.Params[2]) },
                                { "Player Name", Player.GetLink((int)message.Params[0], false) },
                                { "Amount", Helpers.GetValueText(Convert.ToDouble(message.Params[3]), true) }
                            });
                            break;

                        // Variant 3 reuses the first title but its body has an extra Parent Club
                        // Name placeholder, filled from Params[1].
                        case 3:
                            message.Text = Translation.TemplateReplace(Translation.GetText("msg-unmanaged-bid-title"), new Dictionary<string, string> {
                                { "Player Name", Player.GetSurname((int)message.Params[0]) },
                                { "Club Name", Club.GetName((int)message.Params[2]) }
                            });
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-unmanaged-bid-4"), new Dictionary<string, string> {
                                { "Club Name", Club.GetLink((int)message.Params[2]) },
                                { "Player Name", Player.GetLink((int)message.Params[0], false) },
                                { "Amount", Helpers.GetValueText(Convert.ToDouble(message.Params[3]), true) },
                                { "Parent Club Name", Club.GetLink((int)message.Params[1]) }
                            });
                            break;
                    }
                    // The closing paragraph is added after every variant and links the club in
                    // Params[1].
                    message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-unmanaged-bid-closing"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[1]) } });
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                // Match result. Params: 0 the first club, 1 the second club, 2 and 3 their goals
                // in the same order. The user's side is found by comparing Params[0] with clubID.
                case 0x65:
                    int ourScore;
                    int theirScore;
                    int opponentClubID = 0;
                    // The scores are turned to the user's point of view. If the user is the second
                    // club and the goals are 1 and 3, ourScore becomes 3, theirScore 1, and the
                    // opponent is Params[0].
                    if (((int)message.Params[0]) == clubID) {
                        ourScore = (int)message.Params[2];
                        theirScore = (int)message.Params[3];
                        opponentClubID = (int)message.Params[1];
                    } else {
                        ourScore = (int)message.Params[3];
                        theirScore = (int)message.Params[2];
                        opponentClubID = (int)message.Params[0];
                    }
                    message.Text = Translation.GetText("msg-result-title");
                    // The title names only the opponent, filled into a template read in the line
                    // above.
                    message.Text = Translation.TemplateReplace(message.Text, new Dictionary<string, string> { { "Club Name", Club.GetName(opponentClubID) } });
                    // The first body line keeps the Params order: a 1–3 game between clubs A and B
                    // prints "A 1 - 3 B", whichever side the user is on.
                    message.FullText = Club.GetName((int)message.Params[0]) + " " + ((int)message.Params[2]) + " - " + ((int)message.Params[3]) + " " + Club.GetName((int)message.Params[1]);
                    string score = string.Empty;
                    // UnityEngine.Random.Range with int arguments excludes its maximum, so roll
                    // runs from 0 to 99. The roll is not stored on the message, so unlike the
                    // SubType-based branches the flavour sentence is not kept.
                    int roll = UnityEngine.Random.Range(0, 100);
                    string resultText = string.Empty;
                    // Win
                    if (ourScore > theirScore) {
                        score = ourScore + " - " + theirScore;
                        // Five bands of 20 pick one of five sentences, with everything from 80 up
                        // going to the fifth. A roll of 47 falls in the 40–59 band and uses the
                        // third text.
                        if ((roll >= 0) && (roll < 20)) {
                            resultText = Translation.GetText("msg-result-win-1a");
                        } else if ((roll >= 20) && (roll < 40)) {
                            resultText = Translation.GetText("msg-result-win-2");
                        } else if ((roll >= 40) && (roll < 60)) {
                            resultText = Translation.GetText("msg-result-win-3");
                        } else if ((roll >= 60) && (roll < 80)) {
                            resultText = Translation.GetText("msg-result-win-4");
                        } else {
                            resultText = Translation.GetText("msg-result-win-5");
                        }
                    } else if (ourScore < theirScore) {
                        // For a loss the score is written with the winner's goals first: losing
                        // 1–3 gives "3 - 1". For wins ourScore is already the larger number, so
                        // the winning score always comes first.
                        score = theirScore + " - " + ourScore;
                        if ((roll >= 0) && (roll < 20)) {
                            resultText = Translation.GetText("msg-result-loss-1a");
                        } else if ((roll >= 20) && (roll < 40)) {
                            resultText = Translation.GetText("msg-result-loss-2");
                        } else if ((roll >= 40) && (roll < 60)) {
                            resultText = Translation.GetText("msg-result-loss-3");
                        } else if ((roll >= 60) && (roll < 80)) {
                            resultText = Translation.GetText("msg-result-loss-4");
                        } else {
                            resultText = Translation.GetText("msg-result-loss-5");
                        }
                    } else if (ourScore == theirScore) {
                        // With integer scores this is the only case left, so one of the three
                        // outcome branches always sets resultText and score.
                        score = ourScore + " - " + theirScore;
                        if ((roll >= 0) && (roll < 20)) {
                            resultText = Translation.GetText("msg-result-draw-1a");
                        } else if ((roll >= 20) && (roll < 40)) {
                            resultText = Translation.GetText("msg-result-draw-2");
                        } else if ((roll >= 40) && (roll < 60)) {
                            resultText = Translation.GetText("msg-result-draw-3");
                        } else if ((roll >= 60) && (roll < 80)) {
                            resultText = Translation.GetText("msg-result-draw-4");
                        } else {
                            resultText = Translation.GetText("msg-result-draw-5");
                        }
                    }
                    // The chosen sentence is filled with the user's club, the opponent, the
                    // reordered score and the name from ManagerData.GetName(0), then added after a
                    // blank line.
                    message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(resultText, new Dictionary<string, string> { { "Club Name", Club.GetName(clubID) }, { "Opponent Club Name", Club.GetName(opponentClubID) }, { "Score", score }, { "Manager Name", ManagerData.GetName(0) } });
                    // The info box takes the two clubs in their original Params order.
                    message.InfoBoxID1 = (int)message.Params[0];
                    message.InfoBoxID2 = (int)message.Params[1];
                    message.InfoBoxType = 3;
                    break;

                case 12:
                    // Fixture list notice. Params: 0 a season label shown through ToString, 1 a
                    // club whose association gives the nationality, 2 a prepared block of text
                    // appended as it is, 3 an optional second block.
                    message.Text = Translation.GetText("string-msg-fixtures-published-title");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-fixtures-published-1-1"), new Dictionary<string, string> { { "Country Name", CountryData.GetNationality(Club.GetAssociationID((int)message.Params[1])) }, { "Season Name", message.Params[0].ToString() } });
                    message.FullText += Environment.NewLine + Environment.NewLine + message.Params[2].ToString();
                    // Params[3] must exist but may be null or empty. In that case both the extra
                    // heading and the second block are left out.
                    if ((message.Params[3] != null) && (message.Params[3].ToString().Length > 0)) {
                        message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-fixtures-published-1-3");
                        message.FullText += Environment.NewLine + Environment.NewLine + message.Params[3].ToString();
                    }
                    // The info box points at the user's club, not at the club in Params[1].
                    message.InfoBoxID1 = clubID;
                    message.InfoBoxType = 1;
                    break;

                case 0x11:
                    // The body is whatever Params[0] renders as, with no template. Params[1]
                    // becomes the second club of a type 3 info box, next to the user's club.
                    message.Text = Translation.GetText("msg-newseason-soon-title");
                    message.FullText = message.Params[0].ToString();
                    message.InfoBoxID1 = clubID;
                    message.InfoBoxID2 = (int)message.Params[1];
                    message.InfoBoxType = 3;
                    break;

                case 0xc9:
                    // Accepted bid. Params: 0 the club whose bid was accepted, 1 the player, 2 the
                    // fee or -1.0 for a loan, 3 the other club.
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-transfer-bidaccepted-title"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[1]) } });
                    // If the accepted bid is the current user's, the body explains the next step.
                    // Otherwise the yourtransfer wording announces the deal, and that path reads
                    // only Params 0 to 2.
                    if (((int)message.Params[0]) == Game.GetCurrentUserClubID()) {
                        if (Convert.ToDouble(message.Params[2]) == -1.0) {
                            message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-bidaccepted-loan"), new Dictionary<string, string> {
                                { "Club Name", Club.GetLink((int)message.Params[0]) },
                                { "Club Name 2", Club.GetLink((int)message.Params[3]) },
                                { "Player Name", Player.GetLink((int)message.Params[1], false) }
                            });
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("msg-transfer-bidaccepted-loan-more");
                        } else {
                            message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-bidaccepted-transfer"), new Dictionary<string, string> {
                                { "Club Name 1", Club.GetLink((int)message.Params[0]) },
                                { "Club Name 2", Club.GetLink((int)message.Params[3]) },
                                { "Amount", Helpers.GetValueText(Convert.ToDouble(message.Params[2]), true) },
                                { "Player Name", Player.GetLink((int)message.Params[1], false) }
                            });
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("msg-transfer-bidaccepted-transfer-more");
                        }
                        // Both of the user's own paths end with the same note about the other
                        // bids.
                        message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("msg-transfer-bidaccepted-othersrejected");
                    } else {
                        message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-bidaccepted-yourtransfer"), new Dictionary<string, string> {
                            { "Club Name", Club.GetLink((int)message.Params[0]) },
                            { "Amount", Helpers.GetValueText(Convert.ToDouble(message.Params[2]), true) },
                            { "Player Name", Player.GetLink((int)message.Params[1], false) }
                        });
                        message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("msg-transfer-bidaccepted-yourtransfer-more");
                    }
                    // Info box type 2 with the player id is set on every path of this type.
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[1];
                    break;

                // Suspension notice. Params: 0 the player, 1 the club, 2 the number of matches, 3
                // the competition kind, where 4 selects the continental opening text used by the
                // match preview branch.
                case 0x6a:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    int affectedPlayerID = (int)message.Params[0];
                    int affectedClubID = (int)message.Params[1];
                    int matchCount = (int)message.Params[2];
                    message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-suspended-title"), new Dictionary<string, string> { { "Player Name", Player.GetName(affectedPlayerID, true) } });
                    // The non-continental opening also names the nationality, taken from the
                    // association of the player's club.
                    if (((int)message.Params[3]) == 4) {
                        message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-suspended-continental-opener"), new Dictionary<string, string> { { "Player Name", Player.GetName(affectedPlayerID, true) }, { "Club Name", Club.GetName(affectedClubID) } });
                    } else {
                        message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-suspended-opener"), new Dictionary<string, string> {
                            { "Nationality", CountryData.GetNationality(Club.GetAssociationID(affectedClubID)) },
                            { "Player Name", Player.GetName(affectedPlayerID, true) },
                            { "Club Name", Club.GetName(affectedClubID) }
                        });
                    }
                    // Exactly one match uses a fixed sentence. Every other count, including 0,
                    // goes through the Number placeholder.
                    if (matchCount == 1) {
                        message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-suspended-one-match");
                    } else {
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-suspended-multiple-match"), new Dictionary<string, string> { { "Number", matchCount.ToString() } });
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = affectedPlayerID;
                    break;

                // Incoming bid. Params: 0 the bidding club, 1 the player, 2 the value, 3 a bool
                // that selects the negotiated-deal wording.
                case 0xcb:
                    if (message.SubType == -1) {
                        message.SubType = Game.instance.Random.GetRand(1);
                    }
                    // The rolled SubType is used only when Params[3] is false; the negotiated
                    // wording has a single form. A SubType outside 0 and 1 leaves the body empty
                    // on that path.
                    if ((bool)message.Params[3]) {
                        message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-transfer-dealnegotiated-title"), new Dictionary<string, string> {
                            { "Club Name", Club.GetName((int)message.Params[0]) },
                            { "Player Name", Player.GetSurname((int)message.Params[1]) }
                        });
                        message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-transfer-dealnegotiated-1"), new Dictionary<string, string> {
                            { "Club Name", Club.GetName((int)message.Params[0]) },
                            { "Player Name", Player.GetName((int)message.Params[1], true) }
                        });
                        // The value paragraph goes after a blank line, with the amount formatted
                        // by Helpers.GetValueText.
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-transfer-dealnegotiated-2"), new Dictionary<string, string> { { "Value", Helpers.GetValueText(Convert.ToDouble(message.Params[2]), true) } });
                    } else {
                        switch (message.SubType) {
                            case 0:
                                message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-transfer-bid-title-1"), new Dictionary<string, string> {
                                    { "Club Name", Club.GetName((int)message.Params[0]) },
                                    { "Player Name", Player.GetSurname((int)message.Params[1]) }
                                });
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-transfer-bid-offer-1"), new Dictionary<string, string> {
                                    { "Club Name 1", Club.GetName((int)message.Params[0]) },
                                    { "Player Name", Player.GetName((int)message.Params[1], true) }
                                });
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-transfer-bid-price-1"), new Dictionary<string, string> { { "Value", Helpers.GetValueText(Convert.ToDouble(message.Params[2]), true) } });
                                break;

                            case 1:
                                message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-transfer-bid-title-2"), new Dictionary<string, string> {
                                    { "Club Name", Club.GetName((int)message.Params[0]) },
                                    { "Player Name", Player.GetSurname((int)message.Params[1]) }
                                });
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-transfer-bid-offer-2"), new Dictionary<string, string> {
                                    { "Club Name 1", Club.GetName((int)message.Params[0]) },
                                    { "Player Name", Player.GetName((int)message.Params[1], true) }
                                });
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-transfer-bid-price-2"), new Dictionary<string, string> { { "Value", Helpers.GetValueText(Convert.ToDouble(message.Params[2]), true) } });
                                break;
                        }
                    }
                    // These flags and info box type 7 with the player id are set on both paths.
                    message.ResponseRequired = false;
                    message.Important = true;
                    message.InfoBoxType = 7;
                    message.InfoBoxID1 = (int)message.Params[1];
                    break;

                // Rejected bid or loan. Params: 0 the club whose bid was rejected, 1 the player, 2
                // the fee or -1.0 for a loan, 3 a reason code, 4 the other club, 5 an optional
                // value.
                case 0xca:
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-title"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[1]) } });
                    // When the rejected bid is the user's, the loan or bid wording is used.
                    // Otherwise the yourbid wording is followed by a paragraph chosen by the
                    // reason code.
                    if (((int)message.Params[0]) == Game.GetCurrentUserClubID()) {
                        if (Convert.ToDouble(message.Params[2]) == -1.0) {
                            message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-loan"), new Dictionary<string, string> {
                                { "Club Name 1", Club.GetLink((int)message.Params[0]) },
                                { "Club Name 2", Club.GetLink((int)message.Params[4]) },
                                { "Player Name", Player.GetLink((int)message.Params[1], false) }
                            });
                        } else {
                            message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-bid"), new Dictionary<string, string> {
                                { "Club Name 1", Club.GetLink((int)message.Params[0]) },
                                { "Club Name 2", Club.GetLink((int)message.Params[4]) },
                                { "Player Name", Player.GetLink((int)message.Params[1], false) }
                            });
                            // Reason 6 on the user's own bid adds the value from Params[5] and a
                            // link to Params[4], so both must be present for that code.
                            if (((int)message.Params[3]) == 6) {
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-bid-1"), new Dictionary<string, string> { { "Value", Helpers.GetValueText(Convert.ToDouble(message.Params[5]), true) } });
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-bid-2"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[4]) } });
                            }
                        }
                    } else {
                        message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid"), new Dictionary<string, string> {
                            { "Club Name", Club.GetLink((int)message.Params[0]) },
                            { "Value", Helpers.GetValueText(Convert.ToDouble(message.Params[2]), true) },
                            { "Player Name", Player.GetLink((int)message.Params[1], false) }
                        });
                        message.FullText += Environment.NewLine + Environment.NewLine;
                        // Reason codes map to text suffixes: 5 to 1, 6 to 2, 7 to 4, 17 to 3, 8 to
                        // 5, 9 to 6, 10 to 7, 11 to 8, 12 to 9, 0x17 to 11 and 0x18 to 12. Any
                        // other code falls through to suffix 10, so a reason paragraph is always
                        // added on this path.
                        switch (((int)message.Params[3])) {
                            case 5:
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-1"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) }, { "Player Name", Player.GetLink((int)message.Params[1], false) } });
                                break;

                            case 6:
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-2"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) }, { "Player Name", Player.GetLink((int)message.Params[1], false) } });
                                break;

                            case 8:
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-5"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) }, { "Player Name", Player.GetLink((int)message.Params[1], false) } });
                                break;

                            case 9:
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-6"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) }, { "Player Name", Player.GetLink((int)message.Params[1], false) } });
                                break;

                            case 10:
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-7"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) }, { "Player Name", Player.GetLink((int)message.Params[1], false) } });
                                break;

                            case 11:
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-8"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) }, { "Player Name", Player.GetLink((int)message.Params[1], false) } });
                                break;

                            case 12:
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-9"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) }, { "Player Name", Player.GetLink((int)message.Params[1], false) } });
                                break;

                            case 7:
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-4"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) }, { "Player Name", Player.GetLink((int)message.Params[1], false) } });
                                break;

                            case 17:
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-3"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) }, { "Player Name", Player.GetLink((int)message.Params[1], false) } });
                                break;

                            case 0x17:
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-11"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) }, { "Player Name", Player.GetLink((int)message.Params[1], false) } });
                                break;

                            case 0x18:
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-12"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) }, { "Player Name", Player.GetLink((int)message.Params[1], false) } });
                                break;

                            default:
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-10"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) }, { "Player Name", Player.GetLink((int)message.Params[1], false) } });
                                break;
                        }
                        // The revised-offer paragraph needs a sixth parameter. LINQ
                        // Count<object>() on the array returns the same number as its Length.
                        if (message.Params.Count<object>() >= 6) {
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-revisedoffer"), new Dictionary<string, string> {
                                { "Club Name", Club.GetLink((int)message.Params[0]) },
                                { "Value", Helpers.GetValueText(Convert.ToDouble(message.Params[5]), true) },
                                { "Player Name", Player.GetLink((int)message.Params[1], false) }
                            });
                        }
                        // The info box and the flags are set only on this path; the user's-own-bid
                        // path leaves them as they were.
                        message.InfoBoxType = 2;
                        message.InfoBoxID1 = (int)message.Params[1];
                        message.ResponseRequired = false;
                        message.Important = true;
                    }
                    break;

                case 0xd0:
                    // Asks the user to open personal-terms talks with the player in Params[0].
                    // ResponseRequired is set, and info box type 9 takes the player id.
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-discuss-personal-terms"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[0]) } });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-agent-requests-terms-confirmation"), new Dictionary<string, string> { { "Player Name", Player.GetLink((int)message.Params[0], false) } });
                    message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("msg-start-negotiations");
                    message.ResponseRequired = true;
                    message.Important = true;
                    message.InfoBoxType = 9;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0xf3:
                    // Params: 0 the player, 1 and 2 the two clubs. This reuses the rejected-bid
                    // body template, with its Club Name 1 and Club Name 2 slots.
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-title"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[0], true) } });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-bid"), new Dictionary<string, string> {
                        { "Club Name 1", Club.GetLink((int)message.Params[1]) },
                        { "Club Name 2", Club.GetLink((int)message.Params[2]) },
                        { "Player Name", Player.GetLink((int)message.Params[0], true) }
                    });
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0xdf:
                    message.Text = Translation.GetText("string-msg-transfer-withdrawn-title");
                    // This branch fills placeholders with string.Replace on the literal text
                    // "{Club Name}" and "{Player Name}" rather than TemplateReplace, so the
                    // template must spell them exactly that way, braces included.
                    message.FullText = Translation.GetText("string-msg-transfer-withdrawn-1").Replace("{Club Name}", Club.GetName((int)message.Params[0])).Replace("{Player Name}", Player.GetName((int)message.Params[1], true));
                    // The reason code in Params[2] is optional. Only 14, 20 and 0x15 add a
                    // sentence; any other code adds nothing.
                    if (message.Params.Count<object>() >= 3) {
                        switch (((int)message.Params[2])) {
                            case 14:
                                message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-transfer-withdrawn-1a");
                                break;

                            case 20:
                                message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-transfer-withdrawn-1b");
                                break;

                            case 0x15:
                                message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-transfer-withdrawn-1c");
                                break;
                        }
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[1];
                    break;

                case 0xde:
                    // Chairman overrule notice. Params: 0 and 1 two clubs, 2 the amount, 3 the
                    // player. The managed club is taken from ManagedClub[0], and SubType is
                    // rerolled on every call.
                    int managedClubID = Game.instance.ManagedClub[0].ClubID;
                    message.SubType = Game.instance.Random.GetRand(0, 2);
                    switch (message.SubType) {
                        case 0:
                            message.Text = Translation.GetText("string-msg-chairman-accepts-bid").Replace("{Club Name}", Club.GetName((int)message.Params[1])).Replace("{Player Name}", Player.GetName((int)message.Params[3], true));
                            // When Params[1] is the managed club, all three variants end with the
                            // same vetoes title and discuss-terms body built from Params[0]. The
                            // variants only differ when another club is in Params[1].
                            if (((int)message.Params[1]) == managedClubID) {
                                message.Text = Translation.GetText("string-msg-chairman-vetoes-your-bid-rejection").Replace("{Club Name}", Club.GetName((int)message.Params[0])).Replace("{Player Name}", Player.GetName((int)message.Params[3], true));
                                message.FullText = Translation.GetText("string-msg-player-discuss-terms-withclub").Replace("{Club Name}", Club.GetName((int)message.Params[0]));
                            } else {
                                // Each chained Replace fills one literal placeholder. A
                                // placeholder that a template lacks is simply not found, and
                                // Replace returns the string unchanged.
                                message.FullText = Translation.GetText("string-msg-chairman-accepts-bid-manager-reject").Replace("{Club Name}", Club.GetName((int)message.Params[1])).Replace("{Value}", Helpers.GetValueText(Convert.ToDouble(message.Params[2]), true)).Replace("{Player Name}", Player.GetName((int)message.Params[3], true));
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.GetText("string-msg-offer-too-good-to-refuse");
                            }
                            break;

                        case 1:
                            if (((int)message.Params[1]) == managedClubID) {
                                message.Text = Translation.GetText("string-msg-chairman-vetoes-your-bid-rejection").Replace("{Club Name}", Club.GetName((int)message.Params[0])).Replace("{Player Name}", Player.GetName((int)message.Params[3], true));
                                message.FullText = Translation.GetText("string-msg-player-discuss-terms-withclub").Replace("{Club Name}", Club.GetName((int)message.Params[0]));
                            } else {
                                message.Text = Translation.GetText("string-msg-chairman-accepts-bid-title");
                                message.FullText = Translation.GetText("string-msg-chairman-accepts-bid-1").Replace("{Club Name}", Club.GetName((int)message.Params[1])).Replace("{Amount}", Helpers.GetValueText(Convert.ToDouble(message.Params[2]), true)).Replace("{Player Name}", Player.GetName((int)message.Params[3], true));
                            }
                            break;

                        case 2:
                            if (((int)message.Params[1]) == managedClubID) {
                                message.Text = Translation.GetText("string-msg-chairman-vetoes-your-bid-rejection").Replace("{Club Name}", Club.GetName((int)message.Params[0])).Replace("{Player Name}", Player.GetName((int)message.Params[3], true));
                                message.FullText = Translation.GetText("string-msg-player-discuss-terms-withclub").Replace("{Club Name}", Club.GetName((int)message.Params[0]));
                            } else {
                                message.Text = Translation.GetText("string-msg-chairman-accepts-bid-title");
                                message.FullText = Translation.GetText("string-msg-chairman-accepts-bid-2").Replace("{Club Name}", Club.GetName((int)message.Params[1])).Replace("{Amount}", Helpers.GetValueText(Convert.ToDouble(message.Params[2]), true)).Replace("{Player Name}", Player.GetName((int)message.Params[3], true));
                            }
                            break;
                    }
                    // Info box type 2 uses the player from Params[3], whichever variant ran.
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[3];
                    break;

                case 0xd6:
                    // Player refusal. Params: 0 the player, 2 the club, 3 a reason code; Params[1]
                    // is not read.
                    message.Text = Translation.GetText("string-msg-player-reject-title").Replace("{Player Name}", Player.GetName((int)message.Params[0], true));
                    message.FullText = Translation.GetText("string-msg-player-reject-1").Replace("{Club Name}", Club.GetName((int)message.Params[2])).Replace("{Player Name}", Player.GetName((int)message.Params[0], true));
                    // Codes 7, 8, 9 and 0x16 have their own sentences, and every other code uses
                    // reason text 4, so a reason paragraph is always added.
                    switch (((int)message.Params[3])) {
                        case 7:
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-player-reject-reason-1");
                            break;

                        case 8:
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-player-reject-reason-2");
                            break;

                        case 9:
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-player-reject-reason-3");
                            break;

                        case 0x16:
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-player-reject-reason-5");
                            break;

                        default:
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-player-reject-reason-4");
                            break;
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 1:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        // New appointment. Params: 0 the club, 1 an amount. The title names the
                        // manager from ManagerData.GetName(0).
                        message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-new-appt-title"), new Dictionary<string, string> {
                            { "Manager Name", ManagerData.GetName(0) },
                            { "Club Name", Club.GetName((int)message.Params[0]) }
                        });
                        // FullText is empty on entry, so this concatenation makes the body start
                        // with two line breaks. The Chairman Name placeholder is filled with an
                        // empty string.
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-new-appt-1-1"), new Dictionary<string, string> {
                            { "Club Name", Club.GetLink((int)message.Params[0]) },
                            { "Chairman Name", string.Empty },
                            { "Amount", Helpers.GetValueText(Convert.ToDouble(message.Params[1]), true) }
                        });
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-new-appt-1-2"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) } });
                    }
                    message.InfoBoxType = 1;
                    // The info box shows the user's managed club rather than Params[0].
                    message.InfoBoxID1 = managedClubs[Game.instance.g_currUser].ClubID;
                    break;

                case 0x10:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        // Season ticket income. Params: 0 the club, 1 the amount. Only SubType 0
                        // has text.
                        message.Text = Translation.GetText("string-msg-season-ticket-money-title");
                        message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-season-ticket-money-1-1"), new Dictionary<string, string> {
                            { "Club Name", Club.GetLink((int)message.Params[0]) },
                            { "Amount", Helpers.GetValueText(Convert.ToDouble(message.Params[1]), true) }
                        });
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.GetText("string-msg-season-ticket-money-1-2");
                    }
                    message.InfoBoxID1 = clubID;
                    message.InfoBoxType = 1;
                    break;

                case 0x15:
                    message.Text = Translation.GetText("string-randev-title-board");
                    // Params[0] is cast straight to string, so it must be a string or null. A null
                    // would leave FullText null.
                    message.FullText = (string)message.Params[0];
                    message.InfoBoxType = 5;
                    break;

                case 2:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                        Helpers.NotFullyPorted();
                    }
                    // The stored SubType picks one of two parallel text sets, whose keys end in -1
                    // and -2. Any other SubType sets neither Text nor FullText.
                    switch (message.SubType) {
                        case 0:
                            message.Text = Translation.GetText("string-msg-expectations-title");
                            // Board expectations. Params[0] is a target level: 1 and 2 share the
                            // challenge wording, 3 to 5 each have their own, and any other value
                            // leaves FullText empty.
                            switch (((int)message.Params[0])) {
                                case 1:
                                case 2:
                                    message.FullText = Translation.GetText("string-msg-expectations-title-challenge-1");
                                    break;

                                case 3:
                                    message.FullText = Translation.GetText("string-msg-expectations-top-half-table-1");
                                    break;

                                case 4:
                                    message.FullText = Translation.GetText("string-msg-expectations-avoid-relegation-1");
                                    break;

                                case 5:
                                    message.FullText = Translation.GetText("string-msg-expectations-promoted-1");
                                    break;
                            }
                            break;

                        case 1:
                            message.Text = Translation.GetText("string-msg-expectations-title");
                            switch (((int)message.Params[0])) {
                                case 1:
                                case 2:
                                    message.FullText = Translation.GetText("string-msg-expectations-title-challenge-2");
                                    break;

                                case 3:
                                    message.FullText = Translation.GetText("string-msg-expectations-top-half-table-2");
                                    break;

                                case 4:
                                    message.FullText = Translation.GetText("string-msg-expectations-avoid-relegation-2");
                                    break;

                                case 5:
                                    message.FullText = Translation.GetText("string-msg-expectations-promoted-2");
                                    break;
                            }
                            break;
                    }
                    break;

                case 300:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        message.Text = Translation.GetText("string-msg-scouts-unused-title");
                        message.FullText = Translation.GetText("string-msg-scouts-unused-message");
                        // Only SubType 0 produces text, and it also sets the label of the
                        // message's button.
                        message.ButtonText = Translation.GetText("string-msg-visit-scouting-network-button-text");
                    }
                    break;

                case 0xdb:
                    if (message.SubType == -1) {
                        // Retirement advice. Params: 0 the player, 1 the club whose association is
                        // passed to the newspaper lookup. Both variants share one body key and
                        // differ in title and closing advice.
                        message.SubType = Game.instance.Random.GetRand(1);
                    }
                    switch (message.SubType) {
                        case 0:
                            message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-retire-player-title-1"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[0]) } });
                            // GetNewspaperName receives the association, the club, the message
                            // type, its date and the player, and returns the paper named in the
                            // body.
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-retire-player-1"), new Dictionary<string, string> {
                                { "Newspaper", GetNewspaperName(Club.GetAssociationID((int)message.Params[1]), (int)message.Params[1], message.Type, message.Date, (int)message.Params[0]) },
                                { "Player Name", Player.GetLink((int)message.Params[0], false) }
                            });
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.GetText("string-msg-retire-player-advice-1");
                            break;

                        case 1:
                            message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-retire-player-title-2"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[0]) } });
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-retire-player-1"), new Dictionary<string, string> {
                                { "Newspaper", GetNewspaperName(Club.GetAssociationID((int)message.Params[1]), (int)message.Params[1], message.Type, message.Date, (int)message.Params[0]) },
                                { "Player Name", Player.GetLink((int)message.Params[0], false) }
                            });
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.GetText("string-msg-retire-player-advice-2");
                            break;
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0x1fa:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    // Cup won by another club. Params: 0 the winner, 1 the other finalist, 4 the
                    // stadium; getCompetitionName gets Params[3] then Params[2]. The title's key
                    // is Club1Name, without spaces, unlike Club Name 1 in the body.
                    message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-cup-win-otherteam-title"), new Dictionary<string, string> { { "Club1Name", Club.GetName((int)message.Params[0]) }, { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[3], (int)message.Params[2]) } });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-cup-win-otherteam"), new Dictionary<string, string> { { "Club Name 1", Club.GetName((int)message.Params[0]) }, { "Club Name 2", Club.GetName((int)message.Params[1]) }, { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[3], (int)message.Params[2]) }, { "Stadium Name", StadiumData.GetName((int)message.Params[4]) } });
                    break;

                case 0x12f:
                    // Scout search started. Params: 0 a ListInt of country ids, 2 the scout index
                    // into g_Scouts; Params[1] is not read.
                    ListInt countryIDs = (ListInt)message.Params[0];
                    scoutID = (int)message.Params[2];
                    scout = Game.instance.g_Scouts[scoutID];
                    string countries = string.Empty;
                    // Builds a comma list with no separator after the last item: two countries A
                    // and B give "A, B". An empty list gives an empty string.
                    for (int countryIndex = 0; countryIndex < countryIDs.Count(); countryIndex++) {
                        countries = countries + CountryData.GetName(countryIDs[countryIndex]);
                        countries = countries + ((countryIndex < (countryIDs.Count() - 1)) ? ", " : string.Empty);
                    }
                    message.Text = Translation.GetText("msg-scout-search-begins");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-scout-search-has-begun"), new Dictionary<string, string> {
                        { "Search Criteria", countries },
                        { "Name", scout.GetName() }
                    });
                    break;

                case 0x133:
                    // Player scouting started. Params: 0 a ListInt of player ids, 1 the scout
                    // index. Names are joined with a bare comma and no space, unlike the country
                    // list above.
                    ListInt playerIDList = (ListInt)message.Params[0];
                    scoutID = (int)message.Params[1];
                    scout = Game.instance.g_Scouts[scoutID];
                    message.Text = Translation.GetText("msg-scout-search-begins");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-scout-player-has-begun"), new Dictionary<string, string> {
                        { "Player Name", string.Join(",", (from id in playerIDList.List select Player.GetName(id, true)).ToArray<string>()) },
                        { "Name", scout.GetName() }
                    });
                    break;

                case 0x2c3:
                    // Reads no parameters; the club named is the current user's.
                    int userClubID = Game.instance.ManagedClub[Game.instance.g_currUser].ClubID;
                    message.Text = Translation.GetText("stadium-upgrade-finished");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-stadium-expansion-completion"), new Dictionary<string, string> { { "Club Name", Club.GetName(userClubID) } });
                    break;

                case 0x131:
                    // Params[0] is the scout index whose name fills the cancelled-search text.
                    scout = Game.instance.g_Scouts[(int)message.Params[0]];
                    message.Text = Translation.GetText("msg-scout-recalled");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-scout-search-cancelled"), new Dictionary<string, string> { { "Name", scout.GetName() } });
                    break;

                case 0x130:
                    scout = Game.instance.g_Scouts[(int)message.Params[0]];
                    // Params: 0 the scout index, 1 the search id string. The id is turned into an
                    // index into g_ScoutingSearch through Scout.FindScoutReportById.
                    string searchid = (string)message.Params[1];
                    int searchIndex = Scout.FindScoutReportById(searchid);
                    ScoutSearch search = Game.instance.g_ScoutingSearch[searchIndex];
                    // Search type 0 names the player in search.id[0]. Other types report how many
                    // results were found, or use the no-matches text when results is empty. All
                    // three paths share the completed title.
                    if (search.type == 0) {
                        message.Text = Translation.GetText("msg-scout-search-completed");
                        message.FullText = Translation.TemplateReplace(Translation.GetText("msg-scout-player-search-has-completed"), new Dictionary<string, string> {
                            { "Name", scout.GetName() },
                            { "Scout Report", ScoutScreen.GetLink(search.searchid) },
                            { "Player Name", Player.GetName(search.id[0], false) }
                        });
                    } else {
                        if (search.results.Count > 0) {
                            message.Text = Translation.GetText("msg-scout-search-completed");
                            message.FullText = Translation.TemplateReplace(Translation.GetText("msg-scout-search-has-completed"), new Dictionary<string, string> {
                                { "Name", scout.GetName() },
                                { "Scout Report", ScoutScreen.GetLink(search.searchid) },
                                { "number", search.results.Count.ToString() }
                            });
                        } else {
                            message.Text = Translation.GetText("msg-scout-search-completed");
                            message.FullText = Translation.TemplateReplace(Translation.GetText("msg-scout-search-no-matches"), new Dictionary<string, string> { { "Scout", scout.GetName() } });
                        }
                    }
                    // Info box type 10 is set without an id.
                    message.InfoBoxType = 10;
                    break;

                case 0x267:
                    // Training improvement. Params[0] is a ListInt of player ids, and each id
                    // becomes a profile link in a freshly created playerLinks list.
                    playerIDs = ((ListInt)message.Params[0]).List;
                    count = playerIDs.Count;
                    playerLinks = new List<string>();
                    for (int playerIndex = 0; playerIndex < playerIDs.Count; playerIndex++) {
                        player = playerIDs[playerIndex];
                        playerLinks.Add(Player.GetProfileLink(player));
                    }
                    message.Text = Translation.GetText("randev-title-training-ground");
                    // With several players, the multi text is followed by the player-list text for
                    // that count, and each link fills Player Name k. Three players use the key
                    // player-list-3 and fill Player Name 1, 2 and 3.
                    if (count > 1) {
                        optionText = Translation.GetText("training-improved-multi");
                        optionText = optionText + " " + Translation.GetText("player-list-" + count);
                        for (int linkIndex = 0; linkIndex < playerLinks.Count; linkIndex++) {
                            playerLink = playerLinks[linkIndex];
                            optionText = Translation.TemplateReplace(optionText, new Dictionary<string, string>() { { "Player Name " + (linkIndex + 1).ToString(), playerLink } });
                        }
                    } else if (count == 1) {
                        optionText = Translation.GetText("training-improved");
                        optionText = Translation.TemplateReplace(optionText, new Dictionary<string, string> { { "Player Name 1", playerLinks[0] } });
                    } else {
                        int rand = Game.instance.Random.GetRand(10);
                        int keyPlayer = Player.GetKeyPlayer();
                        playerLinks.Add(Player.GetProfileLink(keyPlayer));
                        optionText = Translation.GetText("training-improved");
                        optionText = Translation.TemplateReplace(optionText, new Dictionary<string, string> { { "Player Name 1", playerLinks[0] } });
                    }
                    // The last TemplateReplace offers the finished text for a text placeholder,
                    // and the result becomes the body.
                    fullText = Translation.TemplateReplace(optionText, new Dictionary<string, string> { { "text", optionText } });
                    message.FullText = fullText;
                    break;

                case 0x268:
                    // Worse training results. The steps match the improvement branch above but use
                    // the worse keys.
                    playerIDs = ((ListInt)message.Params[0]).List;
                    count = playerIDs.Count;
                    playerLinks = new List<string>();
                    for (int playerIndex = 0; playerIndex < playerIDs.Count; playerIndex++) {
                        player = playerIDs[playerIndex];
                        playerLinks.Add(Player.GetProfileLink(player));
                    }
                    message.Text = Translation.GetText("randev-title-training-ground");
                    if (count > 1) {
                        optionText = Translation.GetText("training-worse-multi");
                        optionText = optionText + " " + Translation.GetText("player-list-" + count);
                        for (int linkIndex = 0; linkIndex < playerLinks.Count; linkIndex++) {
                            playerLink = playerLinks[linkIndex];
                            optionText = Translation.TemplateReplace(optionText, new Dictionary<string, string>() { { "Player Name " + (linkIndex + 1).ToString(), playerLink } });
                        }
                    } else if (count == 1) {
                        optionText = Translation.GetText("training-worse");
                        optionText = Translation.TemplateReplace(optionText, new Dictionary<string, string> { { "Player Name 1", playerLinks[0] } });
                    } else {
                        // An empty list again falls back to the key player from
                        // Player.GetKeyPlayer.
                        int keyPlayer = Player.GetKeyPlayer();
                        playerLinks.Add(Player.GetProfileLink(keyPlayer));
                        optionText = Translation.GetText("training-worse");
                        optionText = Translation.TemplateReplace(optionText, new Dictionary<string, string> { { "Player Name 1", playerLinks[0] } });
                    }
                    fullText = Translation.TemplateReplace(optionText, new Dictionary<string, string> { { "text", optionText } });
                    message.FullText = fullText;
                    break;

                case 0x191:
                    message.Text = Translation.GetText("string-msg-chairman-news");
                    // Chairman investment. Params: 0 the amount, 1 the club. FullText is empty on
                    // entry, so the body starts with two line breaks.
                    message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-chairman-invests-1"), new Dictionary<string, string> {
                        { "Amount", Helpers.GetValueText(Convert.ToDouble(message.Params[0]), true) },
                        { "Club From Name", Club.GetLink((int)message.Params[1]) }
                    });
                    break;

                case 806:
                    // The same investment text as the branch above, but produced only when SubType
                    // is 0.
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        message.Text = Translation.GetText("string-msg-chairman-news");
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-chairman-invests-1"), new Dictionary<string, string> {
                            { "Amount", Helpers.GetValueText(Convert.ToDouble(message.Params[0]), true) },
                            { "Club From Name", Club.GetLink((int)message.Params[1]) }
                        });
                    }
                    break;

                case 800:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        message.Text = Translation.GetText("string-msg-comps-news");
                        // Promotion news for the club in Params[0]. Like the other
                        // competition-news branches, the body starts with two line breaks.
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-comps-promoted"), new Dictionary<string, string> { { "Club", Club.GetLink((int)message.Params[0]) } });
                    }
                    break;

                case 0x321:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        message.Text = Translation.GetText("string-msg-comps-news");
                        // Relegation news for the club in Params[0].
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-comps-relegated"), new Dictionary<string, string> { { "Club", Club.GetLink((int)message.Params[0]) } });
                    }
                    break;

                case 0x322:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        message.Text = Translation.GetText("string-msg-comps-news");
                        // League title news. Params[0] is the club, and Params[1] indexes
                        // g_LeagueData directly, so it must be a valid index or the catch handles
                        // the failure.
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-comps-won-league"), new Dictionary<string, string> {
                            { "Club From Name", Club.GetLink((int)message.Params[0]) },
                            { "League Name", Game.instance.g_LeagueData[(int)message.Params[1]].Name }
                        });
                    }
                    // The info box and the Helpers.NotFullyPorted call run for every SubType.
                    message.InfoBoxType = 1;
                    message.InfoBoxID1 = (int)message.Params[0];
                    Helpers.NotFullyPorted();
                    break;

                case 0x323:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        // Only the title is set here, so FullText stays empty and the message is
                        // processed again on its next call.
                        message.Text = Translation.GetText("string-msg-comp-news");
                        Helpers.NotFullyPorted();
                    }
                    break;

                case 0xe1:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        // Transfer window open or closed. Params: 0 a bool for open, 1 a boxed
                        // DateTime, 2 a country id read only when open.
                        if ((bool)message.Params[0]) {
                            message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-window-open-title"), new Dictionary<string, string> { { "Nationality", CountryData.GetNationality((int)message.Params[2]) } });
                            // On the game's start date the opening text shows the window date from
                            // Params[1]; on later dates the get-funds text is used.
                            if (Game.instance.StartDate == message.Date) {
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-window-open-1"), new Dictionary<string, string> { { "Date", ((DateTime)message.Params[1]).ToString("dd/MM/yyyy") } });
                            } else {
                                message.FullText = Translation.GetText("string-msg-window-open-get-funds");
                                message.InfoBoxType = 5;
                            }
                        } else {
                            message.Text = Translation.GetText("string-msg-window-closed-title");
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-window-closed-1"), new Dictionary<string, string> { { "Date", ((DateTime)message.Params[1]).ToString("dd/MM/yyyy") } });
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.GetText("string-msg-window-closed-2");
                        }
                    }
                    // These two assignments run for every SubType and both window states.
                    message.InfoBoxID1 = clubID;
                    message.InfoBoxType = 1;
                    break;

                case 0x12:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        message.Text = Translation.GetText("string-msg-season-finished-title");
                        // Season end. Params: 0 the season id, cast to string; 1 the club; 2 its
                        // position, shown as an ordinal; 3 the prize amount; 4 a DateTime whose
                        // full month name is shown.
                        message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-season-finished-1"), new Dictionary<string, string> { { "Season ID", (string)message.Params[0] } });
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-season-finished-2"), new Dictionary<string, string> {
                            { "Club Name", Club.GetName((int)message.Params[1]) },
                            { "Position", Helpers.GetOrdinalString((int)message.Params[2]) },
                            { "Amount", Helpers.GetValueText(Convert.ToDouble(message.Params[3]), true) }
                        });
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-season-finished-3"), new Dictionary<string, string> { { "Month Name", Helpers.GetFullMonthName((DateTime)message.Params[4]) } });
                    }
                    break;

                case 0xed:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        message.Text = Translation.GetText("string-msg-window-opening-soon-title");
                        // Params[2] equal to 1 uses the get-funds wording and reads neither the
                        // country nor the date. Any other value needs Params[0] and Params[1].
                        if (((int)message.Params[2]) == 1) {
                            message.FullText = Translation.GetText("string-msg-window-opening-soon-get-funds");
                        } else {
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-window-opening-soon"), new Dictionary<string, string> { { "Nationality", CountryData.GetNationality((int)message.Params[0]) }, { "Date", ((DateTime)message.Params[1]).ToString("dd/MM/yyyy") } });
                        }
                    }
                    break;

                case 0x6b:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    // Training injury. Params: 0 the player, 1 the club, 2 days out, 4 the injury
                    // id; Params[3] is not read. The info box is set before the SubType check, so
                    // it is set for every SubType.
                    affectedPlayerID = (int)message.Params[0];
                    affectedClubID = (int)message.Params[1];
                    int daysOut = (int)message.Params[2];
                    int injuryID = (int)message.Params[4];
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = affectedPlayerID;
                    if (message.SubType == 0) {
                        message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-player-match-injury-training-title"), new Dictionary<string, string> { { "Player Name", Player.GetName(affectedPlayerID, true) } });
                        // The injury name is the translated first entry of
                        // InjuriesData.g_newInjuries for the id. A null table, a missing id or an
                        // empty entry gives "UNKNOWN INJURY" followed by the id.
                        message.FullText = Translation.TemplateReplace(Translation.GetText("msg-player-match-injury-training"), new Dictionary<string, string> { { "Player Name", Player.GetName(affectedPlayerID, true) }, { "Injury Name", ((InjuriesData.g_newInjuries != null) && (InjuriesData.g_newInjuries.ContainsKey(injuryID) && (InjuriesData.g_newInjuries[injuryID].Length > 0))) ? Translation.GetText(InjuriesData.g_newInjuries[injuryID][0]) : ("UNKNOWN INJURY " + injuryID) } });
                        // Under 7 days, the day count is quoted. Otherwise days/7 is rounded: 7 to
                        // 10 days round to 1 and give the one-week text, while 11 days give 1.57,
                        // which rounds to 2 weeks.
                        if (daysOut < 7) {
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-player-match-injury-less7"), new Dictionary<string, string> { { "Number", daysOut.ToString() } });
                        } else if (Math.Round(daysOut / 7d) <= 1.0) {
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-player-match-injury-7");
                        } else {
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-player-match-injury-more7"), new Dictionary<string, string> { { "Number", Math.Round(daysOut / 7d).ToString() } });
                        }
                    }
                    break;

                case 0x69:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    // Match injury. The layout and duration rules match the training injury branch
                    // above.
                    affectedPlayerID = (int)message.Params[0];
                    affectedClubID = (int)message.Params[1];
                    daysOut = (int)message.Params[2];
                    injuryID = (int)message.Params[4];
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = affectedPlayerID;
                    if (message.SubType == 0) {
                        message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-player-match-injury-title"), new Dictionary<string, string> { { "Player Name", Player.GetName(affectedPlayerID, true) } });
                        // Opponent Club Name is filled from Params[1], the same id held in
                        // affectedClubID.
                        message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-player-match-injury-1"), new Dictionary<string, string> { { "Player Name", Player.GetName(affectedPlayerID, true) }, { "Injury Name", ((InjuriesData.g_newInjuries != null) && (InjuriesData.g_newInjuries.ContainsKey(injuryID) && (InjuriesData.g_newInjuries[injuryID].Length > 0))) ? Translation.GetText(InjuriesData.g_newInjuries[injuryID][0]) : ("UNKNOWN INJURY " + injuryID) }, { "Opponent Club Name", Club.GetName(affectedClubID) } });
                        if (daysOut < 7) {
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-player-match-injury-less7"), new Dictionary<string, string> { { "Number", daysOut.ToString() } });
                        } else if (Math.Round(daysOut / 7d) <= 1.0) {
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-player-match-injury-7");
                        } else {
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-player-match-injury-more7"), new Dictionary<string, string> { { "Number", Math.Round(daysOut / 7d).ToString() } });
                        }
                    }
                    break;

                case 0x29e:
                    // Question about a player. Params: 0 the player, 1 a club id kept in clubID1
                    // but not used in the text.
                    player = (int)message.Params[0];
                    name = Player.GetProfileLink(player);
                    clubID1 = (int)message.Params[1];
                    message.Text = Translation.GetText("randev-title-about-player");
                    onTransferList = false;
                    // onTransferList decides whether the last of the six answers is offered.
                    if (Transfers.IsPlayerOnTransferList(player, true)) {
                        onTransferList = true;
                    }
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-PD-IT-1");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", name } });
                    fullText = bodyText;
                    bodyText = Translation.GetText("randev-PD-FUQ-0");
                    fullText = fullText + " " + bodyText;
                    responses = new List<RandEvResponse>();
                    // Six fixed answers, randev-PD-RO-0 to -5, each translated at once and given
                    // an empty list.
                    responseCount = 6;
                    for (int responseIndex = 0; responseIndex < responseCount; responseIndex++) {
                        responses.Add(new RandEvResponse(Translation.GetText("randev-PD-RO-" + responseIndex), new List<int>()));
                    }
                    optionsHtml = string.Empty;
                    responseText = string.Empty;
                    message.questions = new List<QuestionDetails>();
                    // One QuestionDetails is built per answer. When the player is on the transfer
                    // list, index 5 is skipped, leaving five entries numbered 0 to 4.
                    for (int optionIndex = 0; optionIndex < responses.Count; optionIndex++) {
                        details = new QuestionDetails();
                        if ((optionIndex == (responses.Count - 1)) && onTransferList) {
                            continue;
                        }
                        response = responses[optionIndex];
                        checkedAttr = string.Empty;
                        // Only the first answer gets the checked attribute, so it is preselected.
                        if (optionIndex == 0) {
                            checkedAttr = "checked=\"checked\"";
                        }
                        paramsString = GetParamsAsString(message.Params);
                        // The option value joins the index, the params string, the type number and
                        // questionType with "-". questionType is empty here, so the value ends
                        // with a dash.
                        arguments = new string[] { optionIndex.ToString(), paramsString, msgType.ToString(), questionType };
                        // stringID already holds translated text, so only the Player Name
                        // placeholder is filled here.
                        responseText = response.stringID;
                        responseText = Translation.TemplateReplace(responseText, new Dictionary<string, string> { { "Player Name", name } });
                        optionsHtml += Translation.TemplateReplace(optionTemplate, new Dictionary<string, string> {
                            { "name", "message-opt" },
                            { "value", string.Join("-", arguments) },
                            { "text", responseText },
                            { "checked", checkedAttr }
                        });
                        // Each entry stores the answer text together with the params string, the
                        // message type and questionType.
                        details.text = responseText;
                        details.i = optionIndex;
                        details.msgID = paramsString;
                        details.msgType = msgType.ToString();
                        details.qType = questionType;
                        message.questions.Add(details);
                    }
                    message.FullText = fullText;
                    // No response is required, but the message is flagged Important.
                    message.ResponseRequired = false;
                    message.Important = true;
                    break;

                case 0x2a5:
                    // Short coach notice about the player in Params[0], naming the manager from
                    // ManagerData.GetName(0). The next five branches follow the same steps with
                    // other FUMIAIE texts and titles.
                    player = (int)message.Params[0];
                    name = Player.GetProfileLink(player);
                    managerName = ManagerData.GetName(0);
                    message.Text = Translation.GetText("randev-title-coaches");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("randev-PD-FUMIAIE-6"), new Dictionary<string, string> { { "Player Name", name }, { "Manager Name 1", managerName } });
                    message.Important = true;
                    break;

                case 0x2a6:
                    player = (int)message.Params[0];
                    name = Player.GetProfileLink(player);
                    managerName = ManagerData.GetName(0);
                    message.Text = Translation.GetText("randev-title-player");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("randev-PD-FUMIAIE-7"), new Dictionary<string, string> { { "Player Name", name }, { "Manager Name 1", managerName } });
                    message.Important = true;
                    break;

                case 0x2a7:
                    player = (int)message.Params[0];
                    name = Player.GetProfileLink(player);
                    managerName = ManagerData.GetName(0);
                    message.Text = Translation.GetText("randev-title-player");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("randev-PD-FUMIAIE-8"), new Dictionary<string, string> { { "Player Name", name }, { "Manager Name 1", managerName } });
                    message.Important = true;
                    break;

                case 680:
                    player = (int)message.Params[0];
                    name = Player.GetProfileLink(player);
                    managerName = ManagerData.GetName(0);
                    message.Text = Translation.GetText("randev-title-player");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("randev-PD-FUMIAIE-9"), new Dictionary<string, string> { { "Player Name", name }, { "Manager Name 1", managerName } });
                    message.Important = true;
                    break;

                case 0x2a9:
                    player = (int)message.Params[0];
                    name = Player.GetProfileLink(player);
                    managerName = ManagerData.GetName(0);
                    message.Text = Translation.GetText("randev-title-player");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("randev-PD-FUMIAIE-10"), new Dictionary<string, string> { { "Player Name", name }, { "Manager Name 1", managerName } });
                    message.Important = true;
                    break;

                case 0x2aa:
                    player = (int)message.Params[0];
                    name = Player.GetProfileLink(player);
                    managerName = ManagerData.GetName(0);
                    message.Text = Translation.GetText("randev-title-player");
                    message.FullText = Translation.TemplateReplace(Translation.GetText("randev-PD-FUMIAIE-11"), new Dictionary<string, string> { { "Player Name", name }, { "Manager Name 1", managerName } });
                    message.Important = true;
                    break;

                case 669:
                    // The same question as the branch for 0x29e, but ids are read with
                    // Convert.ToInt32, so any numeric boxed type works, and the opening text is
                    // randev-PD-IT-0.
                    player = Convert.ToInt32(message.Params[0]);
                    name = Player.GetProfileLink(player);
                    clubID1 = Convert.ToInt32(message.Params[1]);
                    message.Text = Translation.GetText("randev-title-coaches");
                    onTransferList = false;
                    if (Transfers.IsPlayerOnTransferList(player, true)) {
                        onTransferList = true;
                    }
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-PD-IT-0");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", name } });
                    fullText = bodyText;
                    bodyText = Translation.GetText("randev-PD-FUQ-0");
                    fullText = fullText + " " + bodyText;
                    responses = new List<RandEvResponse>();
                    responseCount = 6;
                    for (int responseIndex = 0; responseIndex < responseCount; responseIndex++) {
                        responses.Add(new RandEvResponse(Translation.GetText("randev-PD-RO-" + responseIndex), new List<int>()));
                    }
                    optionsHtml = string.Empty;
                    responseText = string.Empty;
                    message.questions = new List<QuestionDetails>();
                    for (int optionIndex = 0; optionIndex < responses.Count; optionIndex++) {
                        details = new QuestionDetails();
                        // As in the earlier question, a listed player loses the sixth answer.
                        if ((optionIndex == (responses.Count - 1)) && onTransferList) {
                            continue;
                        }
                        response = responses[optionIndex];
                        checkedAttr = string.Empty;
                        if (optionIndex == 0) {
                            checkedAttr = "checked=\"checked\"";
                        }
                        paramsString = GetParamsAsString(message.Params);
                        arguments = new string[] { optionIndex.ToString(), paramsString, msgType.ToString(), questionType };
                        responseText = response.stringID;
                        responseText = Translation.TemplateReplace(responseText, new Dictionary<string, string> { { "Player Name", name } });
                        optionsHtml += Translation.TemplateReplace(optionTemplate, new Dictionary<string, string> {
                            { "name", "message-opt" },
                            { "value", string.Join("-", arguments) },
                            { "text", responseText },
                            { "checked", checkedAttr }
                        });
                        details.text = responseText;
                        details.i = optionIndex;
                        details.msgID = paramsString;
                        details.msgType = msgType.ToString();
                        details.qType = questionType;
                        message.questions.Add(details);
                    }
                    message.FullText = fullText;
                    message.ResponseRequired = false;
                    message.Important = true;
                    break;

                case 671:
                    // The manager is found from the current user's club through Club.GetManagerID,
                    // not with ManagerData.GetName(0). Player Name and Manager Name 1 are then
                    // filled one after the other.
                    player = Convert.ToInt32(message.Params[0]);
                    name = Player.GetProfileLink(player);
                    managerID = Club.GetManagerID(Game.GetCurrentUserClubID());
                    managerName = ManagerData.GetName(managerID);
                    message.Text = Translation.GetText("randev-title-coaches");
                    bodyText = Translation.GetText("randev-PD-FUMIAIE-0");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", name } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name 1", managerName } });
                    fullText = bodyText;
                    message.FullText = fullText;
                    message.Important = true;
                    // Info box type 2 with the player id; the next four branches end the same way.
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    break;

                case 672:
                    player = Convert.ToInt32(message.Params[0]);
                    name = Player.GetProfileLink(player);
                    managerID = Club.GetManagerID(Game.GetCurrentUserClubID());
                    managerName = ManagerData.GetName(managerID);
                    message.Text = Translation.GetText("randev-title-player");
                    bodyText = Translation.GetText("randev-PD-FUMIAIE-1");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", name } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name 1", managerName } });
                    fullText = bodyText;
                    message.FullText = fullText;
                    message.Important = true;
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    break;

                case 673:
                    player = Convert.ToInt32(message.Params[0]);
                    name = Player.GetProfileLink(player);
                    managerID = Club.GetManagerID(Game.GetCurrentUserClubID());
                    managerName = ManagerData.GetName(managerID);
                    message.Text = Translation.GetText("randev-title-player");
                    bodyText = Translation.GetText("randev-PD-FUMIAIE-2");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", name } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name 1", managerName } });
                    fullText = bodyText;
                    message.FullText = fullText;
                    message.Important = true;
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    break;

                case 674:
                    player = Convert.ToInt32(message.Params[0]);
                    name = Player.GetProfileLink(player);
                    managerID = Club.GetManagerID(Game.GetCurrentUserClubID());
                    managerName = ManagerData.GetName(managerID);
                    message.Text = Translation.GetText("randev-title-player");
                    bodyText = Translation.GetText("randev-PD-FUMIAIE-3");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", name } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name 1", managerName } });
                    fullText = bodyText;
                    message.FullText = fullText;
                    message.Important = true;
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    break;

                case 675:
                    player = Convert.ToInt32(message.Params[0]);
                    name = Player.GetProfileLink(player);
                    managerID = Club.GetManagerID(Game.GetCurrentUserClubID());
                    managerName = ManagerData.GetName(managerID);
                    message.Text = Translation.GetText("randev-title-player");
                    bodyText = Translation.GetText("randev-PD-FUMIAIE-4");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", name } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name 1", managerName } });
                    fullText = bodyText;
                    message.FullText = fullText;
                    message.Important = true;
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    break;

                case 676:
                    player = Convert.ToInt32(message.Params[0]);
                    // Uses the player's plain name instead of a profile link, and no manager is
                    // named.
                    name = Player.GetName(player, false);
                    message.Text = Translation.GetText("randev-title-player");
                    bodyText = Translation.GetText("randev-PD-FUMIAIE-5");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", name } });
                    fullText = bodyText;
                    message.FullText = fullText;
                    message.Important = true;
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    break;

                case 0x25b:
                    // Media question about a player, with five fixed answers. Only the first
                    // answer carries a non-empty list of ints.
                    player = (int)message.Params[0];
                    playerLinks.Add(Player.GetProfileLink(player));
                    message.Text = Translation.GetText("randev-title-media");
                    bodyText = Translation.GetText("randev-NS-IT-0");
                    // The intro and question texts are joined with no separator, so any spacing
                    // must come from the translations.
                    bodyText += Translation.GetText("randev-NS-FUQ-0");
                    string questionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", playerLinks[0] } });
                    responses = new List<RandEvResponse>();
                    responses.Add(new RandEvResponse(Translation.GetText("randev-NS-RO-0"), new List<int> { 6, 1, 4 }));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-NS-RO-1"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-NS-RO-2"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-NS-RO-3"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-NS-RO-4"), new List<int>()));
                    optionsHtml = string.Empty;
                    Translation.TemplateReplace(Translation.GetText("randev-message-resp-r"), new Dictionary<string, string>());
                    message.questions = new List<QuestionDetails>();
                    for (int optionIndex = 0; optionIndex < responses.Count; optionIndex++) {
                        details = new QuestionDetails();
                        response = responses[optionIndex];
                        checkedAttr = string.Empty;
                        if (optionIndex == 0) {
                            checkedAttr = "checked=\"checked\"";
                        }
                        paramsString = GetParamsAsString(message.Params);
                        // Each entry's text is the answer's stringID with the option placeholders
                        // filled. optionsHtml only holds the entry for the current pass.
                        optionsHtml = Translation.TemplateReplace(responses[optionIndex].stringID, new Dictionary<string, string> {
                            { "name", "message-opt" },
                            { "value", optionIndex.ToString() + "-" + paramsString + "-" + msgType },
                            { "text", Translation.GetText(response.stringID) },
                            { "checked", checkedAttr }
                        });
                        details.text = optionsHtml;
                        details.i = optionIndex;
                        details.msgID = paramsString;
                        details.msgType = msgType.ToString();
                        details.qType = questionType;
                        message.questions.Add(details);
                    }
                    // The body is the question text; the answer choices are in message.questions,
                    // not in FullText.
                    message.FullText = questionText;
                    message.ResponseRequired = false;
                    message.Important = true;
                    break;

                case 600:
                    player = (int)message.Params[0];
                    playerLinks.Add(Player.GetProfileLink(player));
                    bodyText = Translation.GetText("randev-title-media");
                    // The media title is run through TemplateReplace with the player link, so a
                    // title with a Player Name placeholder shows it.
                    message.Text = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", playerLinks[0] } });
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-NS-IT-0");
                    bodyText += Translation.GetText("randev-NS-FUQ-3");
                    // The body is the intro text joined directly to question 3, with the player
                    // link filled in.
                    fullText = fullText + Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", playerLinks[0] } });
                    responses = new List<RandEvResponse>();
                    // Answers 10 to 14 belong to this question; again only the first carries the
                    // list of ints.
                    responses.Add(new RandEvResponse(Translation.GetText("randev-NS-RO-10"), new List<int> { 6, 1, 4 }));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-NS-RO-11"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-NS-RO-12"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-NS-RO-13"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-NS-RO-14"), new List<int>()));
                    optionsHtml = string.Empty;
                    message.questions = new List<QuestionDetails>();
                    for (int optionIndex = 0; optionIndex < responses.Count; optionIndex++) {
                        details = new QuestionDetails();
                        response = responses[optionIndex];
                        checkedAttr = string.Empty;
                        if (optionIndex == 0) {
                            checkedAttr = "checked=\"checked\"";
                        }
                        paramsString = GetParamsAsString(message.Params);
                        optionsHtml = Translation.TemplateReplace(responses[optionIndex].stringID, new Dictionary<string, string> {
                            { "name", "message-opt" },
                            { "value", optionIndex.ToString() + "-" + paramsString + "-" + msgType },
                            { "text", Translation.GetText(response.stringID) },
                            { "checked", checkedAttr }
                        });
                        details.text = optionsHtml;
                        details.i = optionIndex;
                        details.msgID = paramsString;
                        details.msgType = msgType.ToString();
                        details.qType = questionType;
                        message.questions.Add(details);
                    }
                    message.FullText = fullText;
                    message.ResponseRequired = false;
                    message.Important = true;
                    break;

                case 602:
                    player = (int)message.Params[0];
                    playerLinks.Add(Player.GetProfileLink(player));
                    message.Text = Translation.GetText("randev-title-board");
                    // Board note about the player in Params[0], with the info box on that player.
                    optionText = Translation.GetText("randev-NS-FUM1-board");
                    optionText = Translation.TemplateReplace(optionText, new Dictionary<string, string> { { "Player Name", playerLinks[0] } });
                    message.FullText = optionText;
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    message.Important = true;
                    break;

                case 0x264:
                    // Rivalry news. Params: 0 the other club, kept in clubID2; 1 the first club,
                    // kept in clubID1. Manager Name 1 is filled from ManagerData.GetName(0).
                    int clubID2 = (int)message.Params[0];
                    clubID1 = (int)message.Params[1];
                    string clubName1 = Club.GetName(clubID1);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    string clubName2 = Club.GetName(clubID2);
                    int managerID2 = Club.GetManagerID(clubID2);
                    string managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    optionText = Translation.GetText("randev-RTF-MUNMHF-4");
                    optionText = Translation.TemplateReplace(optionText, new Dictionary<string, string>() { { "Manager Name 1", managerName }, { "Club Name 1", clubName1 }, { "Club Name 2", clubName2 } });
                    fullText = optionText;
                    message.FullText = fullText;
                    message.InfoBoxType = 3;
                    // Info box type 3 puts clubID1, taken from Params[1], first.
                    message.InfoBoxID1 = clubID1;
                    message.InfoBoxID2 = clubID2;
                    message.Important = true;
                    break;

                case 0x265:
                    // Fans' reaction, with the same layout as the rivalry news branch above.
                    clubID2 = (int)message.Params[0];
                    clubID1 = (int)message.Params[1];
                    clubName1 = Club.GetName(clubID1);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    clubName2 = Club.GetName(clubID2);
                    message.Text = Translation.GetText("randev-title-fans");
                    optionText = Translation.GetText("randev-RTF-FUM1-0");
                    optionText = Translation.TemplateReplace(optionText, new Dictionary<string, string>() { { "Manager Name 1", managerName }, { "Club Name 1", clubName1 }, { "Club Name 2", clubName2 } });
                    message.FullText = optionText;
                    message.InfoBoxType = 3;
                    message.InfoBoxID1 = clubID1;
                    message.InfoBoxID2 = clubID2;
                    message.Important = true;
                    break;

                case 604:
                    // Media question about a rival club. Params: 1 the first club, 0 the one named
                    // in the question.
                    clubID1 = (int)message.Params[1];
                    clubID2 = (int)message.Params[0];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-media");
                    fullText = string.Empty;
                    // The intro line ends with a space so the question can follow it directly.
                    fullText = fullText + Translation.GetText("randev-RTF-IT-0") + " ";
                    bodyText = Translation.GetText("randev-RTF-FUQ-0");
                    questionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName2 } });
                    fullText += questionText;
                    responses = new List<RandEvResponse>();
                    // Answers RTF-RO-0 to -4; only the first has a non-empty list.
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-0"), new List<int> { 6, 1, 4 }));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-1"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-2"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-3"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-4"), new List<int>()));
                    optionsHtml = string.Empty;
                    message.questions = new List<QuestionDetails>();
                    for (int optionIndex = 0; optionIndex < responses.Count; optionIndex++) {
                        details = new QuestionDetails();
                        response = responses[optionIndex];
                        checkedAttr = string.Empty;
                        if (optionIndex == 0) {
                            checkedAttr = "checked=\"checked\"";
                        }
                        paramsString = GetParamsAsString(message.Params);
                        optionsHtml = Translation.TemplateReplace(responses[optionIndex].stringID, new Dictionary<string, string> {
                            { "name", "message-opt" },
                            { "value", optionIndex.ToString() + "-" + paramsString + "-" + msgType },
                            { "text", Translation.GetText(response.stringID) },
                            { "checked", checkedAttr }
                        });
                        details.text = optionsHtml;
                        details.i = optionIndex;
                        details.msgID = paramsString;
                        details.msgType = msgType.ToString();
                        details.qType = questionType;
                        message.questions.Add(details);
                    }
                    message.FullText = fullText;
                    message.ResponseRequired = false;
                    message.InfoBoxType = 3;
                    message.InfoBoxID1 = clubID1;
                    message.InfoBoxID2 = clubID2;
                    message.Important = true;
                    break;

                case 0x269:
                    // Rivalry news where the three placeholders are filled by separate
                    // TemplateReplace calls; their keys differ, so the order does not matter.
                    clubID1 = (int)message.Params[1];
                    clubID2 = (int)message.Params[0];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    bodyText = Translation.GetText("randev-RTF-MUNMHF-8");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 1", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name 1", managerName } });
                    fullText = optionText;
                    message.FullText = optionText;
                    message.InfoBoxType = 3;
                    message.InfoBoxID1 = clubID1;
                    message.InfoBoxID2 = clubID2;
                    message.Important = true;
                    break;

                case 605:
                    // Media question naming the rival club and its manager. Params: 1 the first
                    // club, 0 the rival, whose manager comes from GetManagerID.
                    clubID1 = (int)message.Params[1];
                    clubID2 = (int)message.Params[0];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-media");
                    fullText = string.Empty;
                    fullText = fullText + Translation.GetText("randev-RTF-IT-0") + " ";
                    bodyText = Translation.GetText("randev-RTF-FUQ-1");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName2 } });
                    fullText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName2 } });
                    responses = new List<RandEvResponse>();
                    // Answers RTF-RO-5 to -9 belong to this question.
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-5"), new List<int> { 6, 1, 4 }));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-6"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-7"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-8"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-9"), new List<int>()));
                    optionsHtml = string.Empty;
                    message.questions = new List<QuestionDetails>();
                    for (int optionIndex = 0; optionIndex < responses.Count; optionIndex++) {
                        details = new QuestionDetails();
                        response = responses[optionIndex];
                        checkedAttr = string.Empty;
                        if (optionIndex == 0) {
                            checkedAttr = "checked=\"checked\"";
                        }
                        paramsString = GetParamsAsString(message.Params);
                        optionsHtml = Translation.TemplateReplace(responses[optionIndex].stringID, new Dictionary<string, string> {
                            { "name", "message-opt" },
                            { "value", optionIndex.ToString() + "-" + paramsString + "-" + msgType },
                            { "text", Translation.GetText(response.stringID) },
                            { "checked", checkedAttr }
                        });
                        details.text = optionsHtml;
                        details.i = optionIndex;
                        details.msgID = paramsString;
                        details.msgType = msgType.ToString();
                        details.qType = questionType;
                        message.questions.Add(details);
                    }
                    message.FullText = fullText;
                    message.ResponseRequired = false;
                    message.InfoBoxType = 3;
                    message.InfoBoxID1 = clubID1;
                    message.InfoBoxID2 = clubID2;
                    message.Important = true;
                    break;

                case 606:
                    // Media question with the same layout as the previous one, using question 2
                    // and answers 10 to 14.
                    clubID1 = (int)message.Params[1];
                    clubID2 = (int)message.Params[0];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-media");
                    fullText = string.Empty;
                    fullText = fullText + Translation.GetText("randev-RTF-IT-0") + " ";
                    bodyText = Translation.GetText("randev-RTF-FUQ-2");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName2 } });
                    fullText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName2 } });
                    responses = new List<RandEvResponse>();
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-10"), new List<int> { 6, 1, 4 }));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-11"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-12"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-13"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-14"), new List<int>()));
                    optionsHtml = string.Empty;
                    message.questions = new List<QuestionDetails>();
                    for (int optionIndex = 0; optionIndex < responses.Count; optionIndex++) {
                        details = new QuestionDetails();
                        response = responses[optionIndex];
                        checkedAttr = string.Empty;
                        if (optionIndex == 0) {
                            checkedAttr = "checked=\"checked\"";
                        }
                        paramsString = GetParamsAsString(message.Params);
                        optionsHtml = Translation.TemplateReplace(responses[optionIndex].stringID, new Dictionary<string, string> {
                            { "name", "message-opt" },
                            { "value", optionIndex.ToString() + "-" + paramsString + "-" + msgType },
                            { "text", Translation.GetText(response.stringID) },
                            { "checked", checkedAttr }
                        });
                        details.text = optionsHtml;
                        details.i = optionIndex;
                        details.msgID = paramsString;
                        details.msgType = msgType.ToString();
                        details.qType = questionType;
                        message.questions.Add(details);
                    }
                    message.FullText = fullText;
                    message.ResponseRequired = false;
                    message.InfoBoxType = 3;
                    message.InfoBoxID1 = clubID1;
                    message.InfoBoxID2 = clubID2;
                    message.Important = true;
                    break;

                case 619:
                    // Rivalry news from the user's side, with the manager name from
                    // ManagerData.GetName(0).
                    clubID1 = (int)message.Params[1];
                    clubID2 = (int)message.Params[0];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-MUNMHF-10");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 1", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name 1", managerName } });
                    message.FullText = optionText;
                    message.InfoBoxType = 3;
                    message.InfoBoxID1 = clubID1;
                    message.InfoBoxID2 = clubID2;
                    message.Important = true;
                    break;

                case 607:
                    // Media question about a player. Params: 1 the first club, 2 the player, 3 the
                    // other club; Params[0] is not read.
                    clubID1 = (int)message.Params[1];
                    int subjectPlayerID = (int)message.Params[2];
                    clubID2 = (int)message.Params[3];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    string subjectPlayerLink = Player.GetProfileLink(subjectPlayerID);
                    fullText = string.Empty;
                    fullText += Translation.GetText("randec-RTF-IT-0");
                    bodyText = Translation.GetText("randev-RTF-FUQ-3");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", subjectPlayerLink } });
                    fullText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName2 } });
                    responses = new List<RandEvResponse>();
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-15"), new List<int> { 6, 1, 4 }));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-16"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-17"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-18"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-19"), new List<int>()));
                    optionsHtml = string.Empty;
                    message.questions = new List<QuestionDetails>();
                    for (int optionIndex = 0; optionIndex < responses.Count; optionIndex++) {
                        details = new QuestionDetails();
                        response = responses[optionIndex];
                        checkedAttr = string.Empty;
                        if (optionIndex == 0) {
                            checkedAttr = "checked=\"checked\"";
                        }
                        paramsString = GetParamsAsString(message.Params);
                        // The option placeholders also include Player Name and Manager Name, so
                        // answer texts can name the player and the other club's manager.
                        optionsHtml = Translation.TemplateReplace(responses[optionIndex].stringID, new Dictionary<string, string> {
                            { "name", "message-opt" },
                            { "value", optionIndex.ToString() + "-" + paramsString + "-" + msgType },
                            { "text", Translation.GetText(response.stringID) },
                            { "checked", checkedAttr },
                            { "Player Name", subjectPlayerLink },
                            { "Manager Name", managerName2 }
                        });
                        details.text = optionsHtml;
                        details.i = optionIndex;
                        details.msgID = paramsString;
                        details.msgType = msgType.ToString();
                        details.qType = questionType;
                        message.questions.Add(details);
                    }
                    message.FullText = fullText;
                    message.ResponseRequired = false;
                    message.Important = true;
                    break;

                case 620:
                    // News about a player. Params: 1 the club, 2 the player.
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    string profileLink = Player.GetProfileLink(player);
                    clubName1 = Club.GetName(clubID1);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-MUNMHF-15");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    break;

                case 621:
                    // Player text. Params: 0 the other club, 1 the first club, 2 the player, whose
                    // link is added to playerLinks and read back at index 0.
                    clubID2 = (int)message.Params[0];
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    playerLinks.Add(Player.GetProfileLink(player));
                    clubName1 = Club.GetName(clubID1);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    clubName2 = Club.GetName(clubID2);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-player");
                    optionText = Translation.GetText("randev-RTF-FUM1-3");
                    optionText = Translation.TemplateReplace(optionText, new Dictionary<string, string>() { { "Manager Name 1", managerName }, { "Club Name 1", clubName1 }, { "Club Name 2", clubName2 }, { "Player Name", playerLinks[0] } });
                    message.FullText = optionText;
                    message.Important = true;
                    break;

                case 622:
                    // News about a player moving between clubs. Params: 1 the first club, 2 the
                    // player, 3 the other club.
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    profileLink = Player.GetProfileLink(player);
                    clubID2 = (int)message.Params[3];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-MUNMHF-17");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    break;

                case 608:
                    // Media question about a player. Params: 1 the first club, 2 the player, 3 the
                    // other club, whose manager is named.
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    clubID2 = (int)message.Params[3];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    name = Player.GetProfileLink(player);
                    message.Text = Translation.GetText("randev-title-media");
                    fullText = string.Empty;
                    fullText = fullText + Translation.GetText("randev-RTF-IT-0") + " ";
                    bodyText = Translation.GetText("randev-RTF-FUQ-4");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", name } });
                    fullText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName2 } });
                    responses = new List<RandEvResponse>();
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-20"), new List<int> { 6, 1, 4 }));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-21"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-22"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-23"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-24"), new List<int>()));
                    optionsHtml = string.Empty;
                    message.questions = new List<QuestionDetails>();
                    for (int optionIndex = 0; optionIndex < responses.Count; optionIndex++) {
                        details = new QuestionDetails();
                        response = responses[optionIndex];
                        checkedAttr = string.Empty;
                        if (optionIndex == 0) {
                            checkedAttr = "checked=\"checked\"";
                        }
                        paramsString = GetParamsAsString(message.Params);
                        // As in the 607 question, the player link and the other manager fill the
                        // answer placeholders.
                        optionsHtml = Translation.TemplateReplace(responses[optionIndex].stringID, new Dictionary<string, string> {
                            { "name", "message-opt" },
                            { "value", optionIndex.ToString() + "-" + paramsString + "-" + msgType },
                            { "text", Translation.GetText(response.stringID) },
                            { "checked", checkedAttr },
                            { "Player Name", name },
                            { "Manager Name", managerName2 }
                        });
                        details.text = optionsHtml;
                        details.i = optionIndex;
                        details.msgID = paramsString;
                        details.msgType = msgType.ToString();
                        details.qType = questionType;
                        message.questions.Add(details);
                    }
                    message.FullText = fullText;
                    message.ResponseRequired = false;
                    message.Important = true;
                    // The info box shows the player, unlike the other media questions.
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    break;

                case 624:
                    // News text with the layout 1 club, 2 player, 3 other club. The next six
                    // branches repeat these steps with other keys and titles.
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    profileLink = Player.GetProfileLink(player);
                    clubID2 = (int)message.Params[3];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-MUNMHF-20");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    // Club Name and Club Name 2 are filled separately, so a template can name both
                    // clubs.
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    break;

                case 625:
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    profileLink = Player.GetProfileLink(player);
                    clubID2 = (int)message.Params[3];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-MUNMHF-21");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    break;

                case 0x275:
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    profileLink = Player.GetProfileLink(player);
                    clubID2 = (int)message.Params[3];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-player");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-FUM1-6");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    break;

                case 626:
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    profileLink = Player.GetProfileLink(player);
                    clubID2 = (int)message.Params[3];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-MUNMHF-23");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    break;

                case 627:
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    profileLink = Player.GetProfileLink(player);
                    clubID2 = (int)message.Params[3];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-MUNMHF-24");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    break;

                case 631:
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    profileLink = Player.GetProfileLink(player);
                    clubID2 = (int)message.Params[3];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-player");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-FUM2-3");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    break;

                case 634:
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    profileLink = Player.GetProfileLink(player);
                    clubID2 = (int)message.Params[3];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-player");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-MUNMHFO-0");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = player;
                    break;

                case 609:
                    // Media question. Params: 0 the first club, 1 the other club, 2 the player.
                    clubID1 = (int)message.Params[0];
                    clubID2 = (int)message.Params[1];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    subjectPlayerID = (int)message.Params[2];
                    subjectPlayerLink = Player.GetProfileLink(subjectPlayerID);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-media");
                    fullText = string.Empty;
                    fullText = fullText + Translation.GetText("randev-RTF-IT-0") + " ";
                    bodyText = Translation.GetText("randev-RTF-FUQ-5");
                    questionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName2 } });
                    questionText = Translation.TemplateReplace(questionText, new Dictionary<string, string> { { "Player Name", subjectPlayerLink } });
                    responses = new List<RandEvResponse>();
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-25"), new List<int> { 6, 1, 4 }));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-26"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-27"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-28"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-29"), new List<int>()));
                    optionsHtml = string.Empty;
                    // This is the only branch that gives optionTemplate a value; it stays unused
                    // in the loop below, which fills stringID directly.
                    optionTemplate = Translation.TemplateReplace(Translation.GetText("randev-message-resp-r"), new Dictionary<string, string>());
                    message.questions = new List<QuestionDetails>();
                    for (int optionIndex = 0; optionIndex < responses.Count; optionIndex++) {
                        details = new QuestionDetails();
                        response = responses[optionIndex];
                        checkedAttr = string.Empty;
                        if (optionIndex == 0) {
                            checkedAttr = "checked=\"checked\"";
                        }
                        paramsString = GetParamsAsString(message.Params);
                        optionsHtml = Translation.TemplateReplace(responses[optionIndex].stringID, new Dictionary<string, string> {
                            { "name", "message-opt" },
                            { "value", optionIndex.ToString() + "-" + paramsString + "-" + msgType },
                            { "text", Translation.GetText(response.stringID) },
                            { "checked", checkedAttr },
                            { "Player Name", subjectPlayerLink },
                            { "Manager Name", managerName2 }
                        });
                        details.text = optionsHtml;
                        details.i = optionIndex;
                        details.msgID = paramsString;
                        details.msgType = msgType.ToString();
                        details.qType = questionType;
                        message.questions.Add(details);
                    }
                    // The body is the question text, with both the club and the player filled in.
                    message.FullText = questionText;
                    message.ResponseRequired = false;
                    message.Important = true;
                    break;

                case 636:
                    // News with the layout 0 the other club, 1 the first club, 2 the player; the
                    // club named is the other club.
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    profileLink = Player.GetProfileLink(player);
                    clubID2 = (int)message.Params[0];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-MUNMHF-25");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    break;

                case 0x27f:
                    // Player text where Manager Name comes from the first club's manager through
                    // GetManagerID.
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    profileLink = Player.GetProfileLink(player);
                    clubID2 = (int)message.Params[0];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(managerID);
                    message.Text = Translation.GetText("randev-title-player");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-FUM1-9");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    break;

                case 0x27d:
                    // News about a player with Params 0 and 1 as the two clubs and 2 as the
                    // player.
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    profileLink = Player.GetProfileLink(player);
                    clubID2 = (int)message.Params[0];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-MUNMHF-28");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    break;

                case 640:
                    // Player text with layout 1 club, 2 player, 3 other club, naming the first
                    // club's manager.
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    profileLink = Player.GetProfileLink(player);
                    clubID2 = (int)message.Params[3];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(managerID);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-player");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-FUM1-10");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    break;

                case 0x27e:
                    // News with layout 1 club, 2 player, 3 other club.
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    profileLink = Player.GetProfileLink(player);
                    clubID2 = (int)message.Params[3];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-MUNMHF-29");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    break;

                case 641:
                    // Player text naming the first club's manager, with both clubs filled
                    // separately.
                    clubID1 = (int)message.Params[1];
                    player = (int)message.Params[2];
                    profileLink = Player.GetProfileLink(player);
                    clubID2 = (int)message.Params[3];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(managerID);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-player");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-FUM1-11");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", profileLink } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    break;

                case 610:
                    // Media question about a rival club, with answers RTF-RO-30 to -34.
                    clubID1 = (int)message.Params[1];
                    clubID2 = (int)message.Params[0];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-media");
                    fullText = string.Empty;
                    fullText = fullText + Translation.GetText("randev-RTF-IT-0") + " ";
                    bodyText = Translation.GetText("randev-RTF-FUQ-6");
                    // The intro line and the filled question are joined into the body.
                    fullText = fullText + Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName2 } });
                    responses = new List<RandEvResponse>();
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-30"), new List<int> { 6, 1, 4 }));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-31"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-32"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-33"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-34"), new List<int>()));
                    optionsHtml = string.Empty;
                    message.questions = new List<QuestionDetails>();
                    for (int optionIndex = 0; optionIndex < responses.Count; optionIndex++) {
                        details = new QuestionDetails();
                        response = responses[optionIndex];
                        checkedAttr = string.Empty;
                        if (optionIndex == 0) {
                            checkedAttr = "checked=\"checked\"";
                        }
                        paramsString = GetParamsAsString(message.Params);
                        optionsHtml = Translation.TemplateReplace(responses[optionIndex].stringID, new Dictionary<string, string> {
                            { "name", "message-opt" },
                            { "value", optionIndex.ToString() + "-" + paramsString + "-" + msgType },
                            { "text", Translation.GetText(response.stringID) },
                            { "checked", checkedAttr }
                        });
                        details.text = optionsHtml;
                        details.i = optionIndex;
                        details.msgID = paramsString;
                        details.msgType = msgType.ToString();
                        details.qType = questionType;
                        message.questions.Add(details);
                    }
                    message.FullText = fullText;
                    message.ResponseRequired = false;
                    message.Important = true;
                    break;

                case 645:
                    // News about two clubs. Params: 1 the first club, 0 the second. Manager Name
                    // is looked up through Club.GetManagerID(0).
                    clubID1 = (int)message.Params[1];
                    clubID2 = (int)message.Params[0];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(0);
                    managerName = ManagerData.GetName(managerID);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-MUNMHF-33");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    break;

                case 646:
                    // Fans' text about two clubs, naming the manager from ManagerData.GetName(0).
                    clubID1 = (int)message.Params[1];
                    clubID2 = (int)message.Params[0];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerName = ManagerData.GetName(0);
                    message.Text = Translation.GetText("randev-title-fans");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-FUM1-12");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    break;

                case 611:
                    // Media question naming both clubs, with answers RTF-RO-35 to -39.
                    clubID1 = (int)message.Params[1];
                    clubID2 = (int)message.Params[0];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-media");
                    fullText = string.Empty;
                    fullText = fullText + Translation.GetText("randev-RTF-IT-0") + " ";
                    bodyText = Translation.GetText("randev-RTF-FUQ-7");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 1", clubName1 } });
                    fullText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    responses = new List<RandEvResponse>();
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-35"), new List<int> { 6, 1, 4 }));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-36"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-37"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-38"), new List<int>()));
                    responses.Add(new RandEvResponse(Translation.GetText("randev-RTF-RO-39"), new List<int>()));
                    optionsHtml = string.Empty;
                    message.questions = new List<QuestionDetails>();
                    for (int optionIndex = 0; optionIndex < responses.Count; optionIndex++) {
                        details = new QuestionDetails();
                        response = responses[optionIndex];
                        checkedAttr = string.Empty;
                        if (optionIndex == 0) {
                            checkedAttr = "checked=\"checked\"";
                        }
                        paramsString = GetParamsAsString(message.Params);
                        optionsHtml = Translation.TemplateReplace(responses[optionIndex].stringID, new Dictionary<string, string> {
                            { "name", "message-opt" },
                            { "value", optionIndex.ToString() + "-" + paramsString + "-" + msgType },
                            { "text", Translation.GetText(response.stringID) },
                            { "checked", checkedAttr }
                        });
                        details.text = optionsHtml;
                        details.i = optionIndex;
                        details.msgID = paramsString;
                        details.msgType = msgType.ToString();
                        details.qType = questionType;
                        message.questions.Add(details);
                    }
                    message.FullText = fullText;
                    message.ResponseRequired = false;
                    message.Important = true;
                    break;

                case 647:
                    // News about two clubs; the next branch repeats it with text 37.
                    clubID1 = (int)message.Params[1];
                    clubID2 = (int)message.Params[0];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-MUNMHF-35");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    break;

                case 648:
                    clubID1 = (int)message.Params[1];
                    clubID2 = (int)message.Params[0];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-RTF-MUNMHF-37");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    optionText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name", managerName } });
                    message.FullText = optionText;
                    message.Important = true;
                    break;

                case 0x28b:
                    // Media question whose wording depends on Params[2], a question number used
                    // both as text in keys and as an int for numbering the answers. Params[4] is
                    // the other club, and the user's club is ManagedClub[0].
                    questionType = message.Params[2].ToString();
                    clubID1 = Game.instance.ManagedClub[0].ClubID;
                    clubID2 = (int)message.Params[4];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-media");
                    fullText = string.Empty;
                    fullText = fullText + Translation.GetText("randev-DCD-IT-0") + " ";
                    // The question key is built from the number: question 2 reads
                    // randev-DCD-FUQ-2.
                    bodyText = Translation.GetText("randev-DCD-FUQ-" + questionType);
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 1", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    fullText += bodyText;
                    responses = new List<RandEvResponse>();
                    responseCount = 5;
                    // int.Parse throws for a non-numeric Params[2], and the catch turns that into
                    // an error message.
                    int baseIndex = int.Parse(questionType);
                    for (int responseIndex = 0; responseIndex < responseCount; responseIndex++) {
                        // Answers are numbered in blocks of five: question 2 uses randev-DCD-RO-10
                        // to -14, and question 0 uses 0 to 4.
                        int responseNumber = (baseIndex * responseCount) + responseIndex;
                        responses.Add(new RandEvResponse(Translation.GetText("randev-DCD-RO-" + responseNumber), new List<int>()));
                    }
                    optionsHtml = string.Empty;
                    message.questions = new List<QuestionDetails>();
                    for (int optionIndex = 0; optionIndex < responses.Count; optionIndex++) {
                        details = new QuestionDetails();
                        response = responses[optionIndex];
                        checkedAttr = string.Empty;
                        if (optionIndex == 0) {
                            checkedAttr = "checked=\"checked\"";
                        }
                        paramsString = GetParamsAsString(message.Params);
                        optionsHtml = Translation.TemplateReplace(responses[optionIndex].stringID, new Dictionary<string, string> {
                            { "name", "message-opt" },
                            { "value", optionIndex.ToString() + "-" + paramsString + "-" + msgType },
                            { "text", Translation.GetText(response.stringID) },
                            { "checked", checkedAttr }
                        });
                        details.text = optionsHtml;
                        details.i = optionIndex;
                        details.msgID = paramsString;
                        details.msgType = msgType.ToString();
                        // qType carries the question number, so each entry records which question
                        // it answers.
                        details.qType = questionType;
                        message.questions.Add(details);
                    }
                    message.FullText = fullText;
                    message.ResponseRequired = false;
                    message.Important = true;
                    break;

                case 0x28c:
                    // News after the question. Params: 0 the first club, 4 the other club.
                    clubID1 = (int)message.Params[0];
                    clubID2 = (int)message.Params[4];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    optionText = string.Empty;
                    bodyText = string.Empty;
                    bodyText += Translation.GetText("randev-DCD-MUNMHF-0");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 1", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name 1", managerName } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    message.FullText = bodyText;
                    message.Important = true;
                    break;

                case 0x28e:
                    // News with both clubs in Params 0 and 1; the next two branches share text
                    // MUNMHF-2.
                    clubID1 = (int)message.Params[0];
                    clubID2 = (int)message.Params[1];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    optionText = string.Empty;
                    bodyText = string.Empty;
                    bodyText += Translation.GetText("randev-DCD-MUNMHF-1");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 1", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name 1", managerName } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    message.FullText = bodyText;
                    message.Important = true;
                    break;

                case 0x28f:
                    clubID1 = (int)message.Params[0];
                    clubID2 = (int)message.Params[1];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(clubID1);
                    managerName = ManagerData.GetName(0);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    optionText = string.Empty;
                    bodyText = string.Empty;
                    bodyText += Translation.GetText("randev-DCD-MUNMHF-2");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 1", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name 1", managerName } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    message.FullText = bodyText;
                    message.Important = true;
                    break;

                case 0x291:
                    // Uses text MUNMHF-2, with the manager taken from Club.GetManagerID(0).
                    clubID1 = (int)message.Params[0];
                    clubID2 = (int)message.Params[1];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    managerID = Club.GetManagerID(0);
                    managerName = ManagerData.GetName(managerID);
                    managerID2 = Club.GetManagerID(clubID2);
                    managerName2 = ManagerData.GetName(managerID2);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    optionText = string.Empty;
                    bodyText = string.Empty;
                    bodyText += Translation.GetText("randev-DCD-MUNMHF-2");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 1", clubName1 } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name 1", managerName } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 2", clubName2 } });
                    message.FullText = bodyText;
                    message.Important = true;
                    break;

                case 683:
                    // Low funds warning with no parameters, info box type 5 and the Important
                    // flag.
                    message.Text = Translation.GetText("msg-funds-running-low-title");
                    message.FullText = Translation.GetText("msg-funds-running-low");
                    message.InfoBoxType = 5;
                    message.Important = true;
                    break;

                case 0x292:
                    message.Important = true;
                    // Media question about a scorer. Params: 0 the player, 1 the club, 2 the
                    // question number, 3 goals, 4 games, 5 the other club.
                    player = (int)message.Params[0];
                    name = Player.GetName(player, false);
                    clubID1 = (int)message.Params[1];
                    questionType = message.Params[2].ToString();
                    int goals = (int)message.Params[3];
                    int games = (int)message.Params[4];
                    clubID2 = (int)message.Params[5];
                    clubName1 = Club.GetName(clubID1);
                    clubName2 = Club.GetName(clubID2);
                    message.Text = Translation.GetText("randev-title-media");
                    fullText = string.Empty;
                    bodyText = Translation.GetText("randev-PG-IT-0");
                    fullText = fullText + Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name", clubName2 } });
                    // The question text takes the player's plain name, the goal count and the
                    // games count.
                    bodyText = Translation.GetText("randev-PG-FUQ-" + questionType);
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", name } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "num goals", goals.ToString() } });
                    fullText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "num games", games.ToString() } });
                    responses = new List<RandEvResponse>();
                    responseCount = 5;
                    // Answers are numbered in blocks of five again: question 1 uses randev-PG-RO-5
                    // to -9.
                    baseIndex = int.Parse(questionType);
                    for (int responseIndex = 0; responseIndex < responseCount; responseIndex++) {
                        int responseNumber = (baseIndex * responseCount) + responseIndex;
                        responses.Add(new RandEvResponse(Translation.GetText("randev-PG-RO-" + responseNumber), new List<int>()));
                    }
                    optionsHtml = string.Empty;
                    responseText = string.Empty;
                    message.questions = new List<QuestionDetails>();
                    for (int optionIndex = 0; optionIndex < responses.Count; optionIndex++) {
                        details = new QuestionDetails();
                        response = responses[optionIndex];
                        checkedAttr = string.Empty;
                        if (optionIndex == 0) {
                            checkedAttr = "checked=\"checked\"";
                        }
                        paramsString = GetParamsAsString(message.Params);
                        // This placeholder set fills Player Name instead of name.
                        optionsHtml = Translation.TemplateReplace(responses[optionIndex].stringID, new Dictionary<string, string> {
                            { "Player Name", name },
                            { "value", optionIndex.ToString() + "-" + paramsString + "-" + msgType },
                            { "text", Translation.GetText(response.stringID) },
                            { "checked", checkedAttr }
                        });
                        details.text = optionsHtml;
                        details.i = optionIndex;
                        details.msgID = paramsString;
                        details.msgType = msgType.ToString();
                        details.qType = questionType;
                        message.questions.Add(details);
                    }
                    message.FullText = fullText;
                    message.ResponseRequired = false;
                    break;

                case 0x293:
                    // News about a player. The club comes from Player.GetClubID, and the manager
                    // from Club.GetManagerID(0).
                    player = (int)message.Params[0];
                    name = Player.GetProfileLink(player);
                    clubID1 = Player.GetClubID(player);
                    clubName1 = Club.GetName(clubID1);
                    managerID = Club.GetManagerID(0);
                    managerName = ManagerData.GetName(managerID);
                    message.Text = Translation.GetText("randev-title-news");
                    fullText = string.Empty;
                    optionText = string.Empty;
                    bodyText = string.Empty;
                    Translation.TemplateReplace(Translation.GetText("randev-message-p"), new Dictionary<string, string>());
                    bodyText += Translation.GetText("randev-PG-MUNMHF-14");
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Player Name", name } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Manager Name 1", managerName } });
                    bodyText = Translation.TemplateReplace(bodyText, new Dictionary<string, string> { { "Club Name 1", clubName1 } });
                    message.FullText = bodyText;
                    message.Important = true;
                    break;

                case 6:
                    // Params: 0 the club the manager left, 1 the fans' reaction 0 to 2.
                    message.Text = Translation.GetText("string-msg-fan-reaction-title");
                    // Params[1] is added to the key name, so reactions 0 to 2 read the keys ending
                    // in -0 to -2.
                    message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-fan-reaction-" + (int)message.Params[1]), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) } });
                    break;

                case 3:
                    // No text is produced for any SubType, so FullText stays empty and the message
                    // is processed again on its next call.
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        Helpers.NotFullyPorted();
                    }
                    break;

                case 5:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        // Manager dismissal, built from literal English text rather than
                        // translations. Params: 0 the club, 1 the manager, 2 a statement choice, 3
                        // the successor manager or null.
                        message.Text = ManagerData.GetName((int)message.Params[1]) + " sacked by " + Club.GetName((int)message.Params[0]) + " chairman ";
                        message.FullText = Club.GetLink((int)message.Params[0]) + " held a press conference this morning where the chairman announced they would be parting company with manager " + ManagerData.GetName((int)message.Params[1]);
                        message.FullText += Environment.NewLine + Environment.NewLine + " with immediate effect. My Moneybags told the media gathered in the Press Room ";
                        // Statement 0 adds only line breaks, statement 1 adds a sentence, and any
                        // other value adds nothing.
                        switch (((int)message.Params[2])) {
                            case 0:
                                message.FullText += Environment.NewLine + Environment.NewLine + "\n";
                                break;

                            case 1:
                                message.FullText += Environment.NewLine + Environment.NewLine + "We are very grateful for his hard work during his tenure but recent results have left us with no option.";
                                break;
                        }
                        message.FullText += Environment.NewLine + Environment.NewLine + "We wish him all the very best for his future career";
                        // Params[3] must exist. A null value selects the sentence about searching
                        // for a new manager.
                        if (message.Params[3] != null) {
                            message.FullText += Environment.NewLine + Environment.NewLine + ManagerData.GetName((int)message.Params[3]) + " will take over the manager's post with immediate effect";
                        } else {
                            message.FullText += Environment.NewLine + Environment.NewLine + "\nThe club have begun their search for a new manager";
                        }
                    }
                    break;

                case 0xd4:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    // Contract under consideration. Params[0] is the player, shown by surname in
                    // the title and by full name in the body.
                    message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-considering-contract"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[0]) } });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-contract-received-1"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[0], true) } });
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 230:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    message.Text = Translation.GetText("msg-transfer-failed-funds-title");
                    // Transfer failed for lack of funds. Params: 0 the managed club, 1 the player,
                    // 2 the other club.
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-failed-funds-1"), new Dictionary<string, string> { { "Player", Player.GetName((int)message.Params[1], true) }, { "Club Name", Club.GetName((int)message.Params[2]) }, { "Managed Club Name", Club.GetName((int)message.Params[0]) } });
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[1];
                    break;

                case 0xd3:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    // Contract rejected. Params: 0 the player, 1 the club, 2 a reason code from 0
                    // to 7, 3 an optional wage value.
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-transfer-contract-rejected-title"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[0]) }, { "Club Name", Club.GetName((int)message.Params[1]) } });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-contract-rejected"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[0], true) } }) + ". ";
                    switch (((int)message.Params[2])) {
                        case 0:
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("msg-transfer-contract-rejected-toolong");
                            break;

                        case 1:
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("msg-transfer-contract-rejected-tooshort");
                            break;

                        case 2:
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-transfer-contract-rejected-wages-1");
                            // The wage-offer paragraph and renegotiate button appear only when a
                            // fourth parameter exists, is not null and converts to a non-zero
                            // number. The button's callback gets the player id and the string
                            // "transfers".
                            if (((message.Params.Count<object>() > 3) && (message.Params[3] != null)) && (Convert.ToDouble(message.Params[3]) != 0.0)) {
                                message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-contract-rejected-wages-2"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[0], true) }, { "Value", Helpers.GetValueText(Convert.ToDouble(message.Params[3]), true) } });
                                message.ButtonText = Translation.GetText("renegotiate");
                                message.ButtonCallback = "MENU_player_drawtab";
                                message.ButtonCallbackParams = new object[] { message.Params[0], "transfers" };
                                message.ResponseRequired = true;
                                message.Important = true;
                            }
                            break;

                        case 3:
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("msg-transfer-contract-rejected-bonus");
                            break;

                        case 4:
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("msg-transfer-contract-rejected-status");
                            break;

                        case 5:
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("msg-transfer-contract-rejected-signingfee");
                            break;

                        case 6:
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("msg-transfer-contract-rejected-negotiations");
                            break;

                        case 7:
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("msg-transfer-contract-rejected-insulted");
                            break;
                    }
                    // Info box type 9 with the player id is set for every reason code.
                    message.InfoBoxType = 9;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0xd1:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    // A fourth parameter holding a DateTime other than DateTime.MinValue marks a
                    // loan. With exactly three parameters the short-circuit skips the cast.
                    if ((message.Params.Length > 3) && (((DateTime)message.Params[3]) != DateTime.MinValue)) {
                        message.Text = Translation.TemplateReplace(Translation.GetText("msg-transfer-contract-accepted-loan-title"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[0]) }, { "Club Name", Club.GetName((int)message.Params[1]) } });
                    } else {
                        message.Text = Translation.TemplateReplace(Translation.GetText("msg-transfer-contract-accepted-title"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[0]) }, { "Club Name", Club.GetName((int)message.Params[1]) } });
                    }
                    // When Params[2] is the user's club, the accepted wording is used, plus the
                    // loan end date in a long day and month format. Otherwise the youroffer
                    // wording is used with info box type 11.
                    if (((int)message.Params[2]) == Game.GetCurrentUserClubID()) {
                        message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-contract-accepted"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[0], true) }, { "Club Name", Club.GetName((int)message.Params[1]) } });
                        if ((message.Params.Length > 3) && (((DateTime)message.Params[3]) != DateTime.MinValue)) {
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-contract-accepted-loan"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[0], true) }, { "Date", ((DateTime)message.Params[3]).ToString("ddd dd MMMM yyyy") } });
                        }
                        message.InfoBoxType = 2;
                    } else {
                        message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-contract-accepted-youroffer"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[0], true) } });
                        message.InfoBoxType = 11;
                    }
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0x67:
                    if (message.SubType == -1) {
                        message.SubType = Game.instance.Random.GetRand(1);
                    }
                    message.Text = Translation.GetText("string-msg-result-boardreaction-title");
                    // Board reaction to a win. It matches the loss branch but uses the win keys,
                    // unboxes ids with (int), and takes the user's club from g_currUser.
                    if (((int)message.Params[0]) == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID) {
                        switch (message.SubType) {
                            case 0:
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-result-win-boardreaction-1"), new Dictionary<string, string> {
                                    { "Club Name", Club.GetName((int)message.Params[0]) },
                                    { "Opponent Club Name", Club.GetName((int)message.Params[1]) }
                                });
                                break;

                            case 1:
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-result-win-boardreaction-2"), new Dictionary<string, string> {
                                    { "Club Name", Club.GetName((int)message.Params[0]) },
                                    { "Opponent Club Name", Club.GetName((int)message.Params[1]) }
                                });
                                break;
                        }
                    } else {
                        switch (message.SubType) {
                            case 0:
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-result-win-boardreaction-1"), new Dictionary<string, string> {
                                    { "Club Name", Club.GetName((int)message.Params[1]) },
                                    { "Opponent Club Name", Club.GetName((int)message.Params[0]) }
                                });
                                break;

                            case 1:
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-result-win-boardreaction-2"), new Dictionary<string, string> {
                                    { "Club Name", Club.GetName((int)message.Params[1]) },
                                    { "Opponent Club Name", Club.GetName((int)message.Params[0]) }
                                });
                                break;
                        }
                    }
                    break;

                case 902:
                    message.Text = Translation.GetText("msg-manager-of-the-month-title");
                    // Params[0] is a ManagerList; each entry carries a clubID and a managerName.
                    ManagerList dictionary = (ManagerList)message.Params[0];
                    for (int i = 0; i < dictionary.List.Count; i++) {
                        // One entry a league; the club's league gives the heading.
                        int leagueDataID = Club.GetLeagueDataId((short)(from kvp in dictionary.List select kvp).ElementAt(i).clubID);
                        string leagueName = LeagueData.GetName(leagueDataID);
                        // Each league block starts with two line breaks and ends with two more
                        // plus "\n", so the body opens with blank lines.
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-manager-of-the-month-league"), new Dictionary<string, string> { { "League", leagueName } });
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-manager-of-the-month-awarded-to"), new Dictionary<string, string> {
                            { "Manager", (from kvp in dictionary.List select kvp).ElementAt(i).managerName },
                            { "Club", Club.GetName((from kvp in dictionary.List select kvp).ElementAt(i).clubID) }
                        });
                        message.FullText += Environment.NewLine + Environment.NewLine + "\n";
                    }
                    break;

                case 904:
                    message.Text = Translation.GetText("string-msg-team-of-month-title");
                    // The body repeats the title; info box type 4 is set with no id.
                    message.FullText = Translation.GetText("string-msg-team-of-month-title");
                    message.InfoBoxType = 4;
                    break;

                case 1004:
                    message.Text = Translation.GetText("msg-team-of-season-title");
                    // The body repeats the title; info box type 12 is set with no id.
                    message.FullText = Translation.GetText("msg-team-of-season-title");
                    message.InfoBoxType = 12;
                    break;

                case 905:
                    message.Text = Translation.GetText("msg-player-of-month-title");
                    // Params[0] is a BestPlayerDictionary whose entries hold leagueName, playerID
                    // and clubID in Value. This branch separates lines with a single NewLine.
                    BestPlayerDictionary playerDictionary = (BestPlayerDictionary)message.Params[0];
                    for (int j = 0; j < playerDictionary.List.Count; j++) {
                        message.FullText = (message.FullText + Environment.NewLine) + Translation.TemplateReplace(Translation.GetText("msg-player-of-month-league"), new Dictionary<string, string> { { "League", (from kvp in playerDictionary.List select kvp).ElementAt(j).Value.leagueName } });
                        message.FullText = (message.FullText + Environment.NewLine) + Translation.TemplateReplace(Translation.GetText("msg-player-of-month-player"), new Dictionary<string, string> {
                            { "Player", Player.GetName((from kvp in playerDictionary.List select kvp).ElementAt(j).Value.playerID, false) },
                            { "Club", Club.GetName((from kvp in playerDictionary.List select kvp).ElementAt(j).Value.clubID) }
                        });
                        message.FullText += "\n";
                    }
                    break;

                case 906:
                    message.Text = Translation.GetText("msg-young-player-of-month-title");
                    // Young player awards. The player link is built from the entry's Key, and the
                    // club from Value.clubID.
                    playerDictionary = (BestPlayerDictionary)message.Params[0];
                    for (int k = 0; k < playerDictionary.List.Count; k++) {
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-young-player-of-month-league"), new Dictionary<string, string> { { "League", (from kvp in playerDictionary.List select kvp).ElementAt(k).Value.leagueName } });
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-young-player-of-month-player"), new Dictionary<string, string> {
                            { "Player", Player.GetProfileLink((from kvp in playerDictionary.List select kvp).ElementAt(k).Key) },
                            { "Club", Club.GetName((from kvp in playerDictionary.List select kvp).ElementAt(k).Value.clubID) }
                        });
                        message.FullText += Environment.NewLine + Environment.NewLine + "\n";
                    }
                    break;

                case 0x1f5:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        // The wording depends on the gap from Params[3] to Params[4]: 0 is the
                        // final, 1 the semi-final, 2 the quarter-final, and anything else the next
                        // round. Params[3] of 3 with Params[4] of 5 gives the quarter-final text.
                        switch (((int)message.Params[4]) - ((int)message.Params[3])) {
                            case 0:
                                message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-cup-final-title"), new Dictionary<string, string> { { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) } });
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-cup-final"), new Dictionary<string, string> {
                                    { "Club Name", Club.GetName((int)message.Params[0]) },
                                    { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) }
                                });
                                if (message.Params[4] != null) {
                                    // Round names the round just won: the semi-final before a
                                    // final, the quarter-final before a semi. In the other cases
                                    // it is the ordinal of Params[3] minus 1, with Params[5] as
                                    // the beaten club.
                                    message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-cup-manager-beatclub"), new Dictionary<string, string> {
                                        { "Manager Name", ManagerData.GetName(0) },
                                        { "Club Name", Club.GetName((int)message.Params[5]) },
                                        { "Round", Translation.GetText("string-cup-semi-final") },
                                        { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) }
                                    });
                                }
                                break;

                            case 1:
                                message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-cup-semifinal-title"), new Dictionary<string, string> { { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) } });
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-cup-semifinal"), new Dictionary<string, string> {
                                    { "Club From Name", Club.GetName((int)message.Params[0]) },
                                    { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) }
                                });
                                message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-cup-nextrounddraw");
                                if (message.Params[4] != null) {
                                    message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-cup-manager-beatclub"), new Dictionary<string, string> {
                                        { "Manager Name", ManagerData.GetName(0) },
                                        { "Club Name", Club.GetName((int)message.Params[5]) },
                                        { "Round", Translation.GetText("string-cup-quarter-final") },
                                        { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) }
                                    });
                                }
                                break;

                            case 2:
                                message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-cup-quarterfinal-title"), new Dictionary<string, string> { { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) } });
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-cup-quarterfinal"), new Dictionary<string, string> {
                                    { "Club From Name", Club.GetName((int)message.Params[0]) },
                                    { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) }
                                });
                                message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-cup-nextrounddraw");
                                if (message.Params[4] != null) {
                                    message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-cup-manager-beatclub"), new Dictionary<string, string> {
                                        { "Manager Name", ManagerData.GetName(0) },
                                        { "Club Name", Club.GetName((int)message.Params[5]) },
                                        {
                                            "Round",
                                            Helpers.GetOrdinalString(((int)message.Params[3]) - 1)
                                        },
                                        { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) }
                                    });
                                }
                                break;

                            default:
                                message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-cup-nextround-title"), new Dictionary<string, string> { { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) } });
                                message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-cup-next-round"), new Dictionary<string, string> {
                                    { "Club From Name", Club.GetName((int)message.Params[0]) },
                                    { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) }
                                });
                                message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-cup-nextrounddraw");
                                if (message.Params[4] != null) {
                                    message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-cup-manager-beatclub"), new Dictionary<string, string> {
                                        { "Manager Name", ManagerData.GetName(0) },
                                        { "Club Name", Club.GetName((int)message.Params[5]) },
                                        {
                                            "Round",
                                            Helpers.GetOrdinalString(((int)message.Params[3]) - 1)
                                        },
                                        { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) }
                                    });
                                }
                                break;
                        }
                    }
                    // The info box shows the club in Params[0] for every SubType.
                    message.InfoBoxType = 1;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0x1fb:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    // Cup draw ball numbers. Params: 0 the club, 1 the cup, 3 the round index, 4
                    // the ball number, 5 optional text, 6 the final round.
                    int finalRound = (int)message.Params[6];
                    // The default label is the ordinal of Params[3] + 1. With a final round of 6,
                    // Params[3] values 6, 5 and 4 become the final, semi-final and quarter-final,
                    // while 2 gives the ordinal for 3.
                    string roundName = Helpers.GetOrdinalString(((int)message.Params[3]) + 1);
                    if (message.SubType == 0) {
                        message.Text = Translation.GetText("string-msg-cup-draw-ball-numbers-title");
                        if (finalRound == ((int)message.Params[3])) {
                            roundName = Translation.GetText("string-cup-final");
                        } else if ((finalRound - 1) == ((int)message.Params[3])) {
                            roundName = Translation.GetText("string-cup-semi-final");
                        } else if ((finalRound - 2) == ((int)message.Params[3])) {
                            roundName = Translation.GetText("string-cup-quarter-final");
                        }
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-cup-draw-ball-numbers"), new Dictionary<string, string> {
                            { "Round Number", roundName },
                            { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[1]) }
                        });
                        if (message.Params[4] != null) {
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-cup-draw-ball-numbers-club"), new Dictionary<string, string> { { "Club Name", Club.GetName((int)message.Params[0]) }, { "Number", ((int)message.Params[4]).ToString() } });
                        }
                        // The lookout text needs a sixth parameter that renders as non-empty. It
                        // is appended straight after its heading with no separator.
                        if ((message.Params.Length >= 6) && (message.Params[5].ToString().Length > 0)) {
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-cup-draw-ball-numbers-lookout");
                            message.FullText += message.Params[5].ToString();
                        }
                    }
                    message.InfoBoxType = 1;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0x16:
                    // SubType is taken from Params[0] on every call. A -1 becomes 0, which has no
                    // case, so only InfoBoxID1 is set.
                    message.SubType = (int)message.Params[0];
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    switch (message.SubType) {
                        case 4:
                            message.Text = Translation.GetText("cheat-boost-morale-message-title");
                            message.FullText = Translation.GetText("cheat-boost-morale-message-text");
                            message.InfoBoxType = 2;
                            break;

                        case 5:
                            message.Text = Translation.GetText("cheat-boost-condition-message-title");
                            message.FullText = Translation.GetText("cheat-boost-condition-message-text");
                            message.InfoBoxType = 2;
                            break;

                        case 2:
                            message.Text = Translation.GetText("cheat-heal-player-message-title");
                            message.FullText = Translation.TemplateReplace(Translation.GetText("cheat-heal-player-message-text"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[1], true) } });
                            message.InfoBoxType = 2;
                            break;

                        case 10:
                            message.Text = Translation.GetText("cheat-sign-player-message-title");
                            message.FullText = Translation.TemplateReplace(Translation.GetText("cheat-sign-player-message-text"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[1], true) }, { "Club Name", Club.GetName((int)message.Params[2]) } });
                            message.InfoBoxType = 11;
                            break;

                        case 14:
                            message.Text = Translation.GetText("cheat-life-contract-message-title");
                            message.FullText = Translation.TemplateReplace(Translation.GetText("cheat-life-contract-message-text"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[1], true) }, { "Club Name", Club.GetName((int)message.Params[2]) } });
                            message.InfoBoxType = 2;
                            break;
                    }
                    // Params[1] must exist for every subtype, because it feeds the info box.
                    message.InfoBoxID1 = (int)message.Params[1];
                    break;

                case 0xd8:
                    if (message.SubType == -1) {
                        // Rating increase. Params: 0 the player, 1 the previous rating, 2 the new
                        // rating, both shown through ToString.
                        message.SubType = Game.instance.Random.GetRand(0, 2);
                    }
                    message.Text = Translation.GetText("string-msg-rating-increase-title");
                    switch (message.SubType) {
                        case 0:
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-rating-increase-1"), new Dictionary<string, string> {
                                { "Player Name", Player.GetName((int)message.Params[0], true) },
                                { "Rating", message.Params[2].ToString() },
                                { "Previous Rating", message.Params[1].ToString() }
                            });
                            break;

                        case 1:
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-rating-increase-2"), new Dictionary<string, string> {
                                { "Player Name", Player.GetName((int)message.Params[0], true) },
                                { "Rating", message.Params[2].ToString() },
                                { "Previous Rating", message.Params[1].ToString() }
                            });
                            break;

                        case 2:
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-rating-increase-3"), new Dictionary<string, string> {
                                { "Player Name", Player.GetName((int)message.Params[0], true) },
                                { "Rating", message.Params[2].ToString() },
                                { "Previous Rating", message.Params[1].ToString() }
                            });
                            break;
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0x200:
                    message.Text = Translation.GetText("msg-training-attribute-changes-title");
                    // There is no -1 default here, so SubType must already be 0 for any body text;
                    // the title and info box type 6 are set either way.
                    if (message.SubType == 0) {
                        message.FullText = Translation.GetText("msg-training-attribute-changes");
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.GetText("msg-review-training");
                    }
                    message.InfoBoxType = 6;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0x1f9:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    // Cup draw fixture. Params: 0 and 4 the two clubs, 1 and 2 for
                    // getCompetitionName, 3 the round, 5 the final round. Rounds before the
                    // quarter-final quote Params[3] directly.
                    finalRound = (int)message.Params[5];
                    if (message.SubType == 0) {
                        message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-cup-draw-fixture-title"), new Dictionary<string, string> { { "Club Name 1", Club.GetName((int)message.Params[0]) }, { "Club Name 2", Club.GetName((int)message.Params[4]) } });
                        if (finalRound == ((int)message.Params[3])) {
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-cup-draw-fixture-final"), new Dictionary<string, string> {
                                { "Club Name 1", Club.GetName((int)message.Params[0]) },
                                { "Club Name 2", Club.GetName((int)message.Params[4]) },
                                { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) }
                            });
                        } else if ((finalRound - 1) == ((int)message.Params[3])) {
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-cup-draw-fixture-semi"), new Dictionary<string, string> {
                                { "Club Name 1", Club.GetName((int)message.Params[0]) },
                                { "Club Name 2", Club.GetName((int)message.Params[4]) },
                                { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) }
                            });
                        } else if ((finalRound - 2) == ((int)message.Params[3])) {
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-cup-draw-fixture-quarter"), new Dictionary<string, string> {
                                { "Club Name 1", Club.GetName((int)message.Params[0]) },
                                { "Club Name 2", Club.GetName((int)message.Params[4]) },
                                { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) }
                            });
                        } else {
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-cup-draw-fixture"), new Dictionary<string, string> {
                                { "Club Name 1", Club.GetName((int)message.Params[0]) },
                                { "Club Name 2", Club.GetName((int)message.Params[4]) },
                                { "Round Number", message.Params[3].ToString() },
                                { "Cup Name", Helpers.getCompetitionName(3, (int)message.Params[2], (int)message.Params[1]) }
                            });
                        }
                    }
                    message.InfoBoxType = 1;
                    message.InfoBoxID1 = (int)message.Params[4];
                    break;

                case 0xcc:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        // Bid sent. Params: 0 the club, 1 the player, 2 the value, 3 a bool that
                        // selects the negotiated wording.
                        if ((bool)message.Params[3]) {
                            message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-transfer-bidnegotiated-sent-title"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[1]) } });
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-transfer-bidnegotiated-sent"), new Dictionary<string, string> {
                                { "Club Name", Club.GetName((int)message.Params[0]) },
                                { "Value", Helpers.GetValueText(Convert.ToDouble(message.Params[2]), true) },
                                { "Player Name", Player.GetName((int)message.Params[1], true) }
                            });
                        } else {
                            message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-transfer-bid-sent-title"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[1]) } });
                            message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-transfer-bid-sent"), new Dictionary<string, string> {
                                { "Club Name", Club.GetName((int)message.Params[0]) },
                                { "Value", Helpers.GetValueText(Convert.ToDouble(message.Params[2]), true) },
                                { "Player Name", Player.GetName((int)message.Params[1], true) }
                            });
                        }
                        message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-transfer-wait-response");
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[1];
                    break;

                case 240:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        // Loan bid sent. Params: 0 the club, 1 the player.
                        message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-transfer-loanbid-sent-title"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[1]) } });
                        message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-transfer-loanbid-sent"), new Dictionary<string, string> { { "Club Name", Club.GetName((int)message.Params[0]) }, { "Player Name", Player.GetName((int)message.Params[1], true) } });
                        message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("string-msg-transfer-wait-response");
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[1];
                    break;

                case 14:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    // Loaned-out players. Params: 0 the club, 1 a ListString of prepared lines.
                    ListString loanList = (ListString)message.Params[1];
                    int loanCount = loanList.Count();
                    if (message.SubType == 0) {
                        message.Text = Translation.GetText("string-msg-loaned-out-title");
                        message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-loaned-out-1"), new Dictionary<string, string> { { "Club Name", Club.GetName((int)message.Params[0]) } });
                        message.FullText += Environment.NewLine + Environment.NewLine;
                        // An empty list replaces the whole body, heading included, with the -0
                        // text. Otherwise each non-null, non-empty line is appended after a line
                        // break.
                        if (loanList.Count() == 0) {
                            message.FullText = Translation.GetText("string-msg-loaned-out-0");
                        } else {
                            for (int loanIndex = 0; loanIndex < loanCount; loanIndex++) {
                                if ((loanList[loanIndex] != null) && (loanList[loanIndex].Length > 0)) {
                                    message.FullText = (message.FullText + Environment.NewLine) + loanList[loanIndex];
                                }
                            }
                        }
                    }
                    message.InfoBoxID1 = clubID;
                    message.InfoBoxType = 1;
                    message.InfoBoxType = 1;
                    break;

                case 0xe0:
                    message.Text = Translation.GetText("msg-player-recalled-title");
                    // Player recalled. Params: 0 the player, 1 the club.
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-player-recalled-1"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[0], true) }, { "Club Name", Club.GetName((int)message.Params[1]) } });
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0x1fd:
                    // Continental draw made. Params[1] is the competition id; Params[0] is not
                    // read.
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-continental-cup-draw-made-title"), new Dictionary<string, string> { { "Competition Name", ContinentalComp.GetName((int)message.Params[1]) } });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-continental-cup-draw-made-1"), new Dictionary<string, string> { { "Competition Name", ContinentalComp.GetName((int)message.Params[1]) } });
                    break;

                case 0x1fe:
                    // Continental cup won. Params: 0 the winner, 1 the other finalist, 2 the
                    // competition, 3 the stadium.
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-cup-win-continental-title"), new Dictionary<string, string> { { "Club1Name", Club.GetName((int)message.Params[0]) }, { "Cup Name", ContinentalComp.GetName((int)message.Params[2]) } });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-cup-win-continental"), new Dictionary<string, string> {
                        { "Club Name 1", Club.GetLink((int)message.Params[0]) },
                        { "Club Name 2", Club.GetLink((int)message.Params[1]) },
                        { "Cup Name", ContinentalComp.GetName((int)message.Params[2]) },
                        { "Stadium Name", StadiumData.GetName((int)message.Params[3]) }
                    });
                    message.InfoBoxType = 1;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0x1fc:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-continental-cup-groups-title"), new Dictionary<string, string> { { "Cup Name", ContinentalComp.GetName((int)message.Params[1]) } });
                        // Group stage draw. Group Number is cast from Params[2] as a string,
                        // Params[4] is the first opponent, and Params[5] is the match date.
                        message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-continental-cup-groups-1"), new Dictionary<string, string> {
                            { "Cup Name", ContinentalComp.GetName((int)message.Params[1]) },
                            { "Club Name", Club.GetLink((int)message.Params[0]) },
                            { "Group Number", (string)message.Params[2] }
                        });
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-continental-cup-groups-2"), new Dictionary<string, string> {
                            { "Club Name", Club.GetLink((int)message.Params[0]) },
                            { "Opponent Club Name", Club.GetLink((int)message.Params[4]) },
                            {
                                "Date",
                                ((DateTime)message.Params[5]).ToString("dd/MM/yyyy")
                            }
                        });
                    }
                    break;

                case 0x1ff:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-cup-won-final-title"), new Dictionary<string, string> { { "Club", Club.GetName((int)message.Params[0]) } });
                        // Continental final won. The three paragraphs each follow two line breaks,
                        // so the body starts with blank lines.
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-cup-won-final"), new Dictionary<string, string> {
                            { "Club From Name", Club.GetLink((int)message.Params[0]) },
                            { "Cup Name", ContinentalComp.GetName((int)message.Params[1]) }
                        });
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-cup-manager-beatclub-final"), new Dictionary<string, string> {
                            { "Manager Name", ManagerData.GetName(0) },
                            { "Club Name", Club.GetLink((int)message.Params[2]) },
                            { "Cup Name", ContinentalComp.GetName((int)message.Params[1]) }
                        });
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("string-msg-cup-prizemoney"), new Dictionary<string, string> {
                            { "Club From Name", Club.GetLink((int)message.Params[0]) },
                            { "Amount", Helpers.GetValueText((int)message.Params[3], true) }
                        });
                    }
                    break;

                case 0xd9:
                    // Rating drop. SubType is rerolled on every call, and every variant ends with
                    // the training ground note.
                    message.SubType = Game.instance.Random.GetRand(0, 2);
                    message.Text = Translation.GetText("msg-rating-decrease-title");
                    switch (message.SubType) {
                        case 0:
                            message.FullText = Translation.TemplateReplace(Translation.GetText("msg-rating-decrease-1"), new Dictionary<string, string> {
                                { "Player Name", Player.GetLink((int)message.Params[0], false) },
                                { "Rating", message.Params[2].ToString() },
                                { "Previous Rating", message.Params[1].ToString() }
                            });
                            break;

                        case 1:
                            message.FullText = Translation.TemplateReplace(Translation.GetText("msg-rating-decrease-2"), new Dictionary<string, string> {
                                { "Player Name", Player.GetLink((int)message.Params[0], false) },
                                { "Rating", message.Params[2].ToString() },
                                { "Previous Rating", message.Params[1].ToString() }
                            });
                            break;

                        case 2:
                            message.FullText = Translation.TemplateReplace(Translation.GetText("msg-rating-decrease-3"), new Dictionary<string, string> {
                                { "Player Name", Player.GetLink((int)message.Params[0], false) },
                                { "Rating", message.Params[2].ToString() },
                                { "Previous Rating", message.Params[1].ToString() }
                            });
                            break;
                    }
                    message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.GetText("msg-rating-change-visit-training-ground");
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 502:
                    message.Text = Translation.GetText("msg-cup-lost-title");
                    // With four or more parameters, the text names the club in Params[3] that beat
                    // the user's manager; otherwise it names Params[0] as the losing club. The cup
                    // name comes from GetCupName with Params[2] and the nationality of Params[1].
                    if (message.Params.Count<object>() >= 4) {
                        message.FullText = Translation.TemplateReplace(Translation.GetText("msg-cup-manager-lostclub"), new Dictionary<string, string> {
                            { "Manager Name", ManagerData.GetName(0) },
                            { "Club Name", Club.GetLink((int)message.Params[3]) },
                            {
                                "Cup Name",
                                CountryData.GetCupName((int)message.Params[2], CountryData.GetNationality((int)message.Params[1]))
                            }
                        });
                    } else {
                        message.FullText = Translation.TemplateReplace(Translation.GetText("msg-cup-lost"), new Dictionary<string, string> {
                            { "Club From Name", Club.GetLink((int)message.Params[0]) },
                            {
                                "Cup Name",
                                CountryData.GetCupName((int)message.Params[2], CountryData.GetNationality((int)message.Params[1]))
                            }
                        });
                    }
                    break;

                case 0xcd:
                    // Shortlist bid sent. Params: 0 the club, 1 the player, 2 the value; SubType
                    // is rerolled on every call.
                    message.SubType = Game.instance.Random.GetRand(0, 1);
                    switch (message.SubType) {
                        case 0:
                            message.Text = Translation.TemplateReplace(Translation.GetText("msg-transfer-bid-shortlist-sent-title-1"), new Dictionary<string, string> {
                                { "Club Name", Club.GetName((int)message.Params[0]) },
                                { "Player Name", Player.GetSurname((int)message.Params[1]) }
                            });
                            message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-bid-shortlist-sent-1"), new Dictionary<string, string> {
                                { "Club Name", Club.GetLink((int)message.Params[0]) },
                                { "Value", Helpers.GetValueText(Convert.ToDouble(message.Params[2]), true) },
                                { "Player Name", Player.GetLink((int)message.Params[1], false) }
                            });
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.GetText("msg-transfer-bid-shortlist-advice-1");
                            break;

                        case 1:
                            message.Text = Translation.TemplateReplace(Translation.GetText("msg-transfer-bid-shortlist-sent-title-2"), new Dictionary<string, string> {
                                { "Club Name", Club.GetName((int)message.Params[0]) },
                                { "Player Name", Player.GetSurname((int)message.Params[1]) }
                            });
                            message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-bid-shortlist-sent-2"), new Dictionary<string, string> {
                                { "Club Name", Club.GetLink((int)message.Params[0]) },
                                { "Value", Helpers.GetValueText(Convert.ToDouble(message.Params[2]), true) },
                                { "Player Name", Player.GetLink((int)message.Params[1], false) }
                            });
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.GetText("msg-transfer-bid-shortlist-advice-2");
                            break;
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[1];
                    break;

                case 0x1f7:
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-cup-won-final-title"), new Dictionary<string, string> { { "Club", Club.GetName((int)message.Params[0]) } });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-cup-won-final"), new Dictionary<string, string> {
                        { "Club From Name", Club.GetLink((int)message.Params[0]) },
                        {
                            "Cup Name",
                            CountryData.GetCupName((int)message.Params[2], CountryData.GetNationality((int)message.Params[1]))
                        }
                    });
                    message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-cup-manager-beatclub-final"), new Dictionary<string, string> {
                        { "Manager Name", ManagerData.GetName(0) },
                        { "Club Name", Club.GetLink((int)message.Params[3]) },
                        {
                            "Cup Name",
                            CountryData.GetCupName((int)message.Params[2], CountryData.GetNationality((int)message.Params[1]))
                        }
                    });
                    message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-cup-prizemoney"), new Dictionary<string, string> {
                        { "Club From Name", Club.GetLink((int)message.Params[0]) },
                        { "Amount", Helpers.GetValueText(Convert.ToDouble(message.Params[4]), true) }
                    });
                    break;

                case 0xd7:
                    // Player retirement. Params: 0 the player, 1 the club.
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-player-retires-title"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[0], true) } });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-player-retires-1"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[1]) }, { "Player Name", Player.GetName((int)message.Params[0], true) } });
                    break;

                case 0xe9:
                    // Loan bid received. Params: 0 the bidding club, 1 the player. Info box type 8
                    // takes the player then the club, and a response is required.
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-loan-bid-received-title"), new Dictionary<string, string> { { "Club Name", Club.GetName((int)message.Params[0]) }, { "Player Name", Player.GetSurname((int)message.Params[1]) } });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-loan-bid-received-1a"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) }, { "Player Name", Player.GetLink((int)message.Params[1], false) } });
                    message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-loan-bid-received-1b"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[0]) }, { "Player Surname", Player.GetSurname((int)message.Params[1]) } });
                    message.InfoBoxType = 8;
                    message.InfoBoxID1 = (int)message.Params[1];
                    message.InfoBoxID2 = (int)message.Params[0];
                    message.ResponseRequired = true;
                    message.Important = true;
                    break;

                case 0xe7:
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-transfer-bidcompleted-loan-title"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[0]) } });
                    // Loan completed. Club Name 1 is always the user's club and Club Name 2 is
                    // Params[1]; Params[2] is the boxed end date.
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-bidcompleted-loan"), new Dictionary<string, string> {
                        { "Player Name", Player.GetLink((int)message.Params[0], false) },
                        { "Club Name 1", Club.GetLink(Game.GetCurrentUserClubID()) },
                        { "Club Name 2", Club.GetLink((int)message.Params[1]) }
                    });
                    message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-bidcompleted-loan-2"), new Dictionary<string, string> { { "Date", ((DateTime)message.Params[2]).ToString("ddd dd MMM yyyy") } });
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    message.ResponseRequired = false;
                    message.Important = true;
                    break;

                case 0xe8:
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-transfer-bidrejected-loan-title"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[0]) } });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-bidrejected-loan"), new Dictionary<string, string> {
                        { "Player Name", Player.GetLink((int)message.Params[0], false) },
                        { "Club Name 1", Club.GetLink(Game.GetCurrentUserClubID()) },
                        { "Club Name 2", Club.GetLink((int)message.Params[1]) }
                    });
                    // Loan rejected. Only reason codes 8, 5, 0x17 and 0x18 add a sentence; any
                    // other code adds nothing.
                    switch (((int)message.Params[2])) {
                        case 8:
                            message.FullText += Environment.NewLine + Environment.NewLine + Translation.GetText("msg-player-reject-reason-2");
                            break;

                        case 5:
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-4"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[1]) }, { "Player Name", Player.GetSurname((int)message.Params[0]) } });
                            break;

                        case 0x17:
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-11"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[1]) }, { "Player Name", Player.GetSurname((int)message.Params[0]) } });
                            break;

                        case 0x18:
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.TemplateReplace(Translation.GetText("msg-transfer-rejected-yourbid-reason-12"), new Dictionary<string, string> { { "Club Name", Club.GetLink((int)message.Params[1]) }, { "Player Name", Player.GetSurname((int)message.Params[0]) } });
                            break;
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    message.ResponseRequired = false;
                    message.Important = true;
                    break;

                case 0xda:
                    message.Text = Translation.GetText("msg-youth-promotion-title");
                    // Youth promotion of the player in Params[0].
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-youth-promotion-1"), new Dictionary<string, string> { { "Player Name", Player.GetLink((int)message.Params[0], false) } });
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0xf5:
                    message.Text = Translation.GetText("msg-squad-cap-reached-title");
                    // Squad limit notice with no parameters and no info box.
                    message.FullText = Translation.GetText("squad-cap-reached") + Environment.NewLine + Environment.NewLine + Translation.GetText("no-more-youth-players-allowed");
                    break;

                case 0xf4:
                    // Chairman signing. Params[0] is the player, linked in both the title and the
                    // body.
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-chairman-signing-title"), new Dictionary<string, string> { { "Player Name", Player.GetLink((int)message.Params[0], false) } });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-chairman-signing-message"), new Dictionary<string, string> { { "Player Name", Player.GetLink((int)message.Params[0], false) } });
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0xe2:
                    // Pending incoming transfer. Params: 1 the player, 2 the selling club or 0, 3
                    // the transfer date, whose month name appears in the title.
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-incoming-pending-transfer-title"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[1]) }, { "Month Name", ((DateTime)message.Params[3]).ToString("MMMM") } });
                    // A selling club of 0 selects the free-agent wording, which reads no club.
                    if (((int)message.Params[2]) == 0) {
                        message.FullText = Translation.TemplateReplace(Translation.GetText("msg-incoming-free-agent-pending-transfer-message"), new Dictionary<string, string> { { "Player Name", Player.GetLink((int)message.Params[1], false) }, { "Date", ((DateTime)message.Params[3]).ToString("ddd dd MMM yyyy") } });
                    } else {
                        message.FullText = Translation.TemplateReplace(Translation.GetText("msg-incoming-pending-transfer-message"), new Dictionary<string, string> {
                            { "Player Name", Player.GetLink((int)message.Params[1], false) },
                            { "Club Name", Club.GetLink((int)message.Params[2]) },
                            { "Date", ((DateTime)message.Params[3]).ToString("ddd dd MMM yyyy") }
                        }) + ". ";
                        message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.GetText("msg-incoming-pending-transfer-positive-balance");
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[1];
                    break;

                case 0xe5:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        message.Text = Translation.GetText("string-msg-transfer-fallen-through-title");
                        // Transfer fallen through. Params: 0 the managed club, 1 the player, 2 the
                        // other club.
                        message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-transfer-fallen-through-1"), new Dictionary<string, string> {
                            { "Player Name", Player.GetProfileLink((int)message.Params[1]) },
                            {
                                "Club Name",
                                Club.GetLink((int)message.Params[2])
                            },
                            {
                                "Managed Club Name",
                                Club.GetLink((int)message.Params[0])
                            }
                        });
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[1];
                    break;

                case 0xe3:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        message.Text = Translation.GetText("string-msg-outgoing-transfer-agreed-title");
                        // Outgoing transfer agreed. Params: 1 the player, 2 the buying club, 3 the
                        // date.
                        message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-outgoing-transfer-agreed-1"), new Dictionary<string, string> {
                            { "Player Name", Player.GetProfileLink((int)message.Params[1]) },
                            { "Club Name", Club.GetLink((int)message.Params[2]) },
                            { "Date", ((DateTime)message.Params[3]).ToString("dd/MM/yyyy") }
                        });
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[1];
                    break;

                case 0xf1:
                    if (message.SubType == -1) {
                        message.SubType = 0;
                    }
                    if (message.SubType == 0) {
                        // Reminder about a pending incoming transfer, with the full month name in
                        // the title and a short day/month/two-digit-year date in the body.
                        message.Text = Translation.TemplateReplace(Translation.GetText("string-msg-incoming-pending-transfer-reminder-title"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[0], false) }, { "Month Name", Helpers.GetFullMonthName((DateTime)message.Params[1]) } });
                        message.FullText = Translation.TemplateReplace(Translation.GetText("string-msg-incoming-pending-transfer-reminder-message"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[0], false) }, { "Date", ((DateTime)message.Params[1]).ToString("dd/MM/yy") } });
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 220:
                    // Long-term injury. SubType is rerolled on every call, and both variants share
                    // the same advice text.
                    message.SubType = Game.instance.Random.GetRand(1);
                    switch (message.SubType) {
                        case 0:
                            message.Text = Translation.TemplateReplace(Translation.GetText("msg-inj-player-longterm-title-1"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[0]) } });
                            message.FullText = Translation.TemplateReplace(Translation.GetText("msg-inj-player-longterm-1"), new Dictionary<string, string> { { "Player Name", Player.GetLink((int)message.Params[0], false) } });
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.GetText("msg-inj-player-longterm-advice-1");
                            break;

                        case 1:
                            message.Text = Translation.TemplateReplace(Translation.GetText("msg-inj-player-longterm-title-2"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[0]) } });
                            message.FullText = Translation.TemplateReplace(Translation.GetText("msg-inj-player-longterm-2"), new Dictionary<string, string> { { "Player Name", Player.GetLink((int)message.Params[0], false) } });
                            message.FullText = (message.FullText + Environment.NewLine) + Environment.NewLine + Translation.GetText("msg-inj-player-longterm-advice-1");
                            break;
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0xef:
                    // Player released. Params: 0 the player, 1 the club.
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-player-released-title"), new Dictionary<string, string> { { "Player Name", Player.GetSurname((int)message.Params[0]) }, { "Club Name", Club.GetName((int)message.Params[1]) } });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-player-released-1"), new Dictionary<string, string> { { "Player Name", Player.GetLink((int)message.Params[0], false) }, { "Club Name", Club.GetLink((int)message.Params[1]) } });
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0xea:
                    // When Params[1] equals Params[2], the bid-cancelled wording is used;
                    // otherwise the deal-cancelled wording. Both name the club in Params[2].
                    if (((int)message.Params[1]) == ((int)message.Params[2])) {
                        message.Text = Translation.TemplateReplace(Translation.GetText("msg-transfer-bidcancelled-title"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[0], false) } });
                        message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-bidcancelled"), new Dictionary<string, string> { { "Club Name", Club.GetName((int)message.Params[2]) }, { "Player Name", Player.GetName((int)message.Params[0], false) } });
                    } else {
                        message.Text = Translation.TemplateReplace(Translation.GetText("msg-transfer-dealcancelled-title"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[0], false) } });
                        message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-dealcancelled"), new Dictionary<string, string> { { "Club Name", Club.GetName((int)message.Params[2]) }, { "Player Name", Player.GetName((int)message.Params[0], false) } });
                    }
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0xd5:
                    // Contract offer withdrawn. Params: 0 the player, 2 the club.
                    message.Text = Translation.TemplateReplace(Translation.GetText("msg-contract-withdrawn-title"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[0], false) } });
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-contract-withdrawn-1"), new Dictionary<string, string> { { "Club Name", Club.GetName((int)message.Params[2]) }, { "Player Name", Player.GetName((int)message.Params[0], false) } });
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0xe4:
                    message.Text = Translation.GetText("msg-transfer-completed-title");
                    // Transfer completed. Params: 0 the club, 1 the player.
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-transfer-completed-1"), new Dictionary<string, string> { { "Player Name", Player.GetName((int)message.Params[1], false) }, { "Club Name", Club.GetName((int)message.Params[0]) } });
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[1];
                    break;

                case 0x1f8:
                    message.Text = Translation.GetText("msg-cup-lost-title");
                    // Cup final lost. The cup name is built from Params[2] and the nationality of
                    // Params[1].
                    message.FullText = Translation.TemplateReplace(Translation.GetText("msg-cup-lost-final"), new Dictionary<string, string> {
                        { "Club From Name", Club.GetName((int)message.Params[0]) },
                        {
                            "Cup Name",
                            CountryData.GetCupName((int)message.Params[2], CountryData.GetNationality((int)message.Params[1]))
                        }
                    });
                    message.InfoBoxType = 1;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;

                case 0x7d0:
                    string complaintText;
                    // Player complaint. Params[1] picks the text: 0x3e9, 0x3ea and 0x3eb have
                    // their own, and every other value uses the wants-more-games text.
                    switch (((int)message.Params[1])) {
                        default:
                            complaintText = Translation.GetText("player-wants-more-games");
                            break;

                        case 0x3e9:
                            complaintText = Translation.GetText("player-upset-num-appearances");
                            break;

                        case 0x3ea:
                            complaintText = Translation.GetText("player-not-happy-num-appearances");
                            break;

                        case 0x3eb:
                            complaintText = Translation.GetText("player-angry-num-appearances");
                            break;
                    }
                    message.Text = Translation.GetText("randev-title-player");
                    message.FullText = Translation.TemplateReplace(complaintText, new Dictionary<string, string> { { "Player", Player.GetName((int)message.Params[0], false) } });
                    message.InfoBoxType = 2;
                    message.InfoBoxID1 = (int)message.Params[0];
                    break;
            }
            // Titles longer than 40 characters are cut to 40 and given "...", so a 55-character
            // title becomes 43 characters. This runs only after a branch finishes without an
            // exception.
            if (message.Text.Length > 40) {
                message.Text = message.Text.Substring(0, 40);
                message.Text += "...";
            }
        } catch (Exception exception) {
            // The exception is logged with message.Type, and the title and body are replaced with
            // error text. Since FullText is then non-empty, later calls return early and the error
            // text stays.
            Debug.LogError("Message::GenerateText() - exception whilst generating text for type " + message.Type + " (" + exception.Message + ")", null);
            message.Text = "ERROR: Message type " + message.Type;
            message.FullText = exception.Message;
        }
    }
}
