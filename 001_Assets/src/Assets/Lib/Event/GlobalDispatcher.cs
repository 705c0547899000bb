/*
 * A process-wide event hub: the one instance obtained through Singleton passes every add, remove
 * and dispatch call unchanged to a single private EventDispatcher, so all callers that use the
 * instance share the same listener tables.
 */
using System;
using Assets.Lib;
using lib.singleton;

namespace Assets.Lib.Event
{
    public class GlobalDispatcher : Singleton<GlobalDispatcher>, IEventDispatcher
    {
        /// <summary>
        /// Created together with the singleton; listeners registered by any caller stay here until
        /// they are removed.
        /// </summary>
        private EventDispatcher mDispatcher = new EventDispatcher();

        // 增加监听
        public void AddEventListener(string _eventData, Action<object> _callback)
        {
            mDispatcher.AddEventListener(_eventData, _callback);

        }

        // 增加监听
        public void AddEventListener(string _eventData, Action _callback)
        {
            mDispatcher.AddEventListener(_eventData, _callback);

        }

        // 删除监听
        public void RemoveEventListener(string _eventData, Action<object> _callback)
        {
            mDispatcher.RemoveEventListener(_eventData, _callback);
        }

        // 删除监听
        public void RemoveEventListener(string _eventData, Action _callback)
        {
            mDispatcher.RemoveEventListener(_eventData, _callback);
        }

        public void Dispatch(string _str, Object _param)
        {
            mDispatcher.Dispatch(_str, _param);
        }

        public void Dispatch(string _str)
        {
            mDispatcher.Dispatch(_str);
        }
    }
}
