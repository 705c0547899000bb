// Stand-in for the KGF debug asset (an outside package): the debug tool objects that Driver builds, the
// GUI logger's icons, its log that keeps every line it is given, and the list helper. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class KGFDebug : MonoBehaviour
{
}

public class KGFDebugFile : MonoBehaviour
{
}

public class KGFDebugGUI : MonoBehaviour
{
    public class KGFDataModuleGUILogger
    {
        public Texture2D itsIconDebug;
        public Texture2D itsIconInfo;
        public Texture2D itsIconWarning;
        public Texture2D itsIconError;
        public Texture2D itsIconFatal;
        public Texture2D itsIconHelp;
        public Texture2D itsIconLeft;
        public Texture2D itsIconRight;
    }

    public struct LogEntry
    {
        public string itsCategory;
        public string itsMessage;
        public LogType itsType;
    }

    public KGFDataModuleGUILogger itsDataModuleGUILogger = new KGFDataModuleGUILogger();

    readonly List<LogEntry> mEntries = new List<LogEntry>();

    public void Log(string theMessage, string theCategory, LogType theType)
    {
        mEntries.Add(new LogEntry { itsMessage = theMessage, itsCategory = theCategory, itsType = theType });
    }
}

public static class KGFUtility
{
    public static List<T> ToDynList<T>(IEnumerable<T> theEnumerable)
    {
        return new List<T>(theEnumerable);
    }
}
