/*
 * Base view that listens to an IXMNumberCounter and relays each value change, with itself, to an
 * optional callback; subclasses override OnCounterValueChange to react.
 */
using lib.callback;
using UnityEngine;

namespace WELDAREX.UI
{
    public class XMNumberViewItem : MonoBehaviour
    {
        protected IXMNumberCounter m_NumberCounter;
        Callback<XMNumberViewItem, float> m_valueChangeCallback;

        public IXMNumberCounter NumberCounter
        {
            get { return m_NumberCounter; }
            set { m_NumberCounter = value; }
        }

        int m_index;
        public int index
        {
            get { return m_index; }
            set { m_index = value; }
        }


        /// <summary>
        /// NumberCounter must be set before Start; the immediate call shows the current value
        /// without waiting for the first change.
        /// </summary>
        public void Start()
        {
            m_NumberCounter.onValueChanged.AddListener(OnCounterValueChange);
            OnCounterValueChange(m_NumberCounter.value);
        }

        protected virtual void OnDestroy()
        {
            // Unsubscribes so the counter stops calling into a destroyed component.
            if (m_NumberCounter != null)
                m_NumberCounter.onValueChanged.RemoveListener(OnCounterValueChange);
        }

        protected virtual void OnCounterValueChange(float _value)
        {
            if (m_valueChangeCallback != null)
                m_valueChangeCallback.Invoke(this, _value);
        }

        public void SetValueChangeCallback(Callback<XMNumberViewItem, float> _callback)
        {
            m_valueChangeCallback = _callback;
        }
    }
}
