using System;

namespace Assets.Lib
{
    /// <summary>
    /// 事件派发：按事件名增加/删除监听，带参数与不带参数的监听分开保存
    /// </summary>
    public interface IEventDispatcher
    {
        // 派发
        void Dispatch(string _str, Object _param);

        // 派发
        void Dispatch(string _str);

        // 增加监听
        void AddEventListener(string _eventData, Action<object> _callback);

        // 增加监听
        void AddEventListener(string _eventData, Action _callback);

        // 删除监听
        void RemoveEventListener(string _eventData, Action<object> _callback);

        // 删除监听
        void RemoveEventListener(string _eventData, Action _callback);
    }
}
