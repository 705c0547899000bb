/*
 * Holds static label strings for profiled sections next to float timing slots with matching names.
 * The floats start at zero, are shared by the whole process, and nothing here writes them.
 */
using UnityEngine;

namespace Lib
{
    namespace DebugUtils
    {
        public class ProfilerTime
        {
            /// <summary>
            /// These labels are static but neither const nor readonly, so any caller can reassign
            /// them.
            /// </summary>
            public static string GameDriver = "GameDriver";
            public static string GameLogic = "GameLogic";
            public static string TickLogic = "TickLogic";
            public static string BulletMgr = "BulletMgr";
            public static string ActionMgr = "ActionMgr";

            public static float GameDriverTime = 0; 
            public static float GameLogicTime = 0;
            public static float TickLogicTime = 0;
            public static float BulletMgrTime = 0;
            public static float ActionMgrTime = 0;
        }
    }

}
