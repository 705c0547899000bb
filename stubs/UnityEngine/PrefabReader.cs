// Engine stand-in (UnityEngine): builds a view from the stand-in's .prefab text. One object a line: its
// path below the view's root ('/' between names; an empty path is the root itself), then ':' and the
// component types it carries, e.g.
//     BgFrame/StartObj/NameObj/PlayerName/Input: Image, InputField
// A '-' before the path makes the object start inactive; "= text" after the types sets the text of its
// Text or InputField. Objects on the way to a path are made as plain objects. Lines starting with '#'
// are comments. Types are looked up by name in every loaded assembly (the engine's and the game's).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PrefabReader
    {
        static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

        public static GameObject Build(string rootName, string text)
        {
            GameObject root = new GameObject(rootName, true);
            root.MakeAsset();
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string shown = null;
                int eq = line.IndexOf('=');
                if (eq >= 0)
                {
                    shown = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
                    line = line.Substring(0, eq).Trim();
                }
                int colon = line.IndexOf(':');
                string path = (colon >= 0 ? line.Substring(0, colon) : line).Trim();
                bool inactive = path.StartsWith("-");
                if (inactive) path = path.Substring(1).Trim();
                GameObject go = path.Length == 0 ? root : MakePath(root, path);
                if (inactive) go.SetActive(false);
                if (colon < 0) continue;
                foreach (string typeName in line.Substring(colon + 1).Split(','))
                {
                    string n = typeName.Trim();
                    if (n.Length == 0 || n == "RectTransform" || n == "Transform") continue;
                    Type t = FindType(n);
                    if (t == null)
                    {
                        Debug.LogError("Prefab " + rootName + ": no component type " + n);
                        continue;
                    }
                    if (go.GetComponent(t) == null) go.AddComponent(t);
                }
                if (shown != null) SetShownText(go, shown);
            }
            return root;
        }

        static void SetShownText(GameObject go, string shown)
        {
            UI.InputField input = go.GetComponent<UI.InputField>();
            if (input != null) input.text = shown;
            else
            {
                UI.Text t = go.GetComponent<UI.Text>();
                if (t != null) t.text = shown;
            }
        }

        static GameObject MakePath(GameObject root, string path)
        {
            Transform t = root.transform;
            foreach (string part in path.Split('/'))
            {
                string name = part.Trim();
                if (name.Length == 0) continue;
                Transform next = t.Find(name);
                if (next == null)
                {
                    GameObject go = new GameObject(name, true);
                    go.transform.SetParent(t, false);
                    next = go.transform;
                }
                t = next;
            }
            return t.gameObject;
        }

        public static Type FindType(string name)
        {
            Type found;
            lock (sTypes)
            {
                if (sTypes.TryGetValue(name, out found)) return found;
            }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = Array.FindAll(e.Types, x => x != null);
                }
                foreach (Type t in types)
                {
                    if (!typeof(Component).IsAssignableFrom(t)) continue;
                    if (t.FullName == name || (t.Name == name && (found == null || t.Namespace == "UnityEngine.UI")))
                    {
                        found = t;
                        if (t.FullName == name) break;
                    }
                }
                if (found != null && found.FullName == name) break;
            }
            lock (sTypes)
            {
                if (found != null) sTypes[name] = found;
            }
            return found;
        }
    }
}
