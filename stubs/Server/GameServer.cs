// Stand-in for the game's server: answers the actions the game posts, over HTTP on 127.0.0.1,
// with plain replies built from each request and its own small state. Its customers and cloud
// saves are kept, as a server keeps them, in a file in the data folder in force (GAME_DATA_PATH):
// read when a request first comes under that folder, written on each change.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace ServerStandIn
{
    public class GameServer
    {
        class Customer
        {
            public int Id;
            public string PlatformId;
            public string Name = "null";
            public string Language = "English";
            public string Session;
            public int DataPackID = 16;
            public string DataPackName = "Ultra World Pack";
        }

        public class Ticket
        {
            public int Id;
            public string CustomerId;
            public string Message;
            public byte[] Save;
        }

        class CloudSlot
        {
            public byte[] Data;
            public NameValueCollection Meta;
        }

        class SavedState
        {
            public List<Customer> Customers;
            public Dictionary<string, byte[]> CloudData;
            public Dictionary<string, Dictionary<string, string>> CloudMeta;
        }

        const string StateFile = "server-stand-in.json";
        string stateFolder;

        readonly HttpListener listener = new HttpListener();
        readonly object gate = new object();
        readonly Dictionary<string, Customer> customers = new Dictionary<string, Customer>();
        readonly Dictionary<string, Customer> sessions = new Dictionary<string, Customer>();
        readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        readonly Dictionary<string, CloudSlot> cloud = new Dictionary<string, CloudSlot>();
        readonly Dictionary<int, string> namePacks = new Dictionary<int, string>();
        readonly List<string> errorReports = new List<string>();
        readonly List<Ticket> tickets = new List<Ticket>();
        bool acceptCreditPurchases;
        int creditBalance;

        // Under the gate: the customers and cloud saves of the data folder in force.
        void LoadState()
        {
            string folder = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
            if (string.IsNullOrEmpty(folder) || folder == stateFolder) return;
            stateFolder = folder;
            customers.Clear();
            sessions.Clear();
            cloud.Clear();
            string file = Path.Combine(folder, StateFile);
            if (!File.Exists(file)) return;
            var state = JsonConvert.DeserializeObject<SavedState>(File.ReadAllText(file));
            foreach (Customer customer in state.Customers)
            {
                customers[customer.PlatformId] = customer;
                sessions[customer.Session] = customer;
            }
            foreach (var slot in state.CloudData)
            {
                var meta = new NameValueCollection();
                foreach (var field in state.CloudMeta[slot.Key]) meta[field.Key] = field.Value;
                cloud[slot.Key] = new CloudSlot { Data = slot.Value, Meta = meta };
            }
        }

        // Under the gate, after a change.
        void SaveState()
        {
            if (stateFolder == null) return;
            var state = new SavedState
            {
                Customers = customers.Values.ToList(),
                CloudData = cloud.ToDictionary(p => p.Key, p => p.Value.Data),
                CloudMeta = cloud.ToDictionary(p => p.Key, p => p.Value.Meta.AllKeys.ToDictionary(k => k, k => p.Value.Meta[k])),
            };
            File.WriteAllText(Path.Combine(stateFolder, StateFile), JsonConvert.SerializeObject(state));
        }

        public string BaseUrl { get; private set; }
        public IReadOnlyList<string> ErrorReports { get { lock (gate) return errorReports.ToList(); } }
        public IReadOnlyList<Ticket> Tickets { get { lock (gate) return tickets.ToList(); } }

        /// Name packs the server holds: id -> (name, text of the pack).
        public void AddNamePack(int id, string name, string text)
        {
            lock (gate) { namePacks[id] = name + "\n" + text; }
        }

        /// Only a test's own call may let a purchase paid with credits go through.
        public void AcceptCreditPurchasesForTests(int balance)
        {
            lock (gate) { acceptCreditPurchases = true; creditBalance = balance; }
        }

        /// The packs the server holds of its own: NamePacks/<id>.txt beside it, the pack's name on the first line.
        public static GameServer Start()
        {
            var server = new GameServer();
            string packs = Path.Combine(AppContext.BaseDirectory, "NamePacks");
            if (Directory.Exists(packs))
                foreach (string file in Directory.GetFiles(packs, "*.txt"))
                {
                    string text = File.ReadAllText(file).Replace("\r\n", "\n");
                    int lineEnd = text.IndexOf('\n') < 0 ? text.Length : text.IndexOf('\n');
                    server.AddNamePack(int.Parse(Path.GetFileNameWithoutExtension(file)), text.Substring(0, lineEnd), text.Substring(Math.Min(text.Length, lineEnd + 1)));
                }
            for (int attempt = 0; ; attempt++)
            {
                int port = new Random().Next(20000, 60000);
                try
                {
                    server.listener.Prefixes.Clear();
                    server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                    server.listener.Start();
                    server.BaseUrl = "http://127.0.0.1:" + port;
                    break;
                }
                catch (HttpListenerException) when (attempt < 20) { }
            }
            new Thread(server.Loop) { IsBackground = true, Name = "server stand-in" }.Start();
            return server;
        }

        public void Stop()
        {
            try { listener.Stop(); } catch (ObjectDisposedException) { }
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(context); }
                catch (Exception e)
                {
                    Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
                }
            }
        }

        static void Reply(HttpListenerContext context, int status, string type, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        static void Json(HttpListenerContext context, object value)
        {
            Reply(context, 200, "application/json", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)));
        }

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var query = HttpUtility.ParseQueryString(request.Url.Query);
            byte[] body;
            using (var ms = new MemoryStream())
            {
                request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            string path = request.Url.AbsolutePath;
            lock (gate) LoadState();

            if (path.EndsWith("sp-name-pack-download.php"))
            {
                string pack;
                int id;
                lock (gate)
                {
                    namePacks.TryGetValue(int.TryParse(query["packid"], out id) ? id : -1, out pack);
                    Customer customer;
                    if (pack != null && sessions.TryGetValue(SessionOf(request), out customer))
                    {
                        customer.DataPackID = id;
                        customer.DataPackName = pack.Substring(0, pack.IndexOf('\n'));
                        SaveState();
                    }
                }
                if (pack == null) { Reply(context, 404, "text/plain", new byte[0]); return; }
                Reply(context, 200, "text/plain", Encoding.UTF8.GetBytes(pack.Substring(pack.IndexOf('\n') + 1)));
                return;
            }
            if (path.Contains("/sm18saves/"))
            {
                // A cloud slot's file, named SM2018_save_<slot>_<customer id>.
                string[] parts = path.Substring(path.LastIndexOf('/') + 1).Split('_');
                CloudSlot slot = null;
                lock (gate)
                    if (parts.Length == 4) cloud.TryGetValue(parts[3] + "/" + parts[2], out slot);
                if (slot == null) { Reply(context, 404, "text/plain", new byte[0]); return; }
                Reply(context, 200, "application/octet-stream", slot.Data);
                return;
            }
            if (query["filename"] != null)
            {
                HandleFile(context, request.HttpMethod, query, body);
                return;
            }
            if (path.EndsWith("help-ajax-mobile.php"))
            {
                // A bug report: a new ticket, whose id the save sent after it names (bugticket=1).
                var help = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body));
                lock (gate)
                {
                    var ticket = new Ticket { Id = tickets.Count + 1, CustomerId = help["custid"], Message = help["message"] };
                    tickets.Add(ticket);
                    Json(context, new { success = true, ticketid = ticket.Id });
                }
                return;
            }
            if (!path.EndsWith("sp-ajax.php"))
            {
                Reply(context, 404, "text/plain", new byte[0]);
                return;
            }
            var form = (request.ContentType ?? "").StartsWith("multipart/form-data")
                ? ParseMultipart(request.ContentType, body)
                : HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body));
            switch (form["action"])
            {
                case "getguest":
                case "getuser":
                case "authenticate":
                case "spdata":
                    Json(context, CustomerReply(form, context));
                    break;
                case "changeusername":
                    lock (gate)
                    {
                        Customer customer;
                        if (!sessions.TryGetValue(SessionOf(request), out customer))
                            customer = customers.Values.FirstOrDefault(c => c.Id.ToString() == form["custid"]);
                        if (customer != null) customer.Name = form["username"];
                        SaveState();
                        Json(context, new { success = customer != null });
                    }
                    break;
                case "getnamepacks":
                    lock (gate)
                        Json(context, new { namepacks = namePacks.OrderBy(p => p.Key).Select(p => new object[] { p.Key.ToString(), p.Value.Substring(0, p.Value.IndexOf('\n')), "4.5" }).ToList() });
                    break;
                case "getcloudmeta":
                    Json(context, new { Slots = CloudMeta(form["custid"]) });
                    break;
                case "deleteCloudSlot":
                    lock (gate) { cloud.Remove(form["custid"] + "/" + form["slotnum"]); SaveState(); }
                    Json(context, new { success = true });
                    break;
                case "reportSaveError":
                    lock (gate) errorReports.Add(form["custid"] + ": " + form["errormsg"]);
                    Json(context, new { success = true });
                    break;
                case "sync":
                    Json(context, Sync(form));
                    break;
                default:
                    Reply(context, 400, "text/plain", Encoding.UTF8.GetBytes("unknown action"));
                    break;
            }
        }

        static string SessionOf(HttpListenerRequest request)
        {
            Cookie cookie = request.Cookies["session"];
            return cookie == null ? "" : cookie.Value;
        }

        // The customer of the platform id (or Facebook id) sent, else of the session cookie
        // (action=authenticate sends nothing else), else a new guest; the session cookie is set.
        object CustomerReply(NameValueCollection form, HttpListenerContext context)
        {
            Customer customer;
            lock (gate)
            {
                string key = form["platformid"] ?? form["facebookid"];
                if (key == null && sessions.TryGetValue(SessionOf(context.Request), out customer))
                    key = customer.PlatformId;
                key = key ?? "Guest " + Guid.NewGuid().ToString().ToUpper();
                if (!customers.TryGetValue(key, out customer))
                {
                    customer = new Customer { Id = customers.Count + 1, PlatformId = key, Session = Guid.NewGuid().ToString("N") };
                    customers[key] = customer;
                    sessions[customer.Session] = customer;
                }
                if (form["lang"] != null) customer.Language = form["lang"];
                SaveState();
            }
            context.Response.Headers.Add("Set-Cookie", "session=" + customer.Session + "; path=/");
            return new
            {
                numSupportMsgs = "0",
                st = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString(),
                CustomerSPData = new Dictionary<string, string>
                {
                    ["CustomerID"] = customer.Id.ToString(),
                    ["PlatformUserID"] = customer.PlatformId,
                    ["PlatformUserName"] = customer.PlatformId,
                    ["Language"] = customer.Language,
                    ["Registered"] = "0",
                    ["NumSaveSlots"] = "5",
                    ["FacebookID"] = "0",
                    ["SpecialOfferTimestamp"] = "0",
                    ["FreePackDate"] = "0",
                    ["DataPackName"] = customer.DataPackName,
                    ["DataPackID"] = customer.DataPackID.ToString(),
                    ["CountryCode"] = "GB",
                    ["DataPackChanged"] = "1",
                    ["ManagerName"] = customer.Name,
                },
                settings = new Dictionary<string, string> { ["ShowInterstitial"] = "0" },
            };
        }

        object Sync(NameValueCollection form)
        {
            var posted = form.AllKeys.Where(k => k != null).ToDictionary(k => k, k => form[k]);
            lock (gate)
            {
                int cost = int.TryParse(form["credits"], out int c) ? c : 0;
                if (!acceptCreditPurchases || creditBalance < cost)
                    return new { success = false, posted };
                creditBalance -= cost;
                return new { success = true, balance = creditBalance, posted };
            }
        }

        List<object> CloudMeta(string customerId)
        {
            lock (gate)
                return cloud.Where(p => p.Key.StartsWith(customerId + "/"))
                    .Select(p => (object)new
                    {
                        SlotNum = p.Value.Meta["slotnum"],
                        ClubID = p.Value.Meta["clubid"],
                        LeaguePos = p.Value.Meta["pos"],
                        Balance = p.Value.Meta["balance"],
                        GameDate = new DateTime(1970, 1, 1).AddSeconds(double.Parse(p.Value.Meta["gamedate"] ?? "0")).ToString("s"),
                        SaveDate = p.Value.Meta["savedate"],
                    }).ToList();
        }

        void HandleFile(HttpListenerContext context, string method, NameValueCollection query, byte[] body)
        {
            string name = query["filename"];
            if (method == "GET")
            {
                byte[] data;
                lock (gate) files.TryGetValue(name, out data);
                if (data == null) { Reply(context, 404, "text/plain", new byte[0]); return; }
                Reply(context, 200, "application/octet-stream", data);
                return;
            }
            if (method == "DELETE")
            {
                lock (gate) files.Remove(name);
                Json(context, new { success = true });
                return;
            }
            var contentType = context.Request.ContentType ?? "";
            if (contentType.StartsWith("multipart/form-data"))
                body = ParseMultipartFile(contentType, body) ?? body;
            lock (gate)
            {
                files[name] = body;
                if (query["bugticket"] != null)
                    foreach (var ticket in tickets.Where(t => t.Id.ToString() == query["ticketid"]))
                        ticket.Save = body;
                if (query["slotnum"] != null && query["bugticket"] == null)
                {
                    var meta = new NameValueCollection(query);
                    meta["savedate"] = DateTime.UtcNow.ToString("s");
                    cloud[query["custid"] + "/" + query["slotnum"]] = new CloudSlot { Data = body, Meta = meta };
                    SaveState();
                }
            }
            Json(context, new { success = true });
        }

        static NameValueCollection ParseMultipart(string contentType, byte[] body)
        {
            var result = new NameValueCollection();
            foreach (var part in MultipartParts(contentType, body))
                if (part.Item2 == null)
                    result[part.Item1] = Encoding.UTF8.GetString(part.Item3);
            return result;
        }

        static byte[] ParseMultipartFile(string contentType, byte[] body)
        {
            return MultipartParts(contentType, body).Where(p => p.Item2 != null).Select(p => p.Item3).FirstOrDefault();
        }

        // (field name, file name or null, content)
        static IEnumerable<Tuple<string, string, byte[]>> MultipartParts(string contentType, byte[] body)
        {
            string boundary = "--" + contentType.Split(new[] { "boundary=" }, StringSplitOptions.None)[1].Trim('"');
            string text = Encoding.Latin1.GetString(body);
            foreach (var chunk in text.Split(new[] { boundary }, StringSplitOptions.None))
            {
                int headerEnd = chunk.IndexOf("\r\n\r\n");
                if (headerEnd < 0) continue;
                string headers = chunk.Substring(0, headerEnd);
                string content = chunk.Substring(headerEnd + 4);
                if (content.EndsWith("\r\n")) content = content.Substring(0, content.Length - 2);
                string field = Attribute(headers, "name");
                if (field == null) continue;
                yield return Tuple.Create(field, Attribute(headers, "filename"), Encoding.Latin1.GetBytes(content));
            }
        }

        static string Attribute(string headers, string name)
        {
            int at = headers.IndexOf(" " + name + "=\"");
            if (at < 0) at = headers.IndexOf(";" + name + "=\"");
            if (at < 0) return null;
            int start = at + name.Length + 3;
            return headers.Substring(start, headers.IndexOf('"', start) - start);
        }
    }
}
