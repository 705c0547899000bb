/*
 * Wraps one Unity WWW request so callers can poll it each frame. Each Load replaces the previous
 * request, and by default the current tick count is appended as a query so every URL is unique.
 */
using UnityEngine;
using System;

namespace loader
{
    public class WWWLoader
    {
        private WWW mWWW;
        private bool mNoCache = true;


        public WWWLoader(bool _noCache = true)
        {
            mNoCache = _noCache;
        }

        public void Load(string _url)
        {
            if(mNoCache)
            {
                mWWW = new WWW(_url + "?time=" + DateTime.Now.Ticks);
            }
            else
            {
                mWWW = new WWW(_url);
            }
            
        }

        public bool IsDone()
        {
            // Before the first Load there is no request, so IsDone and IsSuccess return false and
            // Error returns an empty string.
            if(mWWW == null)
            {
                return false;
            }
            return mWWW.isDone;
        }

        public bool IsSuccess()
        {
            if(mWWW == null)
            {
                return false;
            }
            return mWWW.isDone && string.IsNullOrEmpty(mWWW.error);
        }

        public string Error()
        {
            if(mWWW == null)
            {
                return string.Empty;
            }
            return mWWW.error;
        }

        /// <summary>
        /// The getters read the current request directly, so they need a prior Load.
        /// </summary>
        public string GetText()
        {
            return mWWW.text;
        }

        public byte[] GetBytes()
        {
            return mWWW.bytes;
        }

        public float GetProgress()
        {
            return mWWW.progress;
        }
    }
}
