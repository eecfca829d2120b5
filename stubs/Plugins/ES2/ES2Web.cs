// Stand-in for Easy Save 2's ES2Web: uploads and downloads save files over HTTP through the engine's WWW.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ES2Web
{
    private readonly string url;
    private byte[] downloaded;

    public ES2Web(string url)
    {
        this.url = url;
    }

    // Whether the last upload or download failed.
    public bool isError { get; private set; }

    // POSTs the local file's bytes as the request body; the URL's query names the file.
    public IEnumerator UploadFile(string localFile)
    {
        string file, tag;
        ES2Data.ParsePath(localFile, out file, out tag);
        if (!File.Exists(file))
        {
            Debug.LogError("ES2Web: no local file '" + localFile + "' to upload.");
            isError = true;
            yield break;
        }
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Content-Type"] = "application/octet-stream";
        WWW www = new WWW(url, File.ReadAllBytes(file), headers);
        yield return www;
        isError = !string.IsNullOrEmpty(www.error);
        if (isError)
        {
            Debug.LogError("ES2Web: upload of '" + localFile + "' failed: " + www.error);
        }
    }

    // GETs the URL; its reply is the save file's bytes.
    public IEnumerator Download()
    {
        downloaded = null;
        WWW www = new WWW(url);
        yield return www;
        isError = !string.IsNullOrEmpty(www.error);
        if (isError)
        {
            Debug.LogError("ES2Web: download from '" + url + "' failed: " + www.error);
            yield break;
        }
        downloaded = www.bytes;
    }

    // Reads a tag of the downloaded file; a component is made on a new game object, never filled
    // into one that exists.
    public T Load<T>(string tag)
    {
        if (downloaded == null)
        {
            throw new System.Exception("ES2Web: nothing was downloaded from '" + url + "'.");
        }
        return (T)ES2Data.ReadValue(ES2Data.GetEntry(ES2Data.ReadDocument(downloaded), tag, url + "?tag=" + tag), typeof(T), null);
    }
}
