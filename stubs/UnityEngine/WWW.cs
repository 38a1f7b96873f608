// Stand-in for the Unity engine's UnityEngine.WWW: a real HTTP GET (or POST) through HttpClient, run on the thread pool.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// The request starts when the object is made and runs on the thread pool; isDone turns true when
    /// it ends. error is null on success, else the failure's message or the status ("404 Not Found").
    /// An asset bundle is the data of one asset in the form of the data files under Resources/; its
    /// main asset is built from it, as Resources.Load builds a prefab.
    /// </summary>
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient();

        /// <summary>How many requests are under way; the frames keep pace with them (Engine.Run).</summary>
        internal static int pending;

        readonly string requestUrl;
        readonly byte[] postData;
        readonly Dictionary<string, string> postHeaders;
        bool isBundle;
        JsonElement bundleData;
        AssetBundle bundle;
        volatile bool done;
        byte[] data;
        string failure;

        public WWW(string url) : this(url, false) { }

        /// <summary>A POST of postData to the URL; a "Content-Type" among the headers sets the body's type.</summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            requestUrl = url;
            this.postData = postData;
            postHeaders = headers;
            Interlocked.Increment(ref pending);
            Task.Run(Fetch);
        }

        HttpRequestMessage Message()
        {
            if (postData == null) return new HttpRequestMessage(HttpMethod.Get, requestUrl);
            HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, requestUrl) { Content = new ByteArrayContent(postData) };
            if (postHeaders != null)
                foreach (KeyValuePair<string, string> header in postHeaders)
                    if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
                        message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
            return message;
        }

        async Task Fetch()
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(Message()).ConfigureAwait(false))
                {
                    data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    else if (isBundle && !IsBundle())
                        failure = "The data downloaded is not an asset bundle";
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
            finally
            {
                Interlocked.Decrement(ref pending);
                done = true;
            }
        }

        bool IsBundle()
        {
            try { bundleData = JsonDocument.Parse(data).RootElement; }
            catch (JsonException) { return false; }
            return bundleData.ValueKind == JsonValueKind.Object && bundleData.TryGetProperty("components", out _);
        }

        /// <summary>
        /// A request for an asset bundle; the version is ignored, as nothing is cached here. Data that
        /// is not in the form of an asset fails as Unity fails it.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url, true);
        }

        WWW(string url, bool isBundle)
        {
            requestUrl = url;
            this.isBundle = isBundle;
            Interlocked.Increment(ref pending);
            Task.Run(Fetch);
        }

        public string url { get { return requestUrl; } }

        public bool isDone { get { return done; } }

        public float progress { get { return done ? 1f : 0f; } }

        public string error { get { return done ? failure : null; } }

        /// <summary>The body as UTF-8, without a byte order mark.</summary>
        public string text
        {
            get
            {
                if (!done || data == null) return "";
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }

        /// <summary>The bundle downloaded, its main asset named as the file in the URL.</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && isBundle && done && failure == null)
                    bundle = new AssetBundle(Engine.BuildAsset(Path.GetFileNameWithoutExtension(new Uri(requestUrl).AbsolutePath), bundleData));
                return bundle;
            }
        }
    }
}
