// Engine stand-in (UnityEngine): GameObject, the scene's objects with their components, found by path from
// the scene roots. Written from the game's calls, not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        static readonly List<GameObject> sRoots = new List<GameObject>();

        internal readonly List<Component> mComponents = new List<Component>();
        bool mActiveSelf = true;
        bool mIsAsset;
        bool mDestroying;
        Transform mTransform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, components != null && Array.Exists(components, t => t == typeof(RectTransform)))
        {
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
            }
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            mTransform = rect ? new RectTransform() : new Transform();
            mTransform.Bind(this);
            mComponents.Add(mTransform);
            sRoots.Add(this);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored as the layer here, while Unity accepts only layers from 0 to 31 and
        /// reports an error for others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity rejects a tag that is not
        /// defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return mActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = mTransform; t != null; t = t.parent)
                {
                    if (!t.gameObject.mActiveSelf || t.gameObject.mIsAsset) return false;
                }
                return !mDestroyed;
            }
        }

        /// <summary>
        /// A tag that is not defined simply compares unequal here, while Unity reports an error for
        /// a tag that is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        internal static List<GameObject> Roots() { return new List<GameObject>(sRoots); }

        // A loaded view is an asset, not in the scene: its scripts wake only in the copies that Instantiate makes.
        internal void MakeAsset()
        {
            mIsAsset = true;
            sRoots.Remove(this);
        }

        internal static void SetRoot(GameObject go, bool isRoot)
        {
            sRoots.Remove(go);
            if (isRoot && !go.mIsAsset) sRoots.Add(go);
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value) return;
            bool was = activeInHierarchy;
            mActiveSelf = value;
            bool now = activeInHierarchy;
            if (!was && now) RunAwake();
            if (was != now) NotifyActive(now);
        }

        void NotifyActive(bool now)
        {
            foreach (Component c in mComponents.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.enabled && b.mAwoken)
                {
                    if (now) b.SendEnable();
                    else b.SendDisable();
                }
            }
            foreach (Transform child in mTransform.Children())
            {
                if (child.gameObject.mActiveSelf) child.gameObject.NotifyActive(now);
            }
        }

        // Awake runs once, when the object is first active in the hierarchy.
        internal void RunAwake()
        {
            if (!activeInHierarchy) return;
            foreach (Component c in mComponents.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.mAwoken && !b.mDestroyed) b.Wake();
            }
            foreach (Transform child in mTransform.Children()) child.gameObject.RunAwake();
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null)
            {
                Debug.LogError("AddComponent asking for invalid type");
                return null;
            }
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type: " + componentType.FullName);
                return null;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t == typeof(RectTransform) && !(mTransform is RectTransform)) UseRectTransform();
                    else if (t != null && !typeof(Transform).IsAssignableFrom(t) && GetComponent(t) == null) AddComponent(t);
                }
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.Bind(this);
            mComponents.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && activeInHierarchy) b.Wake();
            return c;
        }

        // A UI component needs a RectTransform: it takes the plain Transform's place, parent and children.
        void UseRectTransform()
        {
            RectTransform r = new RectTransform();
            r.Bind(this);
            mTransform.MoveTo(r);
            mComponents[mComponents.IndexOf(mTransform)] = r;
            mTransform = r;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform child in mTransform.Children())
            {
                c = child.gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(type, includeInactive, list);
            return list.ToArray();
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents(type));
            foreach (Transform child in mTransform.Children()) child.gameObject.CollectInChildren(type, includeInactive, list);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
        }

        // Find takes a name, or a path of names joined by '/' that starts at a scene root. Only active objects are found.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject root in Roots())
            {
                if (root.mDestroyed || root.name != first || !root.activeSelf) continue;
                if (slash < 0) return root;
                Transform t = root.transform.Find(path.Substring(slash + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (slash >= 0 || name.StartsWith("/")) return null;
            foreach (GameObject root in Roots())
            {
                GameObject found = FindDeep(root, first);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindDeep(GameObject go, string name)
        {
            if (go.mDestroyed || !go.activeSelf) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.transform.Children())
            {
                GameObject found = FindDeep(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }

        internal override void DestroyNow()
        {
            // Its transform destroys it too: the second call is ignored.
            if (mDestroyed || mDestroying) return;
            mDestroying = true;
            if (activeInHierarchy) NotifyActive(false);
            foreach (Transform child in mTransform.Children()) child.gameObject.DestroyNow();
            foreach (Component c in mComponents.ToArray())
            {
                if (!c.mDestroyed) c.DestroyNow();
            }
            if (mTransform.parent != null) mTransform.parent.RemoveChild(mTransform);
            sRoots.Remove(this);
            mDestroyed = true;
        }

        internal static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.mTransform is RectTransform);
            copy.mActiveSelf = source.mActiveSelf;
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            map[source.mTransform] = copy.mTransform;
            copy.mTransform.CopyFrom(source.mTransform);
            if (parent != null) copy.mTransform.SetParent(parent, false);
            foreach (Component c in source.mComponents)
            {
                if (c is Transform || c.mDestroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.Bind(copy);
                copy.mComponents.Add(cc);
                map[c] = cc;
                Behaviour b = c as Behaviour;
                if (b != null) ((Behaviour)cc).SetEnabledQuiet(b.enabled);
            }
            foreach (Transform child in source.mTransform.Children()) CloneTree(child.gameObject, copy.mTransform, map);
            return copy;
        }
    }
}
