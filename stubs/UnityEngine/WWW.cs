// Engine stand-in (UnityEngine): WWW over HttpClient (which honours http_proxy) and file://, and WWWForm.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { mFields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        internal HttpContent ToContent() { return new FormUrlEncodedContent(mFields); }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient sClient = new HttpClient();

        static readonly List<WWW> sLoading = new List<WWW>();

        readonly string mUrl;
        volatile bool mFetched;
        bool mDone;
        float mProgress;
        byte[] mBytes;
        string mError;
        long mLength = -1;
        long mReceived;
        AssetBundle mBundle;

        public WWW(string url) : this(url, (HttpContent)null) { }

        public WWW(string url, WWWForm form) : this(url, form != null ? form.ToContent() : null) { }

        WWW(string url, HttpContent post)
        {
            mUrl = url;
            lock (sLoading) sLoading.Add(this);
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) ReadFile(url);
            else ThreadPool.QueueUserWorkItem(_ => Fetch(post));
        }

        void ReadFile(string url)
        {
            try
            {
                string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                mBytes = File.ReadAllBytes(path);
                mLength = mReceived = mBytes.Length;
            }
            catch (Exception e)
            {
                mError = "Couldn't open file " + url + ": " + e.Message;
            }
            mFetched = true;
        }

        void Fetch(HttpContent post)
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(post != null ? HttpMethod.Post : HttpMethod.Get, mUrl) { Content = post };
                using (HttpResponseMessage response = sClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult())
                {
                    mLength = response.Content.Headers.ContentLength ?? -1;
                    MemoryStream data = new MemoryStream();
                    using (Stream s = response.Content.ReadAsStreamAsync().GetAwaiter().GetResult())
                    {
                        byte[] buffer = new byte[16384];
                        int n;
                        while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            data.Write(buffer, 0, n);
                            Interlocked.Add(ref mReceived, n);
                        }
                    }
                    mBytes = data.ToArray();
                    if (!response.IsSuccessStatusCode) mError = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                mError = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
            mFetched = true;
        }

        // As in the engine, what a request shows changes only between frames: within one frame every
        // script sees the same state. Requests end in the order they were made, as on one connection,
        // so that runs repeat.
        internal static void UpdateAll()
        {
            lock (sLoading)
            {
                bool inOrder = true;
                foreach (WWW w in sLoading.ToArray())
                {
                    long length = Interlocked.Read(ref w.mLength);
                    w.mProgress = length > 0 ? Math.Min(0.99f, (float)Interlocked.Read(ref w.mReceived) / length) : 0f;
                    inOrder = inOrder && w.mFetched;
                    if (inOrder)
                    {
                        w.mDone = true;
                        sLoading.Remove(w);
                    }
                }
            }
        }

        public bool isDone { get { return mDone; } }
        public string error { get { return mDone ? mError : null; } }

        public float progress { get { return mDone ? 1f : mProgress; } }

        public byte[] bytes { get { return mDone && mBytes != null ? mBytes : new byte[0]; } }

        public string text
        {
            get
            {
                byte[] b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (mBundle == null && mDone && mError == null) mBundle = AssetBundle.LoadFromMemory(mBytes);
                return mBundle;
            }
        }

        public static string UnEscapeURL(string s, Encoding e) { return System.Web.HttpUtility.UrlDecode(s, e); }

        /// <summary>
        /// Does nothing here, so the request carries on, whereas Unity's Dispose aborts the request
        /// and frees it.
        /// </summary>
        public void Dispose() { }
    }
}
