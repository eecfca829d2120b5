using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AjaxRequest : MonoBehaviour
{
    /// <summary>
    /// Posts the form to the game server and hands the reply to the callback, also when the request
    /// failed (the reply text is then empty). The server's session cookie is kept in the
    /// prefssessionid pref and sent back with every later request. Runs on Game.instance, because
    /// requests are also made with new AjaxRequest() and have no object of their own to run a
    /// coroutine on.
    /// </summary>
    public void Post(Dictionary<string, string> form, Action<WWW> callback)
    {
        WWWForm postForm = new WWWForm();
        foreach (KeyValuePair<string, string> field in form)
        {
            postForm.AddField(field.Key, field.Value);
        }
        Game.instance.StartCoroutine(SendPost(postForm, callback));
    }

    private IEnumerator SendPost(WWWForm postForm, Action<WWW> callback)
    {
        Dictionary<string, string> headers = postForm.headers;
        if (PlayerPrefs.HasKey(Constants.PREFS_SESSION_ID))
        {
            headers["Cookie"] = PlayerPrefs.GetString(Constants.PREFS_SESSION_ID);
        }
        WWW www = new WWW(Constants.SP_URL, postForm.data, headers);
        yield return www;

        if (Helpers.WebRequestSuccessful(www))
        {
            string cookie;
            if (www.responseHeaders.TryGetValue("SET-COOKIE", out cookie))
            {
                PlayerPrefs.SetString(Constants.PREFS_SESSION_ID, cookie.Split(';')[0]);
            }
        }
        else
        {
            Debug.LogWarning("Server request failed: " + www.error);
            Game.HasInitialAjaxFailes = true;
        }

        if (callback != null)
        {
            callback(www);
        }
    }
}
