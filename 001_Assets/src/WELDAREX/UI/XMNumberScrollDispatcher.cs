/*
 * Receives pointer drag events on one RectTransform and routes them to the XMNumberScrollListener
 * components between the pressed object and itself. On begin drag it records the local start
 * point, collects those listeners innermost first and starts a drag on each. On each drag event,
 * the first listener that accepts the movement's direction takes over the whole drag and receives
 * the total offset from the start point. On end drag it ends the drag on every collected listener;
 * m_Dragging makes an end without a begin do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace WELDAREX.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class XMNumberScrollDispatcher : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        Vector2 m_PointerStartLocalCursor = Vector2.zero;
        bool m_Dragging = false;
        XMNumberScrollListener m_curTarget;
        List<XMNumberScrollListener> m_dragedXMNumberScrollListener;

        private RectTransform m_viewRect;
        public RectTransform viewRect
        {
            get
            {
                if (m_viewRect == null)
                {
                    m_viewRect = transform.GetComponent<RectTransform>();
                }
                return m_viewRect;
            }
        }

        /// <summary>
        /// Zeroes velocity on every listener under the press as soon as a drag might start, so a
        /// free glide stops when the pointer goes down.
        /// </summary>
        public void OnInitializePotentialDrag(PointerEventData eventData)
        {
            List<XMNumberScrollListener> lst = GetTargetListener(eventData.pointerPressRaycast.gameObject);
            foreach (var target in lst)
            {
                target.OnInitializePotentialDrag();
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            if (!IsActive())
            {
                return;
            }

            m_PointerStartLocalCursor = Vector2.zero;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out m_PointerStartLocalCursor);

            m_dragedXMNumberScrollListener = GetTargetListener(eventData.pointerPressRaycast.gameObject);
            // Clearing the target lets OnDrag choose a new owner for this gesture.
            m_curTarget = null;

            foreach (var target in m_dragedXMNumberScrollListener)
            {
                target.OnBeginDrag(Vector2.zero);
            }
            m_Dragging = true;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            if (!m_Dragging)
            {
                return;
            }
            m_Dragging = false;

            foreach (var target in m_dragedXMNumberScrollListener)
            {
                target.OnEndDrag();
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            if (!IsActive())
            {
                return;
            }

            Vector2 localCursor;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out localCursor))
            {
                return;
            }

            // The delta is measured from the drag's start rather than the last event, which is why
            // listeners add it to the value they stored at begin drag.
            Vector2 pointerDelta = localCursor - m_PointerStartLocalCursor;
            if (pointerDelta == Vector2.zero)
            {
                return;
            }


            // The owner is chosen once per drag. With listeners [inner vertical, outer horizontal]
            // and a delta of (30, 5), the inner one declines because |5| < |30|, and the outer one
            // accepts because it is last.
            if (m_curTarget == null)
            {
                for (int i = 0; i < m_dragedXMNumberScrollListener.Count; ++i)
                {
                    var target = m_dragedXMNumberScrollListener[i];
                    if (target.CheckCanDrag(pointerDelta, i == m_dragedXMNumberScrollListener.Count - 1))
                    {
                        m_curTarget = target;
                        break;
                    }
                }

            }

            if (m_curTarget != null)
            {
                m_curTarget.OnDrag(pointerDelta);
            }
        }

        /// <summary>
        /// Walks from _go up the parent chain, adding each XMNumberScrollListener it finds,
        /// including one on this object. It stops after this object or at the root. A null _go
        /// gives an empty list, and an object outside this hierarchy is walked up to the root.
        /// </summary>
        public List<XMNumberScrollListener> GetTargetListener(GameObject _go)
        {
            List<XMNumberScrollListener> retList = new List<XMNumberScrollListener>();
            XMNumberScrollListener _target = null;

            GameObject _parent = _go;
            while (true)
            {
                if (_parent == null)
                {
                    break;
                }
                _target = _parent.GetComponent<XMNumberScrollListener>();
                if (_target != null)
                {
                    retList.Add(_target);
                }

                if (_parent == gameObject)
                {
                    break;
                }

                if (_parent.transform.parent != null)
                {
                    _parent = _parent.transform.parent.gameObject;
                }
                else
                {
                    _parent = null;
                }
            }

            return retList;
        }
        
    }
}
