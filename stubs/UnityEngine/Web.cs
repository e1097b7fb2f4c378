// Stand-in for UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient on a background task, finished on the engine loop's thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        internal byte[] m_Data;
        public byte[] data { get { return m_Data; } }
        /// <summary>
        /// Dispose does nothing in this stub, unlike Unity, where disposing an upload handler
        /// releases its native buffer.
        /// </summary>
        public virtual void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { m_Data = data; }
    }

    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;

        public byte[] data { get { return GetData(); } }
        public string text { get { return GetText(); } }

        protected virtual byte[] GetData() { return m_Data; }
        protected virtual string GetText()
        {
            byte[] d = GetData();
            if (d == null) return null;
            int start = d.Length >= 3 && d[0] == 0xEF && d[1] == 0xBB && d[2] == 0xBF ? 3 : 0;
            // This stub always decodes the text as UTF-8 and only skips a leading UTF-8 byte order
            // mark, whereas Unity takes the encoding from the charset in the response's
            // Content-Type when there is one and falls back to UTF-8 otherwise.
            return Encoding.UTF8.GetString(d, start, d.Length - start);
        }
        internal virtual void Receive(byte[] all) { m_Data = all; }
        /// <summary>
        /// Empty in this stub, while Unity's Dispose frees the download handler's native resources.
        /// </summary>
        public virtual void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    /// <summary>Real HTTP: SendWebRequest starts the request on a background task; the result (error,
    /// downloaded data) is set on the engine loop's thread at the start of a later EngineLoop.Tick, so a
    /// coroutine yielding the operation resumes as in Unity. downloadProgress follows Content-Length while reading.</summary>
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress = 0, Success = 1, ConnectionError = 2, ProtocolError = 3, DataProcessingError = 4 }

        public const string kHttpVerbGET = "GET";

        static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler
        {
            AutomaticDecompression = DecompressionMethods.All,
            AllowAutoRedirect = true,
            PooledConnectionLifetime = TimeSpan.FromMinutes(2),
        })
        { Timeout = Timeout.InfiniteTimeSpan };

        readonly Dictionary<string, string> m_RequestHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        UnityWebRequestAsyncOperation m_Operation;
        CancellationTokenSource m_Cancel;
        bool m_Sent, m_IsDone, m_Aborted, m_Disposed;
        Result m_Result = Result.InProgress;
        string m_Error;
        long m_Downloaded;
        long m_ContentLength = -1;

        public UnityWebRequest() { method = kHttpVerbGET; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; }
        /// <summary>Seconds; 0 means no timeout.</summary>
        public int timeout { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isNetworkError { get { return m_Result == Result.ConnectionError || m_Result == Result.DataProcessingError; } }
        public bool isHttpError { get { return m_Result == Result.ProtocolError; } }
        public string error { get { return m_Error; } }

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

        public void SetRequestHeader(string name, string value)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Cannot set a Request Header with a null or empty name");
            if (m_Sent) throw new InvalidOperationException("UnityWebRequest has already been sent and its request headers cannot be altered");
            m_RequestHeaders[name] = value ?? "";
        }
        public string GetRequestHeader(string name) { string v; return m_RequestHeaders.TryGetValue(name, out v) ? v : null; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_Sent) throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin request");
            if (m_Disposed) throw new ObjectDisposedException(nameof(UnityWebRequest));
            m_Sent = true;
            m_Operation = new UnityWebRequestAsyncOperation();
            m_Cancel = new CancellationTokenSource();
            if (timeout > 0) m_Cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
            CancellationToken token = m_Cancel.Token;
            Task.Run(() => RunAsync(token));
            return m_Operation;
        }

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
            try
            {
                using (var request = new HttpRequestMessage(new HttpMethod(string.IsNullOrEmpty(method) ? kHttpVerbGET : method), url))
                {
                    byte[] upload = uploadHandler != null ? uploadHandler.data : null;
                    if (upload != null)
                    {
                        var content = new ByteArrayContent(upload);
                        string ct = GetRequestHeader("Content-Type") ?? "application/octet-stream";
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
                        long code = (long)response.StatusCode;
                        long? length = response.Content.Headers.ContentLength;
                        Interlocked.Exchange(ref m_ContentLength, length ?? -1);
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
            EngineLoop.Post(() => Finish(body, result, error));
        }

        void Finish(byte[] body, Result result, string error)
        {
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
    }
}
