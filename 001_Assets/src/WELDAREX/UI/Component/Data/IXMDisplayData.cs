/*
 * Contracts for the UI component layer. A display element reports its GameObject and size, and
 * SetParent attaches it to a container that exposes the object its children hang under. The caller
 * then positions, shows, hides or destroys the element. A listener takes a handler in one of three
 * forms: a callback given the event, a callback with no argument, or an IXMAction, with a bool
 * choosing whether to add or remove it. An action container adds a string key that names the
 * action or the event type.
 */
using UnityEngine;
using UnityEngine.Events;

namespace WELDAREX.UI.Component.Data
{
    /// <summary>
    /// 可显示的UI元素：由容器布局、显示、隐藏和销毁
    /// </summary>
    public interface IXMDisplayData
    {
        GameObject gameObject { get; }
        Rect size { get; }

        void SetParent(IXMDisplayDataContainer _container);
        void SetPosition(Vector2 _vec);
        void Display();
        void Show();
        void Hide();
        void Destroy();
    }

    /// <summary>
    /// 容器：子元素挂在 Container 下
    /// </summary>
    public interface IXMDisplayDataContainer
    {
        GameObject Container { get; }
    }

    /// <summary>
    /// 事件监听时传出的事件
    /// </summary>
    public interface IXMEvent
    {
    }

    /// <summary>
    /// 可执行的动作
    /// </summary>
    public interface IXMAction
    {
        void Excute();
    }

    /// <summary>
    /// 一种事件的监听者：按 _value 添加或移除回调
    /// </summary>
    public interface IXMListener
    {
        void UpdateEventListener(bool _value, UnityAction<IXMEvent> _callback);
        void UpdateEventListener(bool _value, UnityAction _emptyCallback);
        void UpdateEventListener(bool _value, IXMAction _action);
    }

    /// <summary>
    /// 按名字执行动作、按事件名监听的组件
    /// </summary>
    public interface IXMActionContainer
    {
        void ExcuteAction(string _action);
        void UpdateEventListener(bool _value, string _eventType, UnityAction<IXMEvent> _callback);
        void UpdateEventListener(bool _value, string _eventType, UnityAction _emptyCallback);
        void UpdateEventListener(bool _value, string _eventType, IXMAction _action);
    }
}
