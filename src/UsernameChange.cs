using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The username is kept in the prefs and sent to the server, which keeps it as the customer's
/// ManagerName (the sync compares the two and sends the local one again when they differ).
/// </summary>
public static class UsernameChange
{
    public static void ChangeUsername(string username, bool showModal)
    {
        PlayerPrefs.SetString(Constants.PLAYER_USERNAME_KEY, username);

        Dictionary<string, string> form = new Dictionary<string, string>();
        form.Add("action", "changeusername");
        form.Add("custid", PlayerPrefs.GetString("prefservercid"));
        form.Add("username", username);

        Game.instance.gameObject.AddComponent<AjaxRequest>().Post(form, (WWW response) =>
        {
            if (showModal)
            {
                Helpers.ShowToast(Translation.GetText(Helpers.WebRequestSuccessful(response) ? "username-changed" : "username-change-offline"));
            }
        });
    }
}
