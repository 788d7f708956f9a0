// Stand-in for Unity's web access: WWW, WWWForm and UnityEngine.Networking.UnityWebRequest do real HTTP
// through one shared HttpClient on a background task; isDone flips when the call has completed.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Form fields, posted as application/x-www-form-urlencoded.</summary>
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

        public Dictionary<string, string> headers =>
            new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };

        public byte[] data
        {
            get
            {
                var sb = new StringBuilder();
                foreach (var f in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    /// <summary>The shared HTTP path of WWW and UnityWebRequest.</summary>
    internal static class Http
    {
        internal static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false })
        {
            Timeout = TimeSpan.FromSeconds(30),
        };

        internal sealed class Result
        {
            public long status;            // 0 when no answer came
            public string reason = "";
            public byte[] body = Array.Empty<byte>();
            public string networkError;    // set when no answer came
        }

        internal static Task<Result> Send(string method, string url, byte[] body, string contentType,
                                          Dictionary<string, string> headers, int timeoutSeconds)
        {
            return Task.Run(async () =>
            {
                var r = new Result();
                try
                {
                    using var cts = timeoutSeconds > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds)) : new CancellationTokenSource();
                    using var req = new HttpRequestMessage(new HttpMethod(method), url);
                    if (body != null)
                    {
                        req.Content = new ByteArrayContent(body);
                        if (contentType != null) req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                    if (headers != null)
                        foreach (var h in headers) req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    using var resp = await client.SendAsync(req, cts.Token).ConfigureAwait(false);
                    r.body = await resp.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
                    r.reason = resp.ReasonPhrase ?? "";
                    r.status = (long)resp.StatusCode;
                }
                catch (Exception e) when (e is OperationCanceledException || e is TimeoutException)
                {
                    r.networkError = "Request timeout";
                }
                catch (Exception e)
                {
                    var se = e.InnerException as SocketException ?? e as SocketException;
                    r.networkError = se != null && se.SocketErrorCode == SocketError.HostNotFound
                        ? "Cannot resolve destination host"
                        : e is UriFormatException || e is InvalidOperationException || e is ArgumentException
                            ? "Malformed URL" : "Cannot connect to destination host";
                }
                return r;
            });
        }

        internal static string StatusLine(Result r) => ("HTTP/1.1 " + r.status + " " + r.reason).TrimEnd();
    }

    /// <summary>The legacy download object: the request starts in the constructor.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Task<Http.Result> task;

        public WWW(string url) : this(url, (byte[])null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            string type = null;
            headers = headers == null ? null : new Dictionary<string, string>(headers);
            if (headers != null && headers.TryGetValue("Content-Type", out type)) headers.Remove("Content-Type");
            if (postData != null && type == null) type = "application/x-www-form-urlencoded";
            task = Http.Send(postData == null ? "GET" : "POST", url, postData, type, headers, 0);
        }

        public string url { get; }
        public bool isDone => task.IsCompleted;
        public override bool keepWaiting => !isDone;

        Http.Result Done => isDone ? task.Result : null;

        public byte[] bytes => Done?.body ?? Array.Empty<byte>();
        public string text => Encoding.UTF8.GetString(bytes);

        /// <summary>Null on success; the network error, or the HTTP status line for a status >= 400.</summary>
        public string error
        {
            get
            {
                var r = Done;
                if (r == null) return null;
                if (r.networkError != null) return r.networkError;
                return r.status >= 400 ? Http.StatusLine(r) : null;
            }
        }

        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] bytes;
        public byte[] data => bytes;
        public string text => bytes == null ? null : Encoding.UTF8.GetString(bytes);
        public bool isDone => bytes != null;
        public void Dispose() { }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public UnityWebRequest webRequest { get; }
        public override bool isDone => webRequest.isDone;
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST";

        byte[] body;
        string contentType;
        volatile Http.Result done;
        UnityWebRequestAsyncOperation operation;

        public UnityWebRequest(string url, string method = kHttpVerbGET)
        {
            this.url = url;
            this.method = method;
            downloadHandler = new DownloadHandlerBuffer();
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET);

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST);
            r.body = formData.data;
            r.contentType = "application/x-www-form-urlencoded";
            return r;
        }

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }          // seconds; 0 = the client's own limit
        public DownloadHandler downloadHandler { get; set; }

        /// <summary>Starts the HTTP call on a background task (once); the operation is done when it completes.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (operation != null) return operation;
            operation = new UnityWebRequestAsyncOperation(this);
            Http.Send(method, url, body, contentType, null, timeout).ContinueWith(t =>
            {
                if (downloadHandler != null && t.Result.networkError == null) downloadHandler.bytes = t.Result.body;
                done = t.Result;
            }, TaskContinuationOptions.ExecuteSynchronously);
            return operation;
        }

        public bool isDone => done != null;
        public bool isNetworkError => done?.networkError != null;
        public bool isHttpError => done != null && done.networkError == null && done.status >= 400;

        public string error =>
            isNetworkError ? done.networkError : isHttpError ? Http.StatusLine(done) : null;

        public void Dispose() { }
    }
}
