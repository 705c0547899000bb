/*
 * Millisecond stopwatch helpers measured from the moment Init is called. GetStartTime stores a
 * named mark, and GetDeltaTime returns the milliseconds since that mark, or since Init when the
 * name was never marked. Marks are kept, so later calls measure from the same mark.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

#pragma warning disable 1591
namespace lib.utils
{
    public class TimeUtils
    {
        static Dictionary<string, float> m_timeMap = new Dictionary<string, float>();
        static long m_startTime = 0;
        static long m_lastTime = 0;
        static long m_curTime = 0;
        static float m_deltaTime = 0;

        public static long Init()
        {
            m_startTime = DateTime.Now.Ticks;
            m_lastTime = m_startTime;
            m_curTime = m_lastTime;
            return m_startTime;
        }

        public static float GetStartTime(string _name)
        {
            float value = GetTime();
            m_timeMap[_name] = value;
            return value;
        }

        public static int GetTime()
        {
          // A tick is 100 nanoseconds, so dividing by 10000 gives milliseconds; before Init the
          // count starts from tick 0.
          return  (int)((DateTime.Now.Ticks - m_startTime) / 10000f);
        }

        public static float GetDeltaTime(string _name)
        {
            float endValue = GetTime();
            if (m_timeMap.ContainsKey(_name))
            {
                float startValue = m_timeMap[_name];
                // A mark at 1200 and a call at 1450 give 250.
                float value = endValue - startValue;
                return value;
            }
            else
                return endValue;
        }

        public static void PrintDeltaTime(string _name)
        {
            UnityEngine.Debug.Log(_name + "::" + GetDeltaTime(_name));
        }
    }
}
