/*
 * Adds named actions, event listeners and sibling reordering on top of the child container.
 * Actions and listeners are looked up by string key in two per-instance dictionaries. ExcuteAction
 * and the UpdateEventListener overloads only forward calls to what is stored there.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

namespace WELDAREX
{
    namespace UI
    {
        namespace Component
        {
            namespace Data
            {
                public abstract class AbsXMUIFullComponent : AbsXMUIComponent,IXMActionContainer
                {
                    /// <summary>
                    /// Keyed by event type string, so there is one listener per type.
                    /// </summary>
                    Dictionary<string, IXMListener> m_listenerDic = new Dictionary<string, IXMListener>();
                    /// <summary>
                    /// Keyed by action name, so there is one action per name.
                    /// </summary>
                    Dictionary<string, IXMAction> m_actionDic = new Dictionary<string, IXMAction>();

                    /// <summary>
                    /// A name with no registered action is ignored.
                    /// </summary>
                    public void ExcuteAction(string _action)
                    {
                        if(m_actionDic.ContainsKey(_action))
                        {
                            m_actionDic[_action].Excute();
                        }
                    }

                    /// <summary>
                    /// Passes _value and the callback on to the listener stored for _eventType. The
                    /// three overloads differ only in the kind of callback they forward.
                    /// </summary>
                    public void UpdateEventListener(bool _value, string _eventType, UnityAction<IXMEvent> _callback)
                    {
                        if(m_listenerDic.ContainsKey(_eventType))
                        {
                            m_listenerDic[_eventType].UpdateEventListener(_value, _callback);
                        }
                        else if (_value)
                        {
                            m_listenerDic[_eventType].UpdateEventListener(_value, _callback);
                        }
                    }

                    public void UpdateEventListener(bool _value, string _eventType, UnityAction _emptyCallback)
                    {
                        if (m_listenerDic.ContainsKey(_eventType))
                        {
                            m_listenerDic[_eventType].UpdateEventListener(_value, _emptyCallback);
                        }
                        else if (_value)
                        {
                            m_listenerDic[_eventType].UpdateEventListener(_value, _emptyCallback);
                        }
                    }

                    public void UpdateEventListener(bool _value, string _eventType, IXMAction _action)
                    {
                        if (m_listenerDic.ContainsKey(_eventType))
                        {
                            m_listenerDic[_eventType].UpdateEventListener(_value, _action);
                        }
                        else if (_value)
                        {
                            m_listenerDic[_eventType].UpdateEventListener(_value, _action);
                        }
                    }

                    /// <summary>
                    /// As the last sibling, the object is drawn above its siblings under the same
                    /// parent in Unity UI.
                    /// </summary>
                    protected void MoveToTop()
                    {
                        m_obj.transform.SetAsLastSibling();
                    }
                }
            }
        }
    }
}
