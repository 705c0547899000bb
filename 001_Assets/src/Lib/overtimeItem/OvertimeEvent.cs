/*
 * Plain data for a named event with a time limit, its elapsed time and two callbacks; it has no
 * behaviour of its own.
 */
using UnityEngine;
using lib.callback;
using lib.singleton;
using Assets.Lib.Event;

namespace Lib.overtimeItem
{
    public class OvertimeEvent
    {
        public float overTime;
        public float curTime;
        public string eventName;
        public Callback onEvent;
        public Callback onTimeOut;
    }
}
