// Stand-in for Unity's UnityWebRequest, WWW and WWWForm: real HTTP through System.Net.Http. The request runs on
// a background task; the frame loop sees it finish (isDone, the async operation completes) on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using StandIn;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal UploadHandler() { }
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        internal DownloadHandler() { }
        public byte[] data { get; internal set; }
        /// <summary>
        /// This stub always decodes as UTF-8, whereas Unity takes the charset from the response's
        /// Content-Type header when one is given.
        /// </summary>
        public string text => data == null ? "" : Encoding.UTF8.GetString(data);
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }
        public UnityWebRequest webRequest { get; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(url, method)
        {
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null);
        /// <summary>Posts the text form-encoded, as the engine does.</summary>
        public static UnityWebRequest Post(string uri, string postData) =>
            FormPost(uri, Encoding.UTF8.GetBytes(WebUtility.UrlEncode(postData ?? "")));
        public static UnityWebRequest Post(string uri, WWWForm formData) => FormPost(uri, formData.data);
        internal static UnityWebRequest FormPost(string uri, byte[] body) =>
            new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(body) { contentType = "application/x-www-form-urlencoded" });

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        /// <summary>Seconds; 0 waits as long as it takes.</summary>
        public int timeout { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public Result result { get; private set; }
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        /// <summary>
        /// This stub does not check whether the request was already sent, so a second call starts
        /// another request, whereas Unity throws an InvalidOperationException.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation(this);
            var task = Task.Run(() => Send(url, method, uploadHandler?.data, uploadHandler?.contentType, headers.ToList(), timeout));
            Runner.Run(Finish(task, op));
            return op;
        }

        IEnumerator Finish(Task<(long code, byte[] body, string error)> task, UnityWebRequestAsyncOperation op)
        {
            // each frame waits up to 50 ms of real time for the reply: frames run faster than real time here
            while (!task.Wait(50)) yield return null;
            var (code, body, failure) = task.Result;
            responseCode = code;
            error = failure;
            result = failure == null ? Result.Success : code == 0 ? Result.ConnectionError : Result.ProtocolError;
            if (downloadHandler != null) downloadHandler.data = body;
            isDone = true;
            op.Complete();
        }

        static async Task<(long, byte[], string)> Send(string url, string method, byte[] body, string contentType,
            List<KeyValuePair<string, string>> headers, int timeout)
        {
            using var cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource();
            try
            {
                using var message = new HttpRequestMessage(new HttpMethod(method), url);
                if (body != null)
                {
                    message.Content = new ByteArrayContent(body);
                    if (contentType != null) message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
                }
                foreach (var h in headers)
                {
                    if (message.Headers.TryAddWithoutValidation(h.Key, h.Value) || message.Content == null) continue;
                    message.Content.Headers.Remove(h.Key);
                    message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                using var response = await client.SendAsync(message, cancel.Token);
                var data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                int code = (int)response.StatusCode;
                return (code, data, code >= 400 ? $"HTTP/1.1 {code} {response.ReasonPhrase}" : null);
            }
            catch (OperationCanceledException) { return (0, null, "Request timeout"); }
            catch (Exception) { return (0, null, "Cannot connect to destination host"); }
        }

        /// <summary>Nothing native to free here.</summary>
        public void Dispose() { }
    }
}

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value) => fields.Add(WebUtility.UrlEncode(fieldName) + "=" + WebUtility.UrlEncode(value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    }

    /// <summary>The old web fetch: a GET, or a POST when it has a form or data. `yield return www` waits for it.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;

        public WWW(string url)
        {
            request = UnityWebRequest.Get(url);
            request.SendWebRequest();
        }
        public WWW(string url, WWWForm form) : this(url, form.data) { }
        public WWW(string url, byte[] postData)
        {
            request = UnityWebRequest.FormPost(url, postData);
            request.SendWebRequest();
        }

        public string url => request.url;
        public bool isDone => request.isDone;
        public string error => request.error;
        public string text => request.downloadHandler.text;
        public byte[] bytes => request.downloadHandler.data;
        /// <summary>No images are decoded: a blank texture named after the address.</summary>
        public Texture2D texture => (Texture2D)Resources.Blank(typeof(Texture2D), url);
        public override bool keepWaiting => !isDone;
        public void Dispose() => request.Dispose();
    }
}
