// Engine stand-in (UnityEngine): coroutines and what they can wait on. A yielded value means "go on next
// frame", but for the waits below: a WWW or an operation until it is done, a nested routine until it ends. Written from the game's calls, not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour mOwner;
        readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
        object mWaitFor;
        internal bool mDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            mOwner = owner;
            mStack.Push(routine);
        }

        internal void Stop()
        {
            mDone = true;
            mStack.Clear();
        }

        bool Waiting()
        {
            if (mWaitFor == null) return false;
            WWW www = mWaitFor as WWW;
            if (www != null) return !www.isDone;
            AsyncOperation op = mWaitFor as AsyncOperation;
            if (op != null) return !op.isDone;
            Coroutine c = mWaitFor as Coroutine;
            if (c != null) return !c.mDone;
            return false;
        }

        // One step: runs the routine to its next yield, unless what it waits on is not ready yet.
        internal void Step()
        {
            if (mDone || Waiting()) return;
            mWaitFor = null;
            while (mStack.Count > 0)
            {
                IEnumerator top = mStack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    Finish();
                    return;
                }
                if (!more)
                {
                    mStack.Pop();
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    mStack.Push(nested);
                    continue;
                }
                if (y is WWW || y is AsyncOperation || y is Coroutine) mWaitFor = y;
                return;
            }
            Finish();
        }

        void Finish()
        {
            mDone = true;
            mStack.Clear();
            if (mOwner != null) mOwner.mCoroutines.Remove(this);
        }
    }
}
