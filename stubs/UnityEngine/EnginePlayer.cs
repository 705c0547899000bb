// Engine stand-in (UnityEngine): the frame loop and the settings that the host (stubs/Player) gives the
// engine. Not part of Unity's API: it is what the Unity player itself would do.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EnginePlayer
    {
        static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();

        // Settings: where the data folders are, which platform is played and the page's URL.
        public static void Configure(string dataFolder, RuntimePlatform platform, string absoluteURL)
        {
            Application.Configure(dataFolder, platform, absoluteURL);
        }

        internal static void Register(MonoBehaviour b) { sBehaviours.Add(b); }

        public static bool QuitRequested { get; internal set; }

        // The scene's root objects, for the host's paths that pick one of several of a name.
        public static List<GameObject> Roots() { return GameObject.Roots(); }

        // One frame: the loads' state, Start for scripts that have not started, Update, the coroutines,
        // LateUpdate, then the objects destroyed during the frame go.
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            WWW.UpdateAll();
            sBehaviours.RemoveAll(b => b.mDestroyed);
            MonoBehaviour[] list = sBehaviours.ToArray();
            foreach (MonoBehaviour b in list)
            {
                if (!b.mStarted && b.isActiveAndEnabled)
                {
                    b.mStarted = true;
                    b.Call("Start");
                }
            }
            foreach (MonoBehaviour b in list)
            {
                if (b.mStarted && b.isActiveAndEnabled) b.Call("Update");
            }
            foreach (MonoBehaviour b in list)
            {
                if (b.mDestroyed || !b.gameObject.activeInHierarchy) continue;
                foreach (Coroutine c in b.mCoroutines.ToArray()) c.Step();
            }
            foreach (MonoBehaviour b in list)
            {
                if (b.mStarted && b.isActiveAndEnabled) b.Call("LateUpdate");
            }
            Object.FlushDestroyed();
            Input.EndFrame();
        }

        // The active objects under a root (a path from a scene root), one line each, with the text each
        // Text and InputField shows. A root that is hidden shows as one line marked "(hidden)".
        public static List<string> Dump(string rootPath)
        {
            List<string> lines = new List<string>();
            int slash = rootPath.IndexOf('/');
            foreach (GameObject top in GameObject.Roots())
            {
                if (top.name != (slash < 0 ? rootPath : rootPath.Substring(0, slash))) continue;
                Transform root = slash < 0 ? top.transform : top.transform.Find(rootPath.Substring(slash + 1));
                if (root == null) continue;
                if (!root.gameObject.activeInHierarchy) lines.Add(rootPath + Shown(root) + " (hidden)");
                else DumpTree(root, rootPath.Substring(0, rootPath.Length - root.name.Length).TrimEnd('/'), lines);
                break;
            }
            return lines;
        }

        static string Shown(Transform t)
        {
            string shown = "";
            foreach (UI.Text text in t.GetComponentsInChildren<UI.Text>(true))
            {
                if (text.enabled && !string.IsNullOrEmpty(text.text)) shown += " \"" + text.text.Replace("\n", "\\n") + "\"";
            }
            return shown;
        }

        static void DumpTree(Transform t, string path, List<string> lines)
        {
            if (!t.gameObject.activeSelf) return;
            string p = path.Length == 0 ? t.name : path + "/" + t.name;
            string shown = "";
            foreach (Component c in t.gameObject.GetComponents(typeof(Component)))
            {
                UI.Text text = c as UI.Text;
                UI.InputField input = c as UI.InputField;
                if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) shown += " \"" + text.text.Replace("\n", "\\n") + "\"";
                if (input != null) shown += " [" + input.text + "]";
            }
            if (shown.Length > 0 || t.childCount == 0) lines.Add(p + shown);
            foreach (Transform child in t.Children()) DumpTree(child, p, lines);
        }
    }
}
