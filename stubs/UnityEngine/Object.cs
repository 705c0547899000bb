// Engine stand-in (UnityEngine): the base of every engine object: name, the "destroyed" test, Destroy and
// Instantiate. Written from the game's calls, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int sNextId = 1;
        static readonly List<Object> sPendingDestroy = new List<Object>();

        int mInstanceId = sNextId++;
        string mName = "";
        internal bool mDestroyed;

        public string name
        {
            get { return mName; }
            set { mName = value ?? ""; }
        }

        public override string ToString() { return mName + " (" + GetType().FullName + ")"; }

        public override int GetHashCode() { return mInstanceId; }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null) return false;
            return this == o;
        }

        // A destroyed object compares equal to null, as in the engine.
        static bool IsAlive(Object o) { return (object)o != null && !o.mDestroyed; }

        public static implicit operator bool(Object o) { return IsAlive(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !IsAlive(a), bNull = !IsAlive(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        // Destroy takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (!IsAlive(obj)) return;
            lock (sPendingDestroy)
            {
                if (!sPendingDestroy.Contains(obj)) sPendingDestroy.Add(obj);
            }
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>
        /// The allowDestroyingAssets argument is ignored, so an asset is destroyed like any other
        /// object, while Unity refuses to destroy an asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsAlive(obj)) obj.DestroyNow();
        }

        /// <summary>
        /// This stub does nothing here, while Unity keeps the target object through later scene
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        internal static void FlushDestroyed()
        {
            List<Object> list;
            lock (sPendingDestroy)
            {
                if (sPendingDestroy.Count == 0) return;
                list = new List<Object>(sPendingDestroy);
                sPendingDestroy.Clear();
            }
            foreach (Object o in list)
            {
                if (IsAlive(o)) o.DestroyNow();
            }
        }

        internal virtual void DestroyNow() { mDestroyed = true; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        // A copy of a hierarchy: its objects, their components and the components' serialized fields.
        // References that point inside the copied hierarchy are pointed at the copies.
        public static Object Instantiate(Object original)
        {
            if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null) return original.CloneAsset();
            GameObject source = go ?? comp.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = GameObject.CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            copy.RunAwake();
            if (go != null) return copy;
            return map[comp];
        }

        internal virtual Object CloneAsset()
        {
            Object o = (Object)MemberwiseClone();
            o.mInstanceId = sNextId++;
            return o;
        }

        // A script's public and [SerializeField] fields are copied; an engine component's state is copied
        // whole (in the engine it is all serialized), but for the listeners added at run time.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.GetCustomAttribute<NonSerializedAttribute>() != null) continue;
                    if (engine && typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
            }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            IList list = value as IList;
            if (list != null && !(value is Array))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(MapValue(item, map));
                return copy;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
                return copy;
            }
            // Any other value, such as an instance of a plain class, is shared between copy and
            // original. Unity instead gives the copy its own instance of a [Serializable] class
            // and does not copy a field whose type it cannot serialize.
            return value;
        }
    }
}
