// Stand-in for UnityEngine's WWW and UnityEngine.Networking: real HTTP requests (and file:// reads) made with HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    internal struct HttpResult
    {
        public byte[] body;
        public string error;

        // a new connection each request: none waits on a kept-alive one that the server no longer reads
        static readonly HttpClient client = new HttpClient { DefaultRequestHeaders = { ConnectionClose = true } };
        static readonly List<Task> inFlight = new List<Task>();

        // GET, or POST when there is post data; error is null on success, else the failure (non-2xx status or exception message).
        public static Task<HttpResult> Fetch(string url, byte[] postData)
        {
            Task<HttpResult> request = Request(url, postData);
            lock (inFlight)
            {
                inFlight.Add(request);
            }
            return request;
        }

        // A frame first waits (a fifth of a second at most) for the requests in flight: game time runs ahead of the clock, so the
        // server answers as a near one would, however busy the machine
        internal static void Settle()
        {
            Task[] pending;
            lock (inFlight)
            {
                inFlight.RemoveAll(t => t.IsCompleted);
                pending = inFlight.ToArray();
            }
            Task.WaitAll(pending, 200);
        }

        static async Task<HttpResult> Request(string url, byte[] postData)
        {
            try
            {
                Uri uri = new Uri(url);
                if (uri.IsFile)
                {
                    return new HttpResult { body = await File.ReadAllBytesAsync(uri.LocalPath) };
                }
                using (HttpResponseMessage response = postData == null ? await client.GetAsync(uri) : await client.PostAsync(uri, new ByteArrayContent(postData)))
                {
                    HttpResult result = new HttpResult { body = await response.Content.ReadAsByteArrayAsync() };
                    if (!response.IsSuccessStatusCode)
                    {
                        result.error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                    return result;
                }
            }
            catch (Exception e)
            {
                return new HttpResult { body = new byte[0], error = e.Message };
            }
        }
    }

    public class AssetBundle : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class WWW : CustomYieldInstruction
    {
        readonly string url;
        readonly Task<HttpResult> request;
        Texture2D blank;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, byte[] postData)
        {
            this.url = url;
            request = HttpResult.Fetch(url, postData);
        }

        public bool isDone
        {
            get { return request.IsCompleted; }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public float progress
        {
            // Reports only 0 or 1, unlike Unity's WWW, which gives fractional progress while a
            // download runs.
            get { return isDone ? 1f : 0f; }
        }

        public byte[] bytes
        {
            get { return request.Result.body; }
        }

        public string text
        {
            get { return Encoding.UTF8.GetString(bytes); }
        }

        public string error
        {
            get { return request.Result.error; }
        }

        public Texture2D texture
        {
            // The downloaded bytes are never decoded: every call returns the same blank 2×2
            // texture. Unity builds the texture from the downloaded image instead.
            get { return blank ?? (blank = new Texture2D(2, 2)); }
        }

        public AssetBundle assetBundle
        {
            // Always null here, whereas Unity loads a bundle from the downloaded data.
            get { return null; }
        }

        public AudioClip GetAudioClip()
        {
            return new AudioClip { name = url };
        }

        public static string EscapeURL(string s, Encoding e)
        {
            return HttpUtility.UrlEncode(s, e);
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }

        public string text
        {
            get { return data == null ? null : Encoding.UTF8.GetString(data); }
        }
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D blank;

        /// <summary>
        /// The readable flag is ignored.
        /// </summary>
        public DownloadHandlerTexture(bool readable)
        {
        }

        public Texture2D texture
        {
            // Gives a blank 2×2 texture whatever was downloaded, unlike Unity, which decodes the
            // received image.
            get { return blank ?? (blank = new Texture2D(2, 2)); }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly Task request;

        internal UnityWebRequestAsyncOperation(Task request)
        {
            this.request = request;
        }

        public override bool isDone
        {
            get { return request.IsCompleted; }
        }
    }

    public class UnityWebRequest : IDisposable
    {
        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public string url { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public string error { get; private set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri) { downloadHandler = new DownloadHandler() };
        }

        public UnityWebRequestAsyncOperation Send()
        {
            return new UnityWebRequestAsyncOperation(Run());
        }

        async Task Run()
        {
            HttpResult result = await HttpResult.Fetch(url, null);
            error = result.error;
            if (downloadHandler != null)
            {
                downloadHandler.data = result.body;
            }
        }

        public void Dispose()
        {
        }
    }
}
