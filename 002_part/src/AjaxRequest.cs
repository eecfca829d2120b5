using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AjaxRequest : MonoBehaviour
{
    /// <summary>
    /// Runs on Game.instance, because requests are also made with new AjaxRequest() and have no
    /// object of their own to run a coroutine on.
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
        WWW www = new WWW(Constants.SP_URL, postForm);
        yield return www;

        if (callback != null)
        {
            callback(www);
        }
    }
}
