// Engine stand-in (UnityEngine): Component, Behaviour and MonoBehaviour, with the engine's messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) and coroutines. Written from the
// game's calls, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject mGameObject;

        internal void Bind(GameObject go) { mGameObject = go; }

        public GameObject gameObject { get { return mGameObject; } }
        public Transform transform { get { return mGameObject != null ? mGameObject.transform : null; } }

        public new string name
        {
            get { return mGameObject != null ? mGameObject.name : base.name; }
            set { if (mGameObject != null) mGameObject.name = value; else base.name = value; }
        }

        public bool CompareTag(string tag) { return mGameObject.CompareTag(tag); }
        public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

        internal override void DestroyNow()
        {
            // Destroying a Transform here destroys its whole GameObject, while Unity refuses to
            // destroy a Transform component and logs an error instead.
            if (this is Transform)
            {
                if (mGameObject != null && !mGameObject.mDestroyed) mGameObject.DestroyNow();
                mDestroyed = true;
                return;
            }
            OnRemoved();
            if (mGameObject != null) mGameObject.mComponents.Remove(this);
            mDestroyed = true;
        }

        internal virtual void OnRemoved() { }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null && b.mAwoken && gameObject.activeInHierarchy)
                {
                    if (value) b.SendEnable();
                    else b.SendDisable();
                }
            }
        }

        internal void SetEnabledQuiet(bool value) { mEnabled = value; }

        public bool isActiveAndEnabled { get { return mEnabled && !mDestroyed && gameObject != null && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> sMessages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal bool mAwoken;
        internal bool mStarted;
        internal readonly List<Coroutine> mCoroutines = new List<Coroutine>();

        internal static MethodInfo FindMessage(Type type, string name)
        {
            Dictionary<string, MethodInfo> map;
            lock (sMessages)
            {
                if (!sMessages.TryGetValue(type, out map)) sMessages[type] = map = new Dictionary<string, MethodInfo>();
                MethodInfo m;
                if (map.TryGetValue(name, out m)) return m;
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition)
                        {
                            m = mi;
                            break;
                        }
                    }
                    if (m != null) break;
                }
                map[name] = m;
                return m;
            }
        }

        // Runs one of the engine's messages, if the script has it. An exception is logged, as the engine does.
        internal void Call(string message, object arg = null)
        {
            MethodInfo m = FindMessage(GetType(), message);
            if (m == null) return;
            try
            {
                object result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
                IEnumerator routine = result as IEnumerator;
                if (routine != null) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        internal void Wake()
        {
            mAwoken = true;
            EnginePlayer.Register(this);
            Call("Awake");
            if (!mDestroyed && enabled && gameObject.activeInHierarchy) SendEnable();
        }

        internal void SendEnable() { Call("OnEnable"); }

        internal void SendDisable()
        {
            StopAllCoroutines();
            Call("OnDisable");
        }

        internal override void OnRemoved()
        {
            if (!mAwoken) return;
            if (enabled && gameObject.activeInHierarchy) SendDisable();
            StopAllCoroutines();
            Call("OnDestroy");
        }

        /// <summary>
        /// An inactive GameObject is not checked for here, so the routine starts and runs its first
        /// step, while Unity logs an error and starts no coroutine on an inactive object.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            Coroutine c = new Coroutine(this, routine);
            mCoroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in mCoroutines.ToArray()) c.Stop();
            mCoroutines.Clear();
        }
    }
}
