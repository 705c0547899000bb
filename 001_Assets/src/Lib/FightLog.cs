/*
 * Static entry points for a fight log. Every method body is empty, so each call returns at once
 * with no output. The static stack, prefix, list and frame index fields are neither read nor
 * written by the code here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Lib
{
    namespace DebugUtils
    {
        public class FightLog
        {
            static string mLogName;
            static Stack<string> mPrefixStack = null;
            static Stack<string> mLogicPathStack = null;
            static string mPrefix;
            static List<string> mLog;
            static int mLogicFrameIndex = 0;

            public static void CreateLog()
            {
            }

            public static void StartPath(string _name)
            {
            }

            public static void Log(string _log)
            {
            }

            /// <summary>
            /// A single string argument binds to the Log(string) overload. Any other argument list,
            /// including several strings, goes to this params overload.
            /// </summary>
            public static void Log(params object[] _valueArr)
            {
            }

            public static void LogFrame(int _sendId , int _serverTime , int _clientTime)
            {
            }

            public static void LogFireAction(int _sendId, int _serverTime )
            {
            }

            public static void EndPath()
            {
            }

            public static void SaveLog()
            { 
            }
        }
    }
}
