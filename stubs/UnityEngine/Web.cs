// Stand-in for Unity's web access: WWW, WWWForm and UnityEngine.Networking.UnityWebRequest do real HTTP
// through one shared HttpClient on a background task; isDone flips when the call has completed.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Form fields, posted as application/x-www-form-urlencoded.</summary>
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        internal byte[] data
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
        /// <summary>
        /// Every request gives up after 30 seconds with the error "Request timeout", while
        /// UnityWebRequest's own timeout property defaults to 0, meaning no limit.
        /// </summary>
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

        internal static Task<Result> Send(string method, string url, byte[] body, string contentType)
        {
            return Task.Run(async () =>
            {
                var r = new Result();
                try
                {
                    using var req = new HttpRequestMessage(new HttpMethod(method), url);
                    if (body != null)
                    {
                        req.Content = new ByteArrayContent(body);
                        if (contentType != null) req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
                    }
                    using var resp = await client.SendAsync(req).ConfigureAwait(false);
                    r.body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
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

    /// <summary>The legacy download object: the GET request starts in the constructor.</summary>
    public class WWW
    {
        readonly Task<Http.Result> task;

        public WWW(string url) { task = Http.Send("GET", url, null, null); }

        public bool isDone => task.IsCompleted;

        public string text => Encoding.UTF8.GetString(isDone ? task.Result.body : Array.Empty<byte>());

        public string error => !isDone ? null : task.Result.networkError ?? (task.Result.status >= 400 ? Http.StatusLine(task.Result) : null);
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] bytes;
        public string text => bytes == null ? null : Encoding.UTF8.GetString(bytes);
    }

    internal class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly UnityWebRequest webRequest;
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        internal override bool isDone => webRequest.isDone;
    }

    /// <summary>
    /// Unlike Unity's UnityWebRequest, this stub does not implement IDisposable, so game code that
    /// wraps a request in using does not compile against it.
    /// </summary>
    public class UnityWebRequest
    {
        readonly string url, method;
        byte[] body;
        string contentType;
        volatile Http.Result done;
        UnityWebRequestAsyncOperation operation;

        UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET");

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var r = new UnityWebRequest(uri, "POST");
            r.body = formData.data;
            r.contentType = "application/x-www-form-urlencoded";
            return r;
        }

        public DownloadHandler downloadHandler { get; } = new DownloadHandlerBuffer();

        /// <summary>Starts the HTTP call on a background task (once); the operation is done when it completes.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second call returns the first operation, whereas Unity throws
            // InvalidOperationException for a request that has already been sent.
            if (operation != null) return operation;
            operation = new UnityWebRequestAsyncOperation(this);
            Http.Send(method, url, body, contentType).ContinueWith(t =>
            {
                if (t.Result.networkError == null) downloadHandler.bytes = t.Result.body;
                done = t.Result;
            }, TaskContinuationOptions.ExecuteSynchronously);
            return operation;
        }

        internal bool isDone => done != null;
        public bool isNetworkError => done?.networkError != null;
        public bool isHttpError => done != null && done.networkError == null && done.status >= 400;

        public string error =>
            isNetworkError ? done.networkError : isHttpError ? Http.StatusLine(done) : null;
    }
}
