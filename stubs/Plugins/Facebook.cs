// Stand-in for the Facebook SDK for Unity (namespaces Facebook.Unity and Facebook.MiniJSON): a
// plain sign-in service stand-in. FB.Init calls back on the engine loop; a login signs in the
// stand-in user (FB.StandInUserId: env RENNETRA_FB_USER, default "100001") with a token
// "FBTOKEN-<id>-<8 hex>" and the permissions asked for, kept like the SDK's cached session in a file
// under Application.persistentDataPath so FB.Init finds it again after a restart. The stand-in users
// are 100001 and a small friend list; a user's friends are the other stand-in users, and pictures
// have no URL (blank). Graph calls answer /me, /{id}, /me/friends, /me/invitable_friends with
// paging, /me/apprequests and /{id}/picture. AppRequest answers with a request id and delivers the
// request to each recipient as a file in a folder that all devices share (FB.StandInRequestsFolder:
// env RENNETRA_FB_REQUESTS_DIR, default rennetra-fb-requests under the system's temp folder), where
// the recipient's /me/apprequests reads it. All callbacks run on the engine loop. Non-Unity members
// (tests) start with "StandIn".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Facebook.MiniJSON;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    /// <summary>
    /// This stub's HttpMethod has only GET, and Graph refuses anything else. The SDK's enum also
    /// has POST and DELETE.
    /// </summary>
    public enum HttpMethod { GET }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }
    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }
    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }
    public interface IAppRequestResult : IResult
    {
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }
        public DateTime ExpirationTime { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }
        public string UserId { get; private set; }

        /// <summary>
        /// The lastRefresh argument is ignored here, while the SDK's AccessToken keeps it as its
        /// LastRefresh property.
        /// </summary>
        public AccessToken(string tokenString, string userId, DateTime expirationTime, IEnumerable<string> permissions, DateTime? lastRefresh)
        {
            TokenString = tokenString;
            UserId = userId;
            ExpirationTime = expirationTime;
            Permissions = permissions.ToList();
        }
    }

    public static class Utilities
    {
        public static bool TryGetValue<T>(this IDictionary<string, object> dictionary, string key, out T value)
        {
            object o;
            if (dictionary != null && dictionary.TryGetValue(key, out o) && o is T)
            {
                value = (T)o;
                return true;
            }
            value = default(T);
            return false;
        }
    }

    internal class StandInResult : IGraphResult, ILoginResult, IAppRequestResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; private set; }
        public string RawResult { get; private set; }
        public bool Cancelled { get; set; }
        public Texture2D Texture { get; set; }
        public AccessToken AccessToken { get; set; }
        public IEnumerable<string> To { get; set; }

        // The result dictionary is the JSON text read back, as the SDK gives it.
        public StandInResult(Dictionary<string, object> result)
        {
            RawResult = Json.Serialize(result);
            ResultDictionary = (IDictionary<string, object>)Json.Deserialize(RawResult);
        }
    }

    /// <summary>Non-Unity: one app request the stand-in user sent with FB.AppRequest.</summary>
    public class StandInAppRequest
    {
        public string Message;
        public string Title;
        public List<string> To;
        public string Data;
    }

    /// <summary>Non-Unity: how the next login ends.</summary>
    public enum StandInLoginOutcome { Success, Cancel, Error }

    public static class FB
    {
        // ---- Non-Unity settings and records (for tests) ----
        public static string StandInUserId = Environment.GetEnvironmentVariable("RENNETRA_FB_USER") ?? DefaultUserId;
        public static string StandInRequestsFolder = Environment.GetEnvironmentVariable("RENNETRA_FB_REQUESTS_DIR")
            ?? Path.Combine(Path.GetTempPath(), "rennetra-fb-requests");
        public static string StandInUserName = "Stand-in Player";
        public static string StandInAppId = "000000000000000";
        /// <summary>Outcome of the next LogInWithReadPermissions; back to Success after use.</summary>
        public static StandInLoginOutcome StandInNextLogin = StandInLoginOutcome.Success;
        /// <summary>App requests sent with FB.AppRequest, in order.</summary>
        public static readonly List<StandInAppRequest> StandInSentRequests = new List<StandInAppRequest>();

        /// <summary>Forgets the session (in memory, not its file), sent requests and settings.</summary>
        public static void StandInReset()
        {
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
            StandInNextLogin = StandInLoginOutcome.Success;
            StandInSentRequests.Clear();
        }

        // ---- SDK ----
        public static bool IsInitialized { get; private set; }
        public static string AppId { get { return StandInAppId; } }
        public static bool IsLoggedIn
        {
            get { var t = AccessToken.CurrentAccessToken; return IsInitialized && t != null && t.ExpirationTime > DateTime.UtcNow; }
        }

        /// <summary>
        /// In this stub onHideUnity is never called and authResponse is ignored. The SDK calls
        /// onHideUnity when its dialogs hide and show the game on platforms that need it.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            StandInLoop.Post(() =>
            {
                if (!IsInitialized)
                {
                    AccessToken.CurrentAccessToken = LoadSession();
                    IsInitialized = true;
                }
                if (onInitComplete != null) onInitComplete();
            });
        }

        /// <summary>
        /// ActivateApp only writes a log line here. The SDK sends an app activation event to
        /// Facebook.
        /// </summary>
        public static void ActivateApp() { Log("activate app " + AppId); }

        /// <summary>
        /// Only the amount and currency are logged. The parameters are ignored and nothing is sent,
        /// unlike the SDK, which records a purchase app event with them.
        /// </summary>
        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            Log("purchase " + logPurchase.ToString(CultureInfo.InvariantCulture) + " " + currency);
        }

        /// <summary>
        /// No login dialog is shown, unlike the SDK. The outcome comes from StandInNextLogin, which
        /// is read and reset to Success when this is called, not when the callback runs.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            var asked = permissions == null ? new List<string>() : permissions.ToList();
            var outcome = StandInNextLogin;
            StandInNextLogin = StandInLoginOutcome.Success;
            StandInLoop.Post(() =>
            {
                StandInResult r;
                if (!IsInitialized)
                {
                    r = ErrorResult("FB.Init() has not been called");
                }
                else if (outcome == StandInLoginOutcome.Cancel)
                {
                    r = new StandInResult(new Dictionary<string, object> { { "cancelled", true }, { "callback_id", "1" } }) { Cancelled = true };
                }
                else if (outcome == StandInLoginOutcome.Error)
                {
                    r = ErrorResult("Stand-in login failed");
                }
                else
                {
                    var granted = new List<string>();
                    var old = AccessToken.CurrentAccessToken;
                    if (old != null && old.UserId == StandInUserId) granted.AddRange(old.Permissions);
                    foreach (var p in asked) if (!granted.Contains(p)) granted.Add(p);
                    var token = new AccessToken("FBTOKEN-" + StandInUserId + "-" + rng.Next().ToString("x8"),
                        StandInUserId, DateTime.UtcNow.AddDays(60), granted, DateTime.UtcNow);
                    AccessToken.CurrentAccessToken = token;
                    SaveSession(token);
                    r = new StandInResult(new Dictionary<string, object> {
                        { "access_token", token.TokenString },
                        { "user_id", token.UserId },
                        { "permissions", string.Join(",", granted) },
                        { "granted_permissions", granted.Cast<object>().ToList() },
                        { "declined_permissions", new List<object>() },
                        { "expiration_timestamp", new DateTimeOffset(token.ExpirationTime).ToUnixTimeSeconds().ToString() },
                        { "callback_id", "1" } }) { AccessToken = token };
                }
                if (callback != null) callback(r);
            });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            try { File.Delete(SessionPath()); } catch (Exception) { }
        }

        /// <summary>
        /// formData is ignored and no network request is made. Only GET queries on the paths
        /// handled by Graph are answered, while the SDK sends the query to the Graph API.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            StandInLoop.Post(() =>
            {
                StandInResult r;
                try { r = Graph(query ?? "", method); }
                catch (FormatException e) { r = ErrorResult(e.Message); }
                if (callback != null) callback(r);
            });
        }

        /// <summary>
        /// filters and excludeIds are ignored and no friend selector is shown. A null or empty `to`
        /// gives a cancelled result, whereas the SDK opens its request dialog for picking
        /// recipients.
        /// </summary>
        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            var toList = to == null ? new List<string>() : to.Distinct().ToList();
            StandInLoop.Post(() =>
            {
                StandInResult r;
                if (!IsLoggedIn) r = ErrorResult("An active access token must be used to send app requests.");
                else if (toList.Count == 0)
                    // No recipients picked: the friend selector was closed.
                    r = new StandInResult(new Dictionary<string, object> { { "cancelled", true } }) { Cancelled = true };
                else if (maxRecipients.HasValue && toList.Count > maxRecipients.Value)
                    r = ErrorResult("Too many recipients (" + toList.Count + " > " + maxRecipients.Value + ")");
                else
                {
                    string id = NewRequestId();
                    StandInSentRequests.Add(new StandInAppRequest { Message = message, Title = title, To = toList, Data = data });
                    var from = User(StandInUserId, new List<string> { "name" });
                    foreach (string recipient in toList)
                    {
                        Directory.CreateDirectory(Path.Combine(StandInRequestsFolder, recipient));
                        File.WriteAllText(Path.Combine(StandInRequestsFolder, recipient, id + ".json"), Json.Serialize(new Dictionary<string, object> {
                            { "id", id + "_" + recipient },
                            { "application", new Dictionary<string, object> { { "name", "Stand-in App" }, { "id", AppId } } },
                            { "created_time", DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "+00:00" },
                            { "data", data },
                            { "from", from },
                            { "message", message },
                            { "to", new Dictionary<string, object> { { "id", recipient } } } }));
                    }
                    Log("app request " + id + " to " + string.Join(",", toList));
                    r = new StandInResult(new Dictionary<string, object> { { "request", id }, { "to", string.Join(",", toList) } }) { To = toList };
                }
                if (callback != null) callback(r);
            });
        }

        // ---- Graph stand-in ----
        static readonly string[] FirstNames = {
            "Anna", "Ben", "Carla", "David", "Elena", "Felix", "Grace", "Hugo", "Iris", "Jonas",
            "Kira", "Leo", "Maya", "Nico", "Olga", "Paul", "Quinn", "Rosa", "Sam", "Tara",
            "Umar", "Vera", "Will", "Xenia", "Yuri", "Zoe", "Adam", "Bella", "Chris", "Dana",
            "Emil", "Fiona", "Gabe", "Hana", "Ivan" };
        const string DefaultUserId = "100001";
        const int PlayingFriends = 5; // 100001 and the first five friends use the app; the others are invitable
        const int DefaultPageSize = 25;

        static string FriendId(int i) { return (200001 + i).ToString(); }

        static IEnumerable<string> Users() { return new[] { DefaultUserId }.Concat(Enumerable.Range(0, FirstNames.Length).Select(FriendId)); }

        static Dictionary<string, object> User(string id, List<string> fields)
        {
            string first, last = "Stand-in";
            int k = Array.IndexOf(Enumerable.Range(0, FirstNames.Length).Select(FriendId).ToArray(), id);
            if (k >= 0) first = FirstNames[k];
            else if (id == StandInUserId || id == DefaultUserId) { var parts = StandInUserName.Split(' '); first = parts[0]; last = parts.Length > 1 ? parts[parts.Length - 1] : ""; }
            else return null;
            var u = new Dictionary<string, object>();
            u["id"] = id;
            foreach (var f in fields)
            {
                string name = FieldName(f);
                if (name == "name") u["name"] = (first + " " + last).Trim();
                else if (name == "first_name") u["first_name"] = first;
                else if (name == "last_name") u["last_name"] = last;
                else if (name == "picture")
                {
                    int w = FieldArg(f, "width", 50), h = FieldArg(f, "height", 50);
                    u["picture"] = new Dictionary<string, object> { { "data", new Dictionary<string, object> {
                        { "height", h }, { "width", w }, { "is_silhouette", true },
                        { "url", "" } } } };
                }
            }
            return u;
        }

        static StandInResult Graph(string query, HttpMethod method)
        {
            string q = query;
            if (q.StartsWith("https://graph.facebook.com")) q = q.Substring("https://graph.facebook.com".Length);
            string path = q, qs = "";
            int qi = q.IndexOf('?');
            if (qi >= 0) { path = q.Substring(0, qi); qs = q.Substring(qi + 1); }
            var args = new Dictionary<string, string>();
            foreach (var pair in qs.Split('&'))
            {
                int e = pair.IndexOf('=');
                if (e > 0) args[Uri.UnescapeDataString(pair.Substring(0, e))] = Uri.UnescapeDataString(pair.Substring(e + 1));
            }
            var seg = path.Trim('/').Split('/').ToList();
            if (seg.Count > 0 && seg[0].StartsWith("v") && seg[0].Contains(".")) seg.RemoveAt(0); // version prefix
            if (seg.Count == 0 || seg[0] == "") return ErrorResult("Unsupported request: " + query);

            string fieldsArg;
            var fields = args.TryGetValue("fields", out fieldsArg) ? SplitFields(fieldsArg) : new List<string> { "name" };
            bool me = seg[0] == "me";
            if (me && !IsLoggedIn) return ErrorResult("An active access token must be used to query information about the current user.");
            string id = me ? StandInUserId : seg[0];

            if (method != HttpMethod.GET) return ErrorResult("Unsupported " + method + " request: " + query);

            if (seg.Count == 1)
            {
                var u = User(id, fields);
                return u == null ? ErrorResult("Unknown object: " + id) : new StandInResult(u);
            }
            if (seg.Count == 2 && seg[1] == "picture")
            {
                int w = ArgInt(args, "width", 50), h = ArgInt(args, "height", 50);
                // The texture is a new Texture2D of the requested size with no picture loaded into
                // it. The SDK gives the downloaded profile picture.
                return new StandInResult(new Dictionary<string, object>()) { Texture = new Texture2D(w, h) };
            }
            if (seg.Count == 2 && me && (seg[1] == "friends" || seg[1] == "invitable_friends"))
            {
                var ids = seg[1] == "friends" ? Users().Take(1 + PlayingFriends) : Users().Skip(1 + PlayingFriends);
                var all = ids.Where(f => f != StandInUserId).Select(f => (object)User(f, fields)).ToList();
                var r = Page(all, path, args);
                if (seg[1] == "friends") r["summary"] = new Dictionary<string, object> { { "total_count", all.Count } };
                return new StandInResult(r);
            }
            if (seg.Count == 2 && me && seg[1] == "apprequests")
            {
                string mine = Path.Combine(StandInRequestsFolder, StandInUserId);
                var all = (Directory.Exists(mine) ? Directory.GetFiles(mine, "*.json") : new string[0]).Select(f => Json.Deserialize(File.ReadAllText(f))).ToList();
                return new StandInResult(Page(all, path, args));
            }
            return ErrorResult("Unsupported get request: " + query);
        }

        // {"data":[..], "paging":{"cursors":{"before","after"}, "next": query of the next page}}
        static Dictionary<string, object> Page(List<object> all, string path, Dictionary<string, string> args)
        {
            int limit = Math.Max(1, ArgInt(args, "limit", DefaultPageSize));
            int start = 0;
            string after;
            if (args.TryGetValue("after", out after)) start = DecodeCursor(after);
            start = Math.Max(0, Math.Min(start, all.Count));
            var page = all.Skip(start).Take(limit).ToList();
            var result = new Dictionary<string, object> { { "data", page } };
            if (page.Count > 0)
            {
                var paging = new Dictionary<string, object> { { "cursors", new Dictionary<string, object> {
                    { "before", EncodeCursor(start) }, { "after", EncodeCursor(start + page.Count) } } } };
                if (start + page.Count < all.Count)
                {
                    var next = new Dictionary<string, string>(args);
                    next["limit"] = limit.ToString();
                    next["after"] = EncodeCursor(start + page.Count);
                    paging["next"] = path + "?" + string.Join("&", next.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value)));
                }
                result["paging"] = paging;
            }
            return result;
        }

        static string EncodeCursor(int n) { return Convert.ToBase64String(Encoding.UTF8.GetBytes("idx:" + n)); }
        static int DecodeCursor(string c)
        {
            try { return int.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(c)).Substring(4)); }
            catch (Exception) { throw new FormatException("Invalid cursor: " + c); }
        }

        static int ArgInt(Dictionary<string, string> args, string key, int def)
        {
            string s; int v;
            return args.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : def;
        }

        // "id,first_name,picture.width(128).height(128)" -> fields, split at top-level commas.
        static List<string> SplitFields(string s)
        {
            var list = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i <= s.Length; i++)
            {
                if (i == s.Length || (s[i] == ',' && depth == 0))
                {
                    var f = s.Substring(start, i - start).Trim();
                    if (f.Length > 0) list.Add(f);
                    start = i + 1;
                }
                else if (s[i] == '(' || s[i] == '{') depth++;
                else if (s[i] == ')' || s[i] == '}') depth--;
            }
            return list;
        }
        static string FieldName(string f)
        {
            int e = f.IndexOfAny(new[] { '.', '{', '(' });
            return e < 0 ? f : f.Substring(0, e);
        }
        static int FieldArg(string f, string name, int def)
        {
            int i = f.IndexOf("." + name + "(");
            if (i < 0) return def;
            int s = i + name.Length + 2, e = f.IndexOf(')', s);
            int v;
            return e > s && int.TryParse(f.Substring(s, e - s), out v) ? v : def;
        }

        static StandInResult ErrorResult(string message)
        {
            return new StandInResult(new Dictionary<string, object> { { "error", message } }) { Error = message };
        }

        static string NewRequestId()
        {
            var sb = new StringBuilder();
            sb.Append(rng.Next(1, 10));
            for (int i = 0; i < 14; i++) sb.Append(rng.Next(0, 10));
            return sb.ToString();
        }

        static readonly System.Random rng = new System.Random();

        static void Log(string s) { Debug.Log("[Facebook stand-in] " + s); }

        // ---- cached session (as the SDK keeps it on the device) ----
        static string SessionPath() { return Path.Combine(Application.persistentDataPath, "StandInFacebookSession.json"); }

        static void SaveSession(AccessToken t)
        {
            try
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                File.WriteAllText(SessionPath(), Json.Serialize(new Dictionary<string, object> {
                    { "token", t.TokenString }, { "user_id", t.UserId },
                    { "expires", t.ExpirationTime.ToString("o", CultureInfo.InvariantCulture) },
                    { "permissions", t.Permissions.Cast<object>().ToList() } }));
            }
            catch (Exception e) { Debug.LogWarning("[Facebook stand-in] session not saved: " + e.Message); }
        }

        static AccessToken LoadSession()
        {
            try
            {
                string path = SessionPath();
                if (!File.Exists(path)) return null;
                var d = Json.Deserialize(File.ReadAllText(path)) as Dictionary<string, object>;
                if (d == null) return null;
                var t = new AccessToken((string)d["token"], (string)d["user_id"],
                    DateTime.Parse((string)d["expires"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                    ((List<object>)d["permissions"]).Cast<string>(), DateTime.UtcNow);
                return t.ExpirationTime > DateTime.UtcNow && t.UserId == StandInUserId ? t : null;
            }
            catch (Exception) { return null; }
        }
    }
}

namespace Facebook.MiniJSON
{
    /// <summary>JSON to Dictionary&lt;string,object&gt; / List&lt;object&gt; / string / long /
    /// double / bool / null, and back.</summary>
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                int i = 0;
                object v = Read(json, ref i);
                Skip(json, ref i);
                return i == json.Length ? v : null;
            }
            catch (FormatException) { return null; }
        }

        static void Skip(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

        static object Read(string s, ref int i)
        {
            Skip(s, ref i);
            if (i >= s.Length) throw new FormatException();
            char c = s[i];
            if (c == '{')
            {
                i++;
                var d = new Dictionary<string, object>();
                Skip(s, ref i);
                if (i < s.Length && s[i] == '}') { i++; return d; }
                while (true)
                {
                    Skip(s, ref i);
                    if (i >= s.Length || s[i] != '"') throw new FormatException();
                    string k = ReadString(s, ref i);
                    Skip(s, ref i);
                    if (i >= s.Length || s[i++] != ':') throw new FormatException();
                    d[k] = Read(s, ref i);
                    Skip(s, ref i);
                    if (i >= s.Length) throw new FormatException();
                    if (s[i] == ',') { i++; continue; }
                    if (s[i++] == '}') return d;
                    throw new FormatException();
                }
            }
            if (c == '[')
            {
                i++;
                var l = new List<object>();
                Skip(s, ref i);
                if (i < s.Length && s[i] == ']') { i++; return l; }
                while (true)
                {
                    l.Add(Read(s, ref i));
                    Skip(s, ref i);
                    if (i >= s.Length) throw new FormatException();
                    if (s[i] == ',') { i++; continue; }
                    if (s[i++] == ']') return l;
                    throw new FormatException();
                }
            }
            if (c == '"') return ReadString(s, ref i);
            int st = i;
            while (i < s.Length && ",}] \t\r\n".IndexOf(s[i]) < 0) i++;
            string w = s.Substring(st, i - st);
            if (w == "true") return true;
            if (w == "false") return false;
            if (w == "null") return null;
            long n;
            if (w.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(w, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) return n;
            double dv;
            if (double.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out dv)) return dv;
            throw new FormatException();
        }

        static string ReadString(string s, ref int i)
        {
            return SimpleJSON.JSONNode.Parser.ReadQuoted(s, ref i);
        }

        public static string Serialize(object obj)
        {
            var sb = new StringBuilder();
            Write(sb, obj);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, object v)
        {
            if (v == null) { sb.Append("null"); return; }
            var str = v as string;
            if (str != null) { WriteString(sb, str); return; }
            if (v is bool) { sb.Append((bool)v ? "true" : "false"); return; }
            var dict = v as IDictionary;
            if (dict != null)
            {
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry e in dict)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    WriteString(sb, e.Key.ToString());
                    sb.Append(':');
                    Write(sb, e.Value);
                }
                sb.Append('}');
                return;
            }
            var list = v as IEnumerable;
            if (list != null)
            {
                sb.Append('[');
                bool first = true;
                foreach (var x in list)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Write(sb, x);
                }
                sb.Append(']');
                return;
            }
            if (v is char) { WriteString(sb, v.ToString()); return; }
            if (v is float) { sb.Append(((float)v).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (v is double) { sb.Append(((double)v).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (v is int || v is uint || v is long || v is ulong || v is short || v is ushort || v is byte || v is sbyte || v is decimal)
            {
                sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
                return;
            }
            WriteString(sb, v.ToString());
        }

        static void WriteString(StringBuilder sb, string s)
        {
            SimpleJSON.JSONNode.WriteString(sb, s);
        }
    }
}
