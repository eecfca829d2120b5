// Stand-in for the Unity engine's UnityWebRequest: real HTTP, but only to the local server stand-in (GAME_SERVER_URL).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal UnityWebRequest m_Request;

        byte[] Received { get { return m_Request != null ? m_Request.ResponseData : null; } }

        public bool isDone { get { return Received != null; } }
        public byte[] data { get { return Received ?? new byte[0]; } }
        public string text { get { return Web.DecodeText(Received); } }
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public static string GetContent(UnityWebRequest www) { return www.downloadHandler != null ? www.downloadHandler.text : ""; }
    }

    public class UploadHandler : IDisposable
    {
        internal byte[] m_Data;

        public byte[] data { get { return m_Data; } }
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
            Track();
        }

        public UnityWebRequest webRequest { get; private set; }
        internal override bool Ready { get { return webRequest.isDone; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError
        }

        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";

        readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
        WebCall m_Call;
        bool m_Aborted;

        public UnityWebRequest() : this(null, kHttpVerbGET) { }
        public UnityWebRequest(string url) : this(url, kHttpVerbGET) { }
        public UnityWebRequest(string url, string method) : this(url, method, null, null) { }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }

        WebResponse Done { get { return m_Call != null && m_Call.IsDone ? m_Call.Response : null; } }

        internal byte[] ResponseData { get { WebResponse r = Done; return r != null ? r.data : null; } }

        public bool isDone { get { return m_Aborted || Done != null; } }
        public bool isNetworkError { get { WebResponse r = Done; return m_Aborted || (r != null && r.error != null && r.code == 0); } }
        public bool isHttpError { get { WebResponse r = Done; return r != null && r.code >= 400; } }
        public long responseCode { get { WebResponse r = Done; return r != null ? r.code : 0; } }
        public string error { get { WebResponse r = Done; return m_Aborted ? "Request aborted" : r != null ? r.error : null; } }
        /// <summary>
        /// Progress here is only 0 before completion and 1 after, while Unity reports the fraction
        /// transferred so far.
        /// </summary>
        public float downloadProgress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public ulong downloadedBytes { get { WebResponse r = Done; return r != null ? (ulong)r.data.Length : 0UL; } }

        public Result result
        {
            get
            {
                if (!isDone) return Result.InProgress;
                if (isNetworkError) return Result.ConnectionError;
                if (isHttpError) return Result.ProtocolError;
                return Result.Success;
            }
        }

        public void SetRequestHeader(string name, string value) { m_Headers[name] = value; }
        public string GetRequestHeader(string name) { string v; return m_Headers.TryGetValue(name, out v) ? v : null; }

        public string GetResponseHeader(string name)
        {
            WebResponse r = Done;
            string v;
            return r != null && r.headers.TryGetValue(name.ToUpperInvariant(), out v) ? v : null;
        }

        public Dictionary<string, string> GetResponseHeaders()
        {
            WebResponse r = Done;
            return r != null ? new Dictionary<string, string>(r.headers) : null;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second send in this stub reuses the first call and returns a new operation for it,
            // where Unity throws InvalidOperationException once a request has already been sent.
            if (m_Call == null)
            {
                byte[] body = uploadHandler != null ? uploadHandler.data : null;
                if (uploadHandler != null && uploadHandler.contentType != null && !m_Headers.ContainsKey("Content-Type"))
                    m_Headers["Content-Type"] = uploadHandler.contentType;
                m_Call = Web.Start(method ?? kHttpVerbGET, url, body, m_Headers, timeout);
            }
            if (downloadHandler != null) downloadHandler.m_Request = this;
            return new UnityWebRequestAsyncOperation(this);
        }

        [Obsolete("Use SendWebRequest")]
        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        /// <summary>
        /// Abort here only sets a flag, so the call carries on and the request just reads as done
        /// with a connection error, whereas Unity's Abort stops the transfer.
        /// </summary>
        public void Abort() { m_Aborted = true; }
        /// <summary>
        /// Dispose does nothing in this stub, whereas Unity's frees the request and, by default,
        /// disposes its download and upload handlers.
        /// </summary>
        public void Dispose() { }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Post(string uri, string postData)
        {
            byte[] body = Encoding.UTF8.GetBytes(postData ?? "");
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(body) { contentType = "application/x-www-form-urlencoded" });
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            UnityWebRequest r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data));
            foreach (KeyValuePair<string, string> h in formData.headers) r.SetRequestHeader(h.Key, h.Value);
            return r;
        }

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            WWWForm form = new WWWForm();
            foreach (KeyValuePair<string, string> f in formFields) form.AddField(f.Key, f.Value);
            return Post(uri, form);
        }

        public static string EscapeURL(string s) { return WWW.EscapeURL(s); }
        public static string UnEscapeURL(string s) { return WWW.UnEscapeURL(s); }
    }
}
