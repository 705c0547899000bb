// Stand-in for the Unity player: the input script. One command a line, run in order; a line may start
// with the time in seconds since the start before which it must not run ("2.5 key W down").
//   key <KeyCode> down|up      mouse <x> <y>              click <path of a Button or Toggle>
//   type <path of an InputField> <text>                  dump [<root>]   (prints the screen, or what is under root)
//   wait <seconds>             until <path> [<seconds>]   (waits until that object is active, 60 s at most)
//   clipboard                  quit
//   set <Namespace.Type>.<static field or property> <value>   (e.g. the logic clock, to reach a match's end)
// A path segment "Name#N" is the Nth active object of that name among its siblings (1-based, in sibling
// order, as dump lists them). A handler's exception is logged, as the player does, and the frame goes on.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public class InputScript
    {
        readonly Queue<string> mLines = new Queue<string>();
        double mNotBefore;
        string mUntilPath;
        double mUntilEnd;
        bool mQuit;

        public InputScript(IEnumerable<string> lines)
        {
            foreach (string line in lines)
            {
                string t = line.Trim();
                if (t.Length > 0 && !t.StartsWith("#")) mLines.Enqueue(t);
            }
        }

        public bool Finished { get { return mQuit; } }

        public void Run(double now)
        {
            while (mLines.Count > 0)
            {
                if (now < mNotBefore) return;
                if (mUntilPath != null)
                {
                    if (Find(mUntilPath) == null && now < mUntilEnd) return;
                    if (Find(mUntilPath) == null) Console.WriteLine("[input] not shown in time: " + mUntilPath);
                    mUntilPath = null;
                }
                string line = mLines.Peek();
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                double at;
                if (double.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out at))
                {
                    if (now < at) return;
                    line = line.Substring(words[0].Length).Trim();
                    words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                }
                mLines.Dequeue();
                Console.WriteLine("[input] " + line);
                try
                {
                    Do(now, line, words);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        void Do(double now, string line, string[] w)
        {
            switch (w[0])
            {
                case "key":
                    Input.HostSetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]), w.Length < 3 || w[2] == "down");
                    break;
                case "mouse":
                    Input.HostSetMouse(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    Click(w[1]);
                    break;
                case "type":
                    Type(w[1], line.Length > 6 + w[1].Length ? line.Substring(6 + w[1].Length) : "");
                    break;
                case "dump":
                    foreach (string root in w.Length > 1 ? new[] { w[1] } : new[] { "Driver/LoadingCanvas", "Driver/Canvas" })
                    {
                        foreach (string l in EnginePlayer.Dump(root)) Console.WriteLine("[screen] " + l);
                    }
                    break;
                case "wait":
                    mNotBefore = now + double.Parse(w[1], CultureInfo.InvariantCulture);
                    break;
                case "until":
                    mUntilPath = w[1];
                    mUntilEnd = now + (w.Length > 2 ? double.Parse(w[2], CultureInfo.InvariantCulture) : 60);
                    break;
                case "set":
                    Set(w[1], w[2]);
                    break;
                case "clipboard":
                    Console.WriteLine("[clipboard] " + TextEditor.clipboard);
                    break;
                case "quit":
                    mQuit = true;
                    break;
                default:
                    Console.WriteLine("[input] unknown command: " + line);
                    break;
            }
        }

        // GameObject.Find, but a segment "Name#N" takes the Nth active object of that name among its siblings.
        static GameObject Find(string path)
        {
            if (path.IndexOf('#') < 0) return GameObject.Find(path);
            List<GameObject> level = EnginePlayer.Roots();
            GameObject go = null;
            foreach (string part in path.Trim('/').Split('/'))
            {
                string name = part;
                int hash = part.LastIndexOf('#');
                int n;
                if (hash < 0 || !int.TryParse(part.Substring(hash + 1), out n)) n = 1;
                else name = part.Substring(0, hash);
                go = null;
                foreach (GameObject o in level)
                {
                    if (o && o.activeSelf && o.name == name && --n == 0)
                    {
                        go = o;
                        break;
                    }
                }
                if (go == null) return null;
                level = new List<GameObject>();
                foreach (Transform child in go.transform) level.Add(child.gameObject);
            }
            return go;
        }

        // Sets a static field or property of a type in any loaded assembly (the game's too).
        static void Set(string member, string value)
        {
            int dot = member.LastIndexOf('.');
            string typeName = member.Substring(0, dot), name = member.Substring(dot + 1);
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(typeName);
                if (t == null) continue;
                System.Reflection.PropertyInfo p = t.GetProperty(name);
                System.Reflection.FieldInfo f = t.GetField(name);
                Type type = p != null ? p.PropertyType : f.FieldType;
                object v = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                if (p != null) p.SetValue(null, v);
                else f.SetValue(null, v);
                return;
            }
            Console.WriteLine("[input] no type " + typeName);
        }

        static void Click(string path)
        {
            GameObject go = Find(path);
            Button button = go != null ? go.GetComponent<Button>() : null;
            Toggle toggle = go != null ? go.GetComponent<Toggle>() : null;
            if (button != null) button.Press();
            else if (toggle != null) toggle.Press();
            else Console.WriteLine("[input] no active Button or Toggle at " + path);
        }

        static void Type(string path, string text)
        {
            GameObject go = Find(path);
            InputField field = go != null ? go.GetComponent<InputField>() : null;
            if (field != null) field.Type(text);
            else Console.WriteLine("[input] no active InputField at " + path);
        }
    }
}
