/*
 * Finds the KGFDebugGUI component under the scene object named "DebugTool" and caches it; LogError
 * forwards to it.
 */
using UnityEngine;
using lib.singleton;


namespace lib.utils
{
	/// <summary>
	/// 调试工具
	/// </summary>
	public class DebugUtils
	{
		static KGFDebugGUI mDebugGui;

		public static KGFDebugGUI Init()
		{
			// A failed search caches nothing, so later calls search again, and LogError stays
			// silent meanwhile.
			if (mDebugGui != null)
			{
				return mDebugGui;
			}

			GameObject toolObj = GameObject.Find("DebugTool");
			if (toolObj == null)
			{
				return null;
			}

			mDebugGui = toolObj.GetComponentInChildren<KGFDebugGUI>();
			return mDebugGui;
		}

		public static void LogError(string _tex)
		{
			if (mDebugGui != null)
			{
				mDebugGui.Log(_tex, string.Empty, LogType.Error);
			}
		}
	}
}
