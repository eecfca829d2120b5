// Stand-in for the Unity engine's WWW and WWWForm: real HTTP, but only to the local server stand-in (GAME_SERVER_URL).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    internal sealed class WebResponse
    {
        internal long code;
        internal byte[] data = new byte[0];
        internal string error;
        internal Dictionary<string, string> headers = new Dictionary<string, string>();
    }

    // One request: sent on a background task; seen as finished from the frame after it was sent (busy loops see it at once).
    internal sealed class WebCall
    {
        readonly Task<WebResponse> m_Task;
        readonly int m_StartFrame;
        readonly bool m_Immediate;
        int m_SameFramePolls;

        internal WebCall(string method, string url, byte[] body, Dictionary<string, string> headers, int timeoutSeconds)
        {
            m_StartFrame = Time.frameCount;
            m_Task = Web.Send(method, url, body, headers, timeoutSeconds);
            m_Immediate = m_Task.IsCompleted;
        }

        internal bool IsDone
        {
            get
            {
                if (!m_Task.IsCompleted) return false;
                return m_Immediate || Time.frameCount > m_StartFrame || ++m_SameFramePolls > 1000;
            }
        }

        internal bool TaskDone { get { return m_Task.IsCompleted; } }

        internal WebResponse Response { get { return m_Task.IsCompleted ? m_Task.Result : null; } }

        internal void Wait(int ms) { try { m_Task.Wait(ms); } catch (Exception) { } }
    }

    internal static class Web
    {
        static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { UseProxy = false, UseCookies = false, AllowAutoRedirect = true }) { Timeout = Timeout.InfiniteTimeSpan };
        static readonly List<WebCall> s_Pending = new List<WebCall>();

        // The server stand-in's base URL; only a loopback address is taken, so no request leaves the machine.
        internal static string ServerBase
        {
            get
            {
                string s = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
                Uri u;
                if (string.IsNullOrEmpty(s) || !Uri.TryCreate(s, UriKind.Absolute, out u) || !u.IsLoopback) return null;
                return s.TrimEnd('/');
            }
        }

        // Keeps the path and query of the URL and puts the server stand-in in place of its scheme, host and port.
        internal static string Rewrite(string url)
        {
            string server = ServerBase;
            if (server == null) return null;
            Uri u;
            if (Uri.TryCreate(url, UriKind.Absolute, out u) && (u.Scheme == "http" || u.Scheme == "https"))
                return server + u.PathAndQuery;
            if (url.StartsWith("/")) return server + url;
            return server + "/" + url;
        }

        internal static Task<WebResponse> Send(string method, string url, byte[] body, Dictionary<string, string> headers, int timeoutSeconds)
        {
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                return Task.FromResult(ReadFile(url));
            string target = url == null ? null : Rewrite(url);
            if (target == null)
                return Task.FromResult(new WebResponse { error = "offline" });
            Task<WebResponse> t = Task.Run(() => SendAsync(method, target, body, headers, timeoutSeconds));
            return t;
        }

        static WebResponse ReadFile(string url)
        {
            string path = Uri.UnescapeDataString(url.Substring("file://".Length));
            if (!File.Exists(path)) return new WebResponse { error = "Cannot open file " + path };
            return new WebResponse { code = 200, data = File.ReadAllBytes(path) };
        }

        static async Task<WebResponse> SendAsync(string method, string url, byte[] body, Dictionary<string, string> headers, int timeoutSeconds)
        {
            WebResponse r = new WebResponse();
            try
            {
                using (HttpRequestMessage req = new HttpRequestMessage(new HttpMethod(method), url))
                using (CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 60)))
                {
                    string contentType = null;
                    if (body != null) req.Content = new ByteArrayContent(body);
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) { contentType = h.Value; continue; }
                            if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                                req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                    if (req.Content != null)
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                    using (HttpResponseMessage resp = await s_Client.SendAsync(req, cts.Token).ConfigureAwait(false))
                    {
                        r.code = (long)resp.StatusCode;
                        r.data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers) r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Content.Headers) r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        if (r.code >= 400) r.error = r.code + " " + resp.ReasonPhrase;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                r.error = "Request timeout";
            }
            catch (Exception e)
            {
                r.error = "Cannot connect to destination host (" + e.GetBaseException().Message + ")";
            }
            return r;
        }

        internal static WebCall Start(string method, string url, byte[] body, Dictionary<string, string> headers, int timeoutSeconds)
        {
            WebCall c = new WebCall(method, url, body, headers, timeoutSeconds);
            lock (s_Pending) s_Pending.Add(c);
            return c;
        }

        internal static bool AnyPending
        {
            get
            {
                lock (s_Pending)
                {
                    s_Pending.RemoveAll(c => c.IsDone);
                    return s_Pending.Count > 0;
                }
            }
        }

        // At the start of a frame: lets every request sent before finish (so their results land at the same frame each run)
        // and completes the async operations waiting on them.
        internal static void WaitForPending()
        {
            WebCall[] calls;
            lock (s_Pending) calls = s_Pending.ToArray();
            foreach (WebCall c in calls) c.Wait(60000);
            lock (s_Pending) s_Pending.RemoveAll(c => c.TaskDone);
        }

        internal static void Reset()
        {
            lock (s_Pending) s_Pending.Clear();
        }

        internal static string DecodeText(byte[] data)
        {
            if (data == null) return "";
            int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(data, skip, data.Length - skip);
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly string m_Url;
        readonly WebCall m_Call;
        Texture2D m_Texture;

        public WWW(string url) : this(url, null, null, "GET") { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers, "POST") { }

        public WWW(string url, byte[] postData) : this(url, postData, null, "POST") { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, "POST") { }

        WWW(string url, byte[] postData, Dictionary<string, string> headers, string method)
        {
            m_Url = url;
            // A request here fails with "Request timeout" after 60 seconds, a limit Unity's WWW
            // does not impose.
            m_Call = Web.Start(postData == null ? "GET" : method, url, postData, headers, 60);
        }

        public string url { get { return m_Url; } }
        public ThreadPriority threadPriority { get; set; } = ThreadPriority.Normal;
        public bool isDone { get { return m_Call.IsDone; } }
        public override bool keepWaiting { get { return !isDone; } }
        /// <summary>
        /// Unity reports partial progress between 0 and 1, but this stub gives only 0 until the
        /// request is done and 1 after.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }

        WebResponse Done { get { return isDone ? m_Call.Response : null; } }

        public string error { get { WebResponse r = Done; return r == null ? null : r.error; } }
        public byte[] bytes { get { WebResponse r = Done; return r == null ? new byte[0] : r.data; } }
        public string text { get { WebResponse r = Done; return r == null ? "" : Web.DecodeText(r.data); } }

        public Dictionary<string, string> responseHeaders
        {
            get { WebResponse r = Done; return r == null ? new Dictionary<string, string>() : new Dictionary<string, string>(r.headers); }
        }

        public Texture2D texture
        {
            // Unity decodes the downloaded bytes into this texture, but here it is a new blank 2x2
            // texture that never holds the response.
            get { if (m_Texture == null) m_Texture = new Texture2D(2, 2); return m_Texture; }
        }

        /// <summary>
        /// Unity's Dispose aborts an unfinished request, but this stub does nothing and the request
        /// runs to completion.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString((s ?? "").Replace('+', ' ')); }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, byte[]>> m_Fields = new List<KeyValuePair<string, byte[]>>();
        readonly List<string[]> m_Files = new List<string[]>();
        readonly List<byte[]> m_FileData = new List<byte[]>();
        /// <summary>
        /// Unity generates a random boundary for each form, but here every form shares this fixed
        /// boundary.
        /// </summary>
        readonly string m_Boundary = "----formboundary7MA4YWxkTrZu0gW";

        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
        public void AddField(string fieldName, string value, Encoding e) { m_Fields.Add(new KeyValuePair<string, byte[]>(fieldName, e.GetBytes(value ?? ""))); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, fieldName + ".dat", "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_Files.Add(new[] { fieldName, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream" });
            m_FileData.Add(contents ?? new byte[0]);
        }

        bool Multipart { get { return m_Files.Count > 0; } }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                MemoryStream ms = new MemoryStream();
                if (!Multipart)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (KeyValuePair<string, byte[]> f in m_Fields)
                    {
                        if (sb.Length > 0) sb.Append('&');
                        sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(Encoding.UTF8.GetString(f.Value)));
                    }
                    return Encoding.UTF8.GetBytes(sb.ToString());
                }
                foreach (KeyValuePair<string, byte[]> f in m_Fields)
                {
                    Write(ms, "--" + m_Boundary + "\r\nContent-Type: text/plain; charset=\"utf-8\"\r\nContent-disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n");
                    ms.Write(f.Value, 0, f.Value.Length);
                    Write(ms, "\r\n");
                }
                for (int i = 0; i < m_Files.Count; i++)
                {
                    Write(ms, "--" + m_Boundary + "\r\nContent-disposition: form-data; name=\"" + m_Files[i][0] + "\"; filename=\"" + m_Files[i][1] + "\"\r\nContent-Type: " + m_Files[i][2] + "\r\n\r\n");
                    ms.Write(m_FileData[i], 0, m_FileData[i].Length);
                    Write(ms, "\r\n");
                }
                Write(ms, "--" + m_Boundary + "--\r\n");
                return ms.ToArray();
            }
        }

        static void Write(MemoryStream ms, string s)
        {
            byte[] b = Encoding.UTF8.GetBytes(s);
            ms.Write(b, 0, b.Length);
        }
    }
}
