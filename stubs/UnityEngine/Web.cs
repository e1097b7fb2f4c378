// Stand-in for UnityEngine.Networking.UnityWebRequest and the old WWW/WWWForm: real HTTP through HttpClient on a background task, finished on the engine loop's thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data { get { return m_Data; } }
        public string contentType { get; set; }
        public float progress { get; internal set; }
        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;
        internal bool m_IsDone;

        public bool isDone { get { return m_IsDone; } }
        public byte[] data { get { return GetData(); } }
        public string text { get { return GetText(); } }

        protected virtual byte[] GetData() { return m_Data; }
        protected virtual string GetText()
        {
            byte[] d = GetData();
            if (d == null) return null;
            int start = d.Length >= 3 && d[0] == 0xEF && d[1] == 0xBB && d[2] == 0xBF ? 3 : 0;
            return Encoding.UTF8.GetString(d, start, d.Length - start);
        }
        internal virtual void Receive(byte[] all) { m_Data = all; m_IsDone = true; }
        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public static string GetContent(UnityWebRequest www) { return www.downloadHandler != null ? www.downloadHandler.text : null; }
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D m_Texture;
        public DownloadHandlerTexture() { }
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture
        {
            get
            {
                if (m_Texture == null && m_Data != null)
                {
                    m_Texture = new Texture2D(2, 2);
                    m_Texture.LoadImage(m_Data);
                }
                return m_Texture;
            }
        }
        public static Texture2D GetContent(UnityWebRequest www) { return www.downloadHandler is DownloadHandlerTexture t ? t.texture : null; }
    }

    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string m_Path;
        public DownloadHandlerFile(string path) { m_Path = path; }
        public bool removeFileOnAbort { get; set; }
        internal override void Receive(byte[] all)
        {
            base.Receive(all);
            string dir = Path.GetDirectoryName(m_Path);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllBytes(m_Path, all ?? new byte[0]);
        }
        protected override byte[] GetData() { return null; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override float progress { get { return isDone ? 1f : webRequest != null ? webRequest.downloadProgress : 0f; } }
    }

    /// <summary>Real HTTP: SendWebRequest starts the request on a background task; the result (isDone, responseCode,
    /// error, downloaded data) is set on the engine loop's thread at the start of a later EngineLoop.Tick, so a
    /// coroutine yielding the operation resumes as in Unity. downloadProgress follows Content-Length while reading.</summary>
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3, DataProcessingError = 4 }

        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbHEAD = "HEAD";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";
        public const string kHttpVerbCREATE = "CREATE";
        public const string kHttpVerbDELETE = "DELETE";

        static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler
        {
            AutomaticDecompression = DecompressionMethods.All,
            AllowAutoRedirect = true,
            PooledConnectionLifetime = TimeSpan.FromMinutes(2),
        })
        { Timeout = Timeout.InfiniteTimeSpan };

        readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, string> m_ResponseHeaders;
        UnityWebRequestAsyncOperation m_Operation;
        CancellationTokenSource m_Cancel;
        bool m_Sent, m_IsDone, m_Aborted, m_Disposed;
        Result m_Result = Result.InProgress;
        string m_Error;
        long m_ResponseCode;
        long m_Downloaded;
        long m_ContentLength = -1;
        long m_Uploaded;

        public UnityWebRequest() { method = kHttpVerbGET; }
        public UnityWebRequest(string url) : this() { this.url = url; }
        public UnityWebRequest(Uri uri) : this() { url = uri.AbsoluteUri; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(Uri uri, string method) : this(uri.AbsoluteUri, method) { }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }
        public UnityWebRequest(Uri uri, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(uri.AbsoluteUri, method, downloadHandler, uploadHandler) { }

        public string url { get; set; }
        public Uri uri { get { return new Uri(url); } set { url = value.AbsoluteUri; } }
        public string method { get; set; }
        /// <summary>Seconds; 0 means no timeout.</summary>
        public int timeout { get; set; }
        public int redirectLimit { get; set; } = 32;
        public bool chunkedTransfer { get; set; }
        public bool useHttpContinue { get; set; } = true;
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isModifiable { get { return !m_Sent; } }

        public bool isDone { get { return m_IsDone; } }
        public Result result { get { return m_Result; } }
        public bool isNetworkError { get { return m_Result == Result.ConnectionError || m_Result == Result.DataProcessingError; } }
        public bool isHttpError { get { return m_Result == Result.ProtocolError; } }
        public string error { get { return m_Error; } }
        public long responseCode { get { return Interlocked.Read(ref m_ResponseCode); } }
        public ulong downloadedBytes { get { return (ulong)Interlocked.Read(ref m_Downloaded); } }
        public ulong uploadedBytes { get { return (ulong)Interlocked.Read(ref m_Uploaded); } }

        public float downloadProgress
        {
            get
            {
                if (m_IsDone) return 1f;
                if (!m_Sent) return -1f;
                long len = Interlocked.Read(ref m_ContentLength);
                if (len <= 0) return 0f;
                return Mathf.Clamp01((float)Interlocked.Read(ref m_Downloaded) / len);
            }
        }

        public float uploadProgress
        {
            get
            {
                if (m_IsDone) return 1f;
                if (!m_Sent) return -1f;
                return uploadHandler == null || uploadHandler.data == null || uploadHandler.data.Length == 0 ? 1f
                    : Mathf.Clamp01((float)Interlocked.Read(ref m_Uploaded) / uploadHandler.data.Length);
            }
        }

        public void SetRequestHeader(string name, string value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Cannot set a Request Header with a null or empty name");
            if (m_Sent) throw new InvalidOperationException("UnityWebRequest has already been sent and its request headers cannot be altered");
            m_RequestHeaders[name] = value ?? "";
        }
        public string GetRequestHeader(string name) { string v; return m_RequestHeaders.TryGetValue(name, out v) ? v : null; }
        public string GetResponseHeader(string name)
        {
            string v;
            return m_ResponseHeaders != null && m_ResponseHeaders.TryGetValue(name, out v) ? v : null;
        }
        public Dictionary<string, string> GetResponseHeaders()
        {
            return m_ResponseHeaders == null ? null : new Dictionary<string, string>(m_ResponseHeaders, StringComparer.OrdinalIgnoreCase);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Sent) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin request");
            if (m_Disposed) throw new ObjectDisposedException(nameof(UnityWebRequest));
            m_Sent = true;
            m_Operation = new UnityWebRequestAsyncOperation { webRequest = this };
            m_Cancel = new CancellationTokenSource();
            if (timeout > 0) m_Cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            CancellationToken token = m_Cancel.Token;
            Task.Run(() => RunAsync(token));
            return m_Operation;
        }

        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        public void Abort()
        {
            if (!m_Sent || m_IsDone) return;
            m_Aborted = true;
            try { m_Cancel.Cancel(); } catch (ObjectDisposedException) { }
        }

        async Task RunAsync(CancellationToken token)
        {
            byte[] body = null;
            Result result;
            string error = null;
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                using (var request = new HttpRequestMessage(new HttpMethod(string.IsNullOrEmpty(method) ? kHttpVerbGET : method), url))
                {
                    byte[] upload = uploadHandler != null ? uploadHandler.data : null;
                    if (upload != null)
                    {
                        var content = new ByteArrayContent(upload);
                        string ct = GetRequestHeader("Content-Type") ?? uploadHandler.contentType ?? "application/octet-stream";
                        content.Headers.TryAddWithoutValidation("Content-Type", ct);
                        request.Content = content;
                    }
                    foreach (var h in m_RequestHeaders)
                    {
                        if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) continue;
                        if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        {
                            if (request.Content != null) request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    using (HttpResponseMessage response = await s_Client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false))
                    {
                        Interlocked.Exchange(ref m_Uploaded, upload != null ? upload.Length : 0);
                        long code = (long)response.StatusCode;
                        foreach (var h in response.Headers) headers[h.Key] = string.Join(", ", h.Value);
                        foreach (var h in response.Content.Headers) headers[h.Key] = string.Join(", ", h.Value);
                        long? length = response.Content.Headers.ContentLength;
                        Interlocked.Exchange(ref m_ContentLength, length ?? -1);
                        Interlocked.Exchange(ref m_ResponseCode, code);
                        using (Stream stream = await response.Content.ReadAsStreamAsync(token).ConfigureAwait(false))
                        {
                            var ms = new MemoryStream(length.HasValue && length.Value > 0 && length.Value < int.MaxValue ? (int)length.Value : 0);
                            var buffer = new byte[16384];
                            int n;
                            while ((n = await stream.ReadAsync(buffer, 0, buffer.Length, token).ConfigureAwait(false)) > 0)
                            {
                                ms.Write(buffer, 0, n);
                                Interlocked.Add(ref m_Downloaded, n);
                            }
                            body = ms.ToArray();
                        }
                        if (code >= 400)
                        {
                            result = Result.ProtocolError;
                            error = "HTTP/1.1 " + code + " " + (response.ReasonPhrase ?? "");
                        }
                        else result = Result.Success;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                result = Result.ConnectionError;
                error = m_Aborted ? "Request aborted" : "Request timeout";
            }
            catch (HttpRequestException e)
            {
                result = Result.ConnectionError;
                error = e.InnerException is System.Net.Sockets.SocketException se
                    ? (se.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound || se.SocketErrorCode == System.Net.Sockets.SocketError.TryAgain ? "Cannot resolve destination host" : "Cannot connect to destination host")
                    : e.Message;
            }
            catch (Exception e)
            {
                result = e is UriFormatException || e is InvalidOperationException || e is ArgumentException ? Result.DataProcessingError : Result.ConnectionError;
                error = e.Message;
            }
            EngineLoop.Post(() => Finish(body, result, error, headers));
        }

        void Finish(byte[] body, Result result, string error, Dictionary<string, string> headers)
        {
            m_ResponseHeaders = headers;
            if (downloadHandler != null && body != null)
            {
                try { downloadHandler.Receive(body); }
                catch (Exception e) { result = Result.DataProcessingError; error = e.Message; }
            }
            m_Result = result;
            m_Error = error;
            m_IsDone = true;
            if (m_Cancel != null) m_Cancel.Dispose();
            m_Operation.Complete();
        }

        public void Dispose()
        {
            if (m_Disposed) return;
            m_Disposed = true;
            if (m_Sent && !m_IsDone) Abort();
            if (disposeDownloadHandlerOnDispose && downloadHandler != null) downloadHandler.Dispose();
            if (disposeUploadHandlerOnDispose && uploadHandler != null) uploadHandler.Dispose();
        }

        // ---- factories ----

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Get(Uri uri) { return Get(uri.AbsoluteUri); }
        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, kHttpVerbDELETE); }
        public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, kHttpVerbHEAD); }

        /// <summary>As Unity: the string is URL-encoded and sent as application/x-www-form-urlencoded.</summary>
        public static UnityWebRequest Post(string uri, string postData)
        {
            byte[] data = string.IsNullOrEmpty(postData) ? null : Encoding.UTF8.GetBytes(WWW.EscapeURL(postData));
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(),
                new UploadHandlerRaw(data) { contentType = "application/x-www-form-urlencoded" });
        }

        /// <summary>The body sent as is, with the given Content-Type.</summary>
        public static UnityWebRequest Post(string uri, string postData, string contentType)
        {
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(),
                new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")) { contentType = contentType });
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData != null ? formData.data : null));
            if (formData != null) foreach (var h in formData.headers) r.SetRequestHeader(h.Key, h.Value);
            return r;
        }

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            return new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(),
                new UploadHandlerRaw(SerializeSimpleForm(formFields)) { contentType = "application/x-www-form-urlencoded" });
        }

        public static UnityWebRequest Put(string uri, byte[] bodyData)
        {
            return new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        }
        public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData ?? "")); }

        public static byte[] SerializeSimpleForm(Dictionary<string, string> formFields)
        {
            var sb = new StringBuilder();
            if (formFields != null)
                foreach (var kv in formFields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WWW.EscapeURL(kv.Key)).Append('=').Append(WWW.EscapeURL(kv.Value ?? ""));
                }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        public static string EscapeURL(string s) { return WWW.EscapeURL(s); }
        public static string UnEscapeURL(string s) { return WWW.UnEscapeURL(s); }
    }
}

namespace UnityEngine
{
    /// <summary>Unity's form: URL-encoded fields, or multipart/form-data once binary data is added.</summary>
    public class WWWForm
    {
        readonly List<KeyValuePair<string, byte[]>> m_Fields = new List<KeyValuePair<string, byte[]>>();
        readonly List<string> m_FileNames = new List<string>();
        readonly List<string> m_Types = new List<string>();
        readonly string m_Boundary = "----StandInBoundary" + Guid.NewGuid().ToString("N").Substring(0, 16);
        bool m_Multipart;

        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
        public void AddField(string fieldName, string value, Encoding e)
        {
            m_Fields.Add(new KeyValuePair<string, byte[]>(fieldName, e.GetBytes(value ?? ""))); m_FileNames.Add(null); m_Types.Add("text/plain; charset=\"utf-8\"");
        }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            m_Multipart = true;
            m_Fields.Add(new KeyValuePair<string, byte[]>(fieldName, contents ?? new byte[0])); m_FileNames.Add(fileName ?? "file.dat"); m_Types.Add(mimeType ?? "application/octet-stream");
        }

        public Dictionary<string, string> headers
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { "Content-Type", m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded" }
                };
            }
        }

        public byte[] data
        {
            get
            {
                var ms = new MemoryStream();
                if (!m_Multipart)
                {
                    var sb = new StringBuilder();
                    foreach (var f in m_Fields)
                    {
                        if (sb.Length > 0) sb.Append('&');
                        sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(Encoding.UTF8.GetString(f.Value)));
                    }
                    return Encoding.UTF8.GetBytes(sb.ToString());
                }
                for (int i = 0; i < m_Fields.Count; i++)
                {
                    var sb = new StringBuilder();
                    sb.Append("--").Append(m_Boundary).Append("\r\n");
                    sb.Append("Content-Type: ").Append(m_Types[i]).Append("\r\n");
                    sb.Append("Content-disposition: form-data; name=\"").Append(m_Fields[i].Key).Append('"');
                    if (m_FileNames[i] != null) sb.Append("; filename=\"").Append(m_FileNames[i]).Append('"');
                    sb.Append("\r\n\r\n");
                    byte[] head = Encoding.UTF8.GetBytes(sb.ToString());
                    ms.Write(head, 0, head.Length);
                    ms.Write(m_Fields[i].Value, 0, m_Fields[i].Value.Length);
                    ms.Write(new byte[] { 13, 10 }, 0, 2);
                }
                byte[] end = Encoding.UTF8.GetBytes("--" + m_Boundary + "--\r\n");
                ms.Write(end, 0, end.Length);
                return ms.ToArray();
            }
        }
    }

    /// <summary>The old WWW, over UnityWebRequest: yieldable until isDone.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest m_Request;
        Texture2D m_Texture;

        public WWW(string url)
        {
            m_Request = UnityWebRequest.Get(url);
            m_Request.SendWebRequest();
        }

        public WWW(string url, WWWForm form)
        {
            m_Request = UnityWebRequest.Post(url, form);
            m_Request.SendWebRequest();
        }

        public WWW(string url, byte[] postData)
        {
            m_Request = new UnityWebRequest(url, postData == null ? UnityWebRequest.kHttpVerbGET : UnityWebRequest.kHttpVerbPOST, new DownloadHandlerBuffer(),
                postData == null ? null : new UploadHandlerRaw(postData) { contentType = "application/x-www-form-urlencoded" });
            m_Request.SendWebRequest();
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            m_Request = new UnityWebRequest(url, postData == null ? UnityWebRequest.kHttpVerbGET : UnityWebRequest.kHttpVerbPOST, new DownloadHandlerBuffer(),
                postData == null ? null : new UploadHandlerRaw(postData) { contentType = "application/x-www-form-urlencoded" });
            if (headers != null) foreach (var h in headers) m_Request.SetRequestHeader(h.Key, h.Value);
            m_Request.SendWebRequest();
        }

        public override bool keepWaiting { get { return !m_Request.isDone; } }
        public string url { get { return m_Request.url; } }
        public bool isDone { get { return m_Request.isDone; } }
        public float progress { get { float p = m_Request.downloadProgress; return p < 0f ? 0f : p; } }
        public float uploadProgress { get { float p = m_Request.uploadProgress; return p < 0f ? 0f : p; } }
        public int bytesDownloaded { get { return (int)m_Request.downloadedBytes; } }

        /// <summary>null when the request succeeded; "404 Not Found" style for HTTP errors.</summary>
        public string error
        {
            get
            {
                if (!m_Request.isDone) return null;
                if (m_Request.result == UnityWebRequest.Result.ProtocolError)
                {
                    string e = m_Request.error ?? "";
                    return e.StartsWith("HTTP/1.1 ") ? e.Substring(9) : e;
                }
                return m_Request.result == UnityWebRequest.Result.Success ? null : m_Request.error;
            }
        }

        public string text { get { return m_Request.isDone && m_Request.downloadHandler != null ? m_Request.downloadHandler.text ?? "" : ""; } }
        public byte[] bytes { get { return m_Request.isDone && m_Request.downloadHandler != null ? m_Request.downloadHandler.data ?? new byte[0] : new byte[0]; } }
        public int size { get { return bytes.Length; } }

        public Dictionary<string, string> responseHeaders
        {
            get
            {
                var result = new Dictionary<string, string>();
                if (!m_Request.isDone) return result;
                var h = m_Request.GetResponseHeaders();
                if (h != null) foreach (var kv in h) result[kv.Key.ToUpperInvariant()] = kv.Value;
                if (m_Request.responseCode > 0) result["STATUS"] = "HTTP/1.1 " + m_Request.responseCode + " " + ((HttpStatusCode)m_Request.responseCode);
                return result;
            }
        }

        public Texture2D texture
        {
            get
            {
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    if (m_Request.isDone) m_Texture.LoadImage(bytes);
                }
                return m_Texture;
            }
        }
        public Texture2D textureNonReadable { get { return texture; } }

        public void LoadImageIntoTexture(Texture2D texture) { if (texture != null) texture.LoadImage(bytes); }

        public AudioClip GetAudioClip() { return AudioClip.FromFile(bytes, url); }
        public AudioClip GetAudioClip(bool threeD) { return GetAudioClip(); }
        public AudioClip GetAudioClip(bool threeD, bool stream) { return GetAudioClip(); }

        public void Dispose() { m_Request.Dispose(); }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            if (s.Length == 0) return "";
            var sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*') sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
        public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
        public static string UnEscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            return System.Web.HttpUtility.UrlDecode(s, e);
        }
    }
}
