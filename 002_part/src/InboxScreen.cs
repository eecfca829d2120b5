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
        foreach (Transform row in list)
        {
            row.gameObject.SetActive(false);
        }
        for (int i = messages.Count - 1; i >= 0; i--)
        {
            Message message = messages[i];
            Transform row = list.Find("Message" + (messages.Count - 1 - i));
            row.gameObject.SetActive(true);
            row.Find("Date").GetComponent<Text>().text = message.Date.ToString("ddd dd MMM");
            row.Find("Title").GetComponent<Text>().text = message.Text;
            row.Find("New").gameObject.SetActive(!message.Read);
            row.Find("New").GetComponent<Text>().text = Translation.GetText("new");

            Button button = row.GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() => ReadMessage(message));
        }
    }

    private void ReadMessage(Message message)
    {
        message.Read = true;
        DrawInbox();
        ModalController.Instance().ShowInboxMessageModal(message);
    }
}
