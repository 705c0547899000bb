/*
 * Fetches a named file from the CDN path with Unity's WWW and exposes its state, text and bytes.
 * Load must be called before GetText or GetBytes, which read the request without a null check.
 */
using UnityEngine;
using System;

namespace lib.resource
{
    public class BytesLoader
    {
        private WWW mLoader;
        private string mName;
        private string mUrl;
        public void Load(string _name)
        {
            mName = _name;
            mUrl = ResPath.CDNPath + "/" + _name;
            // Appending the current tick count as a query value makes each request URL distinct,
            // so a cached response is not reused. ReLoad gets a new value too.
            this.mLoader = new WWW(this.mUrl + "?time=" + System.DateTime.Now.Ticks);
        }

        public string GetName()
        {
            return mName;
        }

        public void ReLoad() {
            this.Load(mName);
        }

        public bool IsDone()
        {
            if (this.mLoader == null)
            {
                return false;
            }
            return this.mLoader.isDone;
        }

        /// <summary>
        /// Idle means free for a new request: never started, or finished without error. A request
        /// still in flight, or one that failed, is not idle.
        /// </summary>
        public bool IsIdle()
        {
            if (this.mLoader == null) {
                return true;
            }
            if (IsSuccess())
            {
                return true;
            }
            return false;
        }

        public float GetProgress()
        {
            if (this.mLoader == null)
            {
                return 0;
            }
            return this.mLoader.progress;
        }

        public bool IsSuccess()
        {
            if (this.mLoader == null)
            {
                return false;
            }
            return this.mLoader.isDone && string.IsNullOrEmpty(this.mLoader.error);
        }

        public string GetText()
        {
            return this.mLoader.text;
        }

        public Byte[] GetBytes()
        {
            return this.mLoader.bytes;
        }
    }
}
