/*
 * Keeps two tables of multicast delegates keyed by event string, one for callbacks that take an
 * object and one for callbacks with no parameters, and each dispatch fires both tables for the
 * same key. Adding appends to the existing delegate chain and removing detaches from it. No code
 * removes a key, so a key whose last callback was removed stays in the table with a null value,
 * and dispatch skips it.
 */
using System;
using System.Collections.Generic;
using lib;

namespace Assets.Lib
{
    public class EventDispatcher : IEventDispatcher
    {
        /// <summary>
        /// Public, so outside code can edit the chains directly; a key may hold null after its last
        /// callback is removed.
        /// </summary>
        public Dictionary<string, Action<object>> mCallbackDicWithParam = new Dictionary<string, Action<object>>();
        public Dictionary<string, Action> mCallbackDic = new Dictionary<string, Action>();
		
        // 派发
        public void Dispatch(string _str, Object _param)
        {
            // 带参数的回调派发
            if (mCallbackDicWithParam.ContainsKey(_str) && mCallbackDicWithParam[_str] != null)
            {
                // For the same key, listeners that take a parameter run before listeners with no
                // parameters.
                mCallbackDicWithParam[_str](_param);
            }

            // 不带参数的回调派发
            if (mCallbackDic.ContainsKey(_str) && mCallbackDic[_str] != null)
            {
                mCallbackDic[_str]();
            }
        }

        // 派发
        public void Dispatch(string _str)
        {
            // 带参数的回调派发
            if (mCallbackDicWithParam.ContainsKey(_str) && mCallbackDicWithParam[_str] != null)
            {
                // Without a payload, listeners that take a parameter receive null, so they must
                // handle it.
                mCallbackDicWithParam[_str](null);
            }

            // 不带参数的回调派发
            if (mCallbackDic.ContainsKey(_str) && mCallbackDic[_str] != null)
            {
                mCallbackDic[_str]();
            }
        }

        // 增加监听
        public void AddEventListener(string _eventData, Action<object> _callback)
        {
            if (mCallbackDicWithParam.ContainsKey(_eventData))
            {
                // Adding the same callback twice puts it in the chain twice, so it fires twice on
                // each dispatch.
                mCallbackDicWithParam[_eventData] += _callback;
            }
            else
            {
                mCallbackDicWithParam.Add(_eventData, _callback);
            }

        }

        // 增加监听
        public void AddEventListener(string _eventData, Action _callback)
        {
            if (mCallbackDic.ContainsKey(_eventData))
            {
                mCallbackDic[_eventData] += _callback;
            }
            else
            {
                mCallbackDic.Add(_eventData, _callback);
            }

        }

        // 删除监听
        public void RemoveEventListener(string _eventData, Action<object> _callback)
        {
            if (mCallbackDicWithParam.ContainsKey(_eventData))
            {
                // Removing a callback that was never added leaves the chain unchanged; removing
                // the last one leaves null under the key.
                mCallbackDicWithParam[_eventData] -= _callback;
            }
        }

        // 删除监听
        public void RemoveEventListener(string _eventData, Action _callback)
        {
            if (mCallbackDic.ContainsKey(_eventData))
            {
                mCallbackDic[_eventData] -= _callback;
            }
        }
    }
}
