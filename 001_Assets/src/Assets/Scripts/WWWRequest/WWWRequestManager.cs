/*
 * Runs coroutines given to AddRequest on a RequestGo component that the constructor attaches to a
 * new GameObject, since StartCoroutine needs a MonoBehaviour.
 */
using UnityEngine;
using System.Collections;
using lib.singleton;

namespace Assets.Scripts.WWWRequest
{
    public class WWWRequestManager : Singleton<WWWRequestManager>
    {
        private GameObject mObj;
        private RequestGo mRequestGo;
        public WWWRequestManager()
        {
            mObj = new GameObject("WWWRequest");
            mRequestGo = mObj.AddComponent<RequestGo>();
        }

        public void AddRequest(IEnumerator _enumerator)
        {
            mRequestGo.StartRequest(_enumerator);
        }
    }
}
