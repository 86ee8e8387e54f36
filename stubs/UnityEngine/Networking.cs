// Part of the Unity engine stand-in (see Core.cs): UnityWebRequest and WWW. HTTP goes through
// HttpClient, which honours http_proxy; what a request shows (isDone, downloadProgress, error)
// changes only between frames, all at once. WWW also reads file:// paths and jar:file://zip!/entry.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// A request fetches with GET on a background task, which writes its results into private
    /// fields under a lock. Tick copies those fields into isDone, downloadProgress, error and the
    /// handler's data, so these change only when Tick runs. WWW wraps such a request for http and
    /// https URLs, and reads any other URL at once in its constructor.
    /// </summary>
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }

        /// <summary>UTF-8 text of the data; a byte order mark stays as its first character.</summary>
        public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
        }

        public UnityWebRequest webRequest { get; private set; }
        public override bool isDone { get { return webRequest.isDone; } }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        static readonly List<UnityWebRequest> active = new List<UnityWebRequest>();

        readonly object gate = new object();
        long received, total = -1;
        bool finished;
        string failure;
        byte[] body;

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public string url { get; set; }
        /// <summary>Seconds; 0 waits for ever.</summary>
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isDone { get; private set; }
        public float downloadProgress { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            lock (active)
                active.Add(this);
            Task.Run(Fetch);
            return new UnityWebRequestAsyncOperation(this);
        }

        async Task Fetch()
        {
            string err = null;
            long code = 0;
            var buffer = new MemoryStream();
            using (var cts = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource())
            {
                try
                {
                    using (var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cts.Token))
                    {
                        code = (long)response.StatusCode;
                        lock (gate)
                            total = response.Content.Headers.ContentLength ?? -1;
                        var stream = await response.Content.ReadAsStreamAsync(cts.Token);
                        var chunk = new byte[16 * 1024];
                        int n;
                        while ((n = await stream.ReadAsync(chunk, 0, chunk.Length, cts.Token)) > 0)
                        {
                            buffer.Write(chunk, 0, n);
                            lock (gate)
                                received += n;
                        }
                        if (!response.IsSuccessStatusCode)
                            err = "HTTP/1.1 " + code + " " + response.ReasonPhrase;
                    }
                }
                catch (OperationCanceledException)
                {
                    err = "Request timeout";
                }
                catch (Exception e)
                {
                    err = e.InnerException != null ? e.InnerException.Message : e.Message;
                }
            }
            lock (gate)
            {
                responseCode = code;
                body = buffer.ToArray();
                failure = err;
                finished = true;
            }
        }

        /// <summary>Publishes what the requests received since the last frame.</summary>
        internal static void Tick()
        {
            UnityWebRequest[] requests;
            lock (active)
                requests = active.ToArray();
            foreach (var r in requests)
            {
                lock (r.gate)
                {
                    if (r.finished)
                    {
                        if (r.downloadHandler != null)
                            r.downloadHandler.data = r.body;
                        r.error = r.failure;
                        r.downloadProgress = r.failure == null ? 1 : r.total > 0 ? (float)r.received / r.total : 0;
                        r.isDone = true;
                        lock (active)
                            active.Remove(r);
                    }
                    else
                    {
                        r.downloadProgress = r.total > 0 ? (float)r.received / r.total : 0;
                    }
                }
            }
        }

        /// <summary>
        /// This is empty in this stub, so the fetch keeps running and the request stays listed
        /// until it finishes. Unity's Dispose releases the request and, by default, its handlers.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.Networking;

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;
        byte[] local;
        string localError;

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                request = new UnityWebRequest(url) { downloadHandler = new DownloadHandlerBuffer() };
                request.SendWebRequest();
                return;
            }
            try
            {
                local = ReadLocal(url);
            }
            catch (Exception e)
            {
                localError = e.Message;
            }
        }

        public string url { get; private set; }
        public bool isDone { get { return request == null || request.isDone; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return request == null ? localError : request.error; } }
        public byte[] bytes { get { return request == null ? local : request.downloadHandler.data; } }
        public string text { get { return bytes == null ? null : Encoding.UTF8.GetString(bytes); } }

        public Texture2D texture
        {
            get
            {
                var tex = new Texture2D(8, 8);
                if (bytes != null)
                    tex.LoadImage(bytes);
                return tex;
            }
        }

        static byte[] ReadLocal(string url)
        {
            if (url.StartsWith("jar:file://", StringComparison.Ordinal))
            {
                string rest = url.Substring("jar:file://".Length);
                int bang = rest.IndexOf("!/", StringComparison.Ordinal);
                if (bang < 0)
                    throw new FileNotFoundException("No archive entry in " + url);
                string entryName = rest.Substring(bang + 2);
                using (var zip = ZipFile.OpenRead(rest.Substring(0, bang)))
                {
                    var entry = zip.GetEntry(entryName);
                    if (entry == null)
                        throw new FileNotFoundException("No entry " + entryName + " in " + url);
                    using (var s = entry.Open())
                    {
                        var ms = new MemoryStream();
                        s.CopyTo(ms);
                        return ms.ToArray();
                    }
                }
            }
            if (url.StartsWith("file://", StringComparison.Ordinal))
                return File.ReadAllBytes(url.Substring("file://".Length));
            throw new NotSupportedException("Unsupported URL " + url);
        }

        public void Dispose()
        {
        }
    }
}
