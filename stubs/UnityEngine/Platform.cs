// Engine stand-in (UnityEngine): the screen, the device, the on-screen keyboard, the clipboard editor and
// the Android bridge. The screen is 960x640; there is no Java VM, and the game calls the Android classes
// only when the platform is Android.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public static class SystemInfo
    {
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static bool supportsImageEffects { get { return false; } }

        // Stable for this machine and data folder.
        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = PlayerPrefs.GetString("@deviceUniqueIdentifier", "");
                if (id.Length == 0)
                {
                    id = Guid.NewGuid().ToString("N");
                    PlayerPrefs.SetString("@deviceUniqueIdentifier", id);
                }
                return id;
            }
        }
    }

    public sealed class TouchScreenKeyboard
    {
        public static bool hideInput { get; set; }
    }

    public class GUIContent
    {
        public string text;

        public GUIContent() : this("") { }

        public GUIContent(string text) { this.text = text; }
    }

    // The clipboard: Copy puts the content's text there; the host can read it.
    public class TextEditor
    {
        public GUIContent content = new GUIContent();

        public static string clipboard { get; private set; } = "";

        public void SelectAll() { }

        public void Copy() { clipboard = content.text ?? ""; }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }

        protected string ClassName { get; private set; }

        static Exception NoVm(string what) { return new InvalidOperationException("No Java VM: " + what + " is only reached on Android"); }

        public void Call(string methodName, params object[] args) { throw NoVm(ClassName + "." + methodName); }

        public T GetStatic<T>(string fieldName) { throw NoVm(ClassName + "." + fieldName); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
