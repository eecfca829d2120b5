/*
 * Shows the managed club's messages in reusable rows and handles answering them and filling their
 * info boxes. Each DrawInbox call rebuilds the rows from scratch. Clicking a row marks the message
 * read, redraws the inbox, then opens the message in the modal. Answer closes a question, sends
 * any reaction listed in Reactions, runs the bid or transfer-list follow-up, and redraws the inbox
 * when it is showing. DrawInfoBox fills a given box with club and player rows chosen by the
 * message's InfoBoxType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The managed club's messages, newest first; a click reads one in the message modal.
/// </summary>
public class InboxScreen : MonoBehaviour
{
    /// <summary>
    /// Opens the inbox (after a saved game has loaded).
    /// </summary>
    public void DrawInboxScreen()
    {
        UI.GetInstance().ChangeScreen(Constants.SCREEN_ID_INBOX, null);
    }

    public void DrawInbox()
    {
        List<Message> messages = Game.instance.ManagedClub[Game.instance.g_currUser].messages;
        int unread = messages.FindAll(m => !m.Read).Count;
        transform.Find("Title").GetComponent<Text>().text = Translation.GetText("inbox") + " (" + unread + " " + Translation.GetText("unread") + ")";
        transform.Find("NoMessages").gameObject.SetActive(messages.Count == 0);
        transform.Find("NoMessages").GetComponent<Text>().text = Translation.GetText(Constants.CONST_STRING_NO_INBOX_MESSAGES);

        Transform list = transform.Find("Messages");
        // Rows are reused between draws, so all of them are hidden first and only the rows for
        // current messages are shown again.
        foreach (Transform row in list)
        {
            row.gameObject.SetActive(false);
        }
        // Walks the list backwards so that row Message0 shows the last message. With 3 messages,
        // row 0 shows index 2 and row 2 shows index 0. A row must exist for every message, because
        // Find returns null for a missing name.
        for (int i = messages.Count - 1; i >= 0; i--)
        {
            Message message = messages[i];
            Transform row = list.Find("Message" + (messages.Count - 1 - i));
            row.gameObject.SetActive(true);
            // The day and month names follow the current culture.
            row.Find("Date").GetComponent<Text>().text = message.Date.ToString("ddd dd MMM");
            row.Find("Title").GetComponent<Text>().text = Helpers.RemoveLinkText(message.Text);
            row.Find("New").gameObject.SetActive(!message.Read);
            row.Find("New").GetComponent<Text>().text = Translation.GetText("new");

            Button button = row.GetComponent<Button>();
            // Old listeners are removed because the row may have held another message before. The
            // lambda captures this iteration's message.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => ReadMessage(message));
        }
    }

    private void ReadMessage(Message message)
    {
        // The message is marked read before the redraw so that the unread count and the New badge
        // update.
        message.Read = true;
        DrawInbox();
        ModalController.Instance().ShowInboxMessageModal(message);
    }

    /// <summary>
    /// The message an answer leads to, by the question's type, its numbered question (cup draw
    /// and goals questions) and the answer's index: Constants' CONST_MESSAGE_RANDEV_*_RESP_n.
    /// Answers with no such message have none.
    /// </summary>
    private static readonly Dictionary<string, int> Reactions = new Dictionary<string, int>
    {
        { "600--3", Constants.CONST_MESSAGE_RANDEV_SIGNING_EXPENSIVE_RESP_3 },
        { "604--4", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_GENERAL_RESP_4 },
        { "605--3", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_CHALLENGE_RESP_3 },
        { "606--0", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_FAVOURITES_RESP_0 },
        { "607--0", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_RESP_0 },
        { "607--2", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_UNDERPERFORMING_RESP_2 },
        { "608--0", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_0 },
        { "608--1", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_1 },
        { "608--3", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_3 },
        { "608--4", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_KEY_PLAYER_RESP_4 },
        { "609--0", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_0 },
        { "609--3", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_3 },
        { "609--4", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_DROP_PLAYER_RESP_4 },
        { "610--3", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_PERFORMANCE_RESP_3 },
        { "611--0", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS_RESP_0 },
        { "611--2", Constants.CONST_MESSAGE_RANDEV_RIVALGAME_INTERESTING_RESULTS_RESP_2 },
        { "651-0-4", Constants.CONST_MESSAGE_RANDEV_CUP_DRAW_0_4 },
        { "651-1-4", Constants.CONST_MESSAGE_RANDEV_CUP_DRAW_1_4 },
        { "651-7-0", Constants.CONST_MESSAGE_RANDEV_CUP_DRAW_7_0 },
        { "651-8-0", Constants.CONST_MESSAGE_RANDEV_CUP_DRAW_8_0 },
        { "658-2-4", Constants.CONST_MESSAGE_RANDEV_GOALS_2_4 },
        { "669--0", Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_0 },
        { "669--1", Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_1 },
        { "669--2", Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_2 },
        { "669--3", Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_3 },
        { "669--4", Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_4 },
        { "669--5", Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING_RESP_5 },
        { "670--0", Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_0 },
        { "670--1", Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_1 },
        { "670--2", Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_2 },
        { "670--3", Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_3 },
        { "670--4", Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_4 },
        { "670--5", Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB_RESP_5 }
    };

    /// <summary>
    /// The manager's answer to a question: the question is closed with the answer under it, its
    /// reaction message arrives with the question's params, the last discipline answer (the
    /// one a listed player is not offered) puts the player on the transfer list, and a club's bid
    /// for the user's player is accepted (the first answer) or rejected.
    /// </summary>
    public static void Answer(Message message, QuestionDetails answer)
    {
        // Clearing the questions and the flag means the message no longer asks for a response. The
        // answer follows a blank line.
        message.questions = null;
        message.ResponseRequired = false;
        message.FullText += Environment.NewLine + Environment.NewLine + answer.text;
        int reaction;
        // The key joins the message type, the question number and the answer index with dashes. A
        // question with no number leaves the middle empty, as in 669--5, while question 7 of 651
        // answered with index 0 gives 651-7-0.
        if (Reactions.TryGetValue(answer.msgType + "-" + answer.qType + "-" + answer.i, out reaction))
        {
            Messages.Add(reaction, message.Params);
        }
        if (message.Type == Constants.CONST_MESSAGE_TYPE_TRANSFER_BID_RECEIVED || message.Type == Constants.CONST_MESSAGE_TYPE_LOAN_BID_RECEIVED)
        {
            // Answer index 0 accepts and any other index rejects. Params[1] is passed first and
            // Params[0] second.
            Transfers.AnswerBid(Convert.ToInt32(message.Params[1]), Convert.ToInt32(message.Params[0]), answer.i == 0);
        }
        // Only discipline training and nightclub messages list a player, taken from Params[0].
        if (answer.i == 5 && (message.Type == Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_TRAINING || message.Type == Constants.CONST_MESSAGE_RANDEV_DISCIPLINE_NIGHTCLUB))
        {
            Transfers.AddToTransferList(Convert.ToInt32(message.Params[0]));
        }
        // Only a visible inbox is redrawn, so its rows show the question as answered.
        InboxScreen inbox = UI.GetInstance().inboxScreen;
        if (inbox != null && inbox.gameObject.activeInHierarchy)
        {
            inbox.DrawInbox();
        }
    }

    /// <summary>
    /// The box a message names (InfoBoxType): the club (1), the two clubs of a match (3), the
    /// player (2, 6, 7, 9, 11), the player and the bidding club (8), the managed club's balance (5),
    /// or the team of the month (4) or season (12) the message carries. A player opens his profile.
    /// </summary>
    public static void DrawInfoBox(Transform box, Message message)
    {
        // Rows from the previous message are hidden first. Clubs and players are gathered by type,
        // and their rows are drawn after the switch.
        UIRows.HideRows(box);
        List<int> clubs = new List<int>();
        List<PlayerForBestTeam> players = new List<PlayerForBestTeam>();
        switch (message.InfoBoxType)
        {
            case 1:
                clubs.Add(message.InfoBoxID1);
                break;
            case 3:
                clubs.Add(message.InfoBoxID1);
                clubs.Add(message.InfoBoxID2);
                break;
            case 2:
            case 6:
            case 7:
            case 9:
            case 11:
                players.Add(new PlayerForBestTeam { playerID = message.InfoBoxID1, clubID = Player.GetClubID(message.InfoBoxID1) });
                break;
            case 8:
                players.Add(new PlayerForBestTeam { playerID = message.InfoBoxID1, clubID = Player.GetClubID(message.InfoBoxID1) });
                clubs.Add(message.InfoBoxID2);
                break;
            case 5:
                UIRows.SetText(UIRows.ShowRow(box, "Balance"), "Text", Translation.GetText("balance") + ": " + Helpers.GetValueText(Game.GetCurrentUserClub(Game.instance.g_currUser).Balance, true));
                break;
            case 4:
            case 12:
                // If Params[0] is not a BestTeamDictionary, no players are gathered and the box
                // ends up hidden. Groups are flattened in the dictionary's order.
                BestTeamDictionary team = message.Params[0] as BestTeamDictionary;
                if (team != null)
                {
                    foreach (PlayerForBestTeamList group in team.List.Values)
                    {
                        players.AddRange(group.List);
                    }
                }
                break;
        }
        foreach (int clubId in clubs)
        {
            Transform row = UIRows.ShowRow(box, "Club" + clubId);
            UIRows.SetText(row, "Name", Club.GetName(clubId));
            int position = Club.GetLeaguePosition(clubId);
            // A position of 0 or below shows no position line.
            if (position > 0)
            {
                UIRows.SetText(row, "Position", Translation.GetText("position") + ": " + Helpers.GetOrdinalString(position));
            }
        }
        foreach (PlayerForBestTeam player in players)
        {
            int playerId = player.playerID;
            Transform row = UIRows.ShowPlayerRow(box, playerId);
            // A club ID of 0 or below shows the free-agent text. Each button opens its own row's
            // player through the copied playerId.
            UIRows.SetText(row, "Club", player.clubID > 0 ? Club.GetName(player.clubID) : Translation.GetText("free-agent"));
            UIRows.SetButton(row, null, () => ModalController.Instance().ShowPlayerProfileModal(playerId));
        }
        // The balance box shows without any club or player rows. Every other type shows only if it
        // gathered a club or a player, so unknown types hide the box.
        box.gameObject.SetActive(message.InfoBoxType == 5 || clubs.Count + players.Count > 0);
    }
}
