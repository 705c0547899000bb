/*
 * Scrollable view that places children in an inner "ContentView" object and moves it by the value
 * of an XMNumberScrollListener on the outer object. CreateGameObject builds the mask, background,
 * content object, listener and an XMNumberViewLinearMove that follows the listener. RealDisplay
 * sizes the view, displays and lays out children, then stores the content's overflow in the
 * listener's destination list as a fraction of the view's length. Listener events are relayed to
 * optional callbacks for passing the up limit, starting a drag and reaching a destination. The
 * SetTo and Move methods use the listener, so CreateGameObject must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using WELDAREX.UI.Component.Data;
using lib.callback;
using UnityEngine.Events;

namespace WELDAREX
{
    namespace UI
    {
        namespace Component
        {
            namespace Data
            {
                namespace UI
                {
                    public class XMScrollComponent : AbsXMUIFullComponent
                    {
                        GameObject m_targetObj;
                      
                        /// <summary>
                        /// Created in CreateGameObject. Its values are measured in view lengths
                        /// along the scroll axis.
                        /// </summary>
                        XMNumberScrollListener m_listener;

                        /// <summary>
                        /// Moves the content between StartPos and EndPos following the listener.
                        /// </summary>
                        XMNumberViewLinearMove m_moveItem;

                        /// <summary>
                        /// Horizontal by default; can be changed before or after creation through
                        /// isScrollVerticle.
                        /// </summary>
                        bool m_isScrollVerticle = false;

                        GameObject m_container;

                        /// <summary>
                        /// Requested view size, where zero means stretch to fill the parent. Taken
                        /// from the wrapped object's rect when one is given.
                        /// </summary>
                        Vector2 m_objSize;

                        bool m_hasBg = false;
                        bool m_hasMask = true;
                        /// <summary>
                        /// Passed as the third argument of SetDestList on each RealDisplay.
                        /// </summary>
                        int m_targetPoint = 2;
                        /// <summary>
                        /// When set, a view resting near the bottom stays at the bottom after the
                        /// content changes.
                        /// </summary>
                        bool m_restrictToBottom = true;
                        bool m_needDest = false;
                        /// <summary>
                        /// Margin below destList[0] that the value must cross before the up-limit
                        /// callback fires.
                        /// </summary>
                        float m_limit = 0;

                        Callback m_upLimitCallback;
                        Callback m_beginDragCallback;
                        Callback m_toDestCallback;

                        public void SetRestrictToBottom(bool _restrict)
                        {
                            m_restrictToBottom = _restrict;
                        }

                        public void SetTargetPoint(int _point, bool _needDest)
                        {
                            m_targetPoint = _point;
                            m_needDest = _needDest;
                        }

                        public void SetHasBg(bool _has)
                        {
                            m_hasBg = _has;
                        }

                        public void SetHasMask(bool _has)
                        {
                            m_hasMask = _has;
                        }

                        public void SetSize(float _width, float _height)
                        {
                            m_objSize = new Vector2(_width, _height);
                        }

                        public XMScrollComponent(GameObject _obj)
                        {
                            m_targetObj = _obj;
                        }

                        /// <summary>
                        /// Jumps both value and destination to destList[1], which RealDisplay sets
                        /// to the vertical overflow.
                        /// </summary>
                        public void SetToBottom()
                        {
                            m_listener.SetValue(m_listener.destList[1]);
                            m_listener.SetDest(m_listener.destList[1]);
                        }

                        /// <summary>
                        /// _index selects an entry of the listener's destination list.
                        /// </summary>
                        public void SetToDest(int _index)
                        {
                            m_listener.SetDest(m_listener.destList[_index]);
                        }

                        /// <summary>
                        /// Sets only the destination, so the listener moves toward it instead of
                        /// jumping.
                        /// </summary>
                        public void MoveToBottom()
                        {
                            m_listener.SetDest(m_listener.destList[1]);
                        }

                        /// <summary>
                        /// Converts a pixel offset into listener units by dividing by the view's
                        /// height; in a 400-high view, MoveContent(200) adds 0.5.
                        /// </summary>
                        public void MoveContent(float _position)
                        {
                            RectTransform rect = m_obj.GetComponent<RectTransform>();
                            m_listener.SetValue(m_listener.value + _position / rect.rect.height);
                        }

                        /// <summary>
                        /// Sets destination and value to 0, the start of the content.
                        /// </summary>
                        public void SetToTop()
                        {
                            m_listener.SetDest(0);
                            m_listener.SetValue(0);
                        }

                        protected override void CreateGameObject()
                        {
                            m_obj = m_targetObj;
                            if (m_obj == null)
                            {
                                m_obj = new GameObject("XMScrollComponent");
                            }

                            // A Mask needs an Image to clip against and a visible background needs
                            // one too, so an Image is added when either is wanted.
                            if (m_hasMask || m_hasBg)
                            {
                                if (m_obj.GetComponent<Image>() == null)
                                {
                                    m_obj.AddComponent<Image>();
                                }
                            }

                            if (m_hasMask)
                            {
                                if (m_obj.GetComponent<Mask>() == null)
                                {
                                    Mask maskItem = m_obj.AddComponent<Mask>();

                                    // The mask image is drawn only when a background was
                                    // requested; otherwise it clips without showing.
                                    if (m_hasBg == false)
                                    {
                                        maskItem.showMaskGraphic = false;
                                    }
                                    else
                                    {
                                        maskItem.showMaskGraphic = true;
                                    }
                                }
                            }

                            if (m_obj.GetComponent<RectTransform>() == null)
                            {
                                m_obj.AddComponent<RectTransform>();
                            }

                            // A wrapped object keeps its anchors and reports its current size. A
                            // new object is anchored across the top of its parent with a zero size
                            // delta.
                            if (m_targetObj != null)
                            {
                                RectTransform targetRect = m_targetObj.GetComponent<RectTransform>();
                                m_objSize = new Vector2(targetRect.rect.width, targetRect.rect.height);
                            }
                            else
                            {
                                RectTransform rect = m_obj.GetComponent<RectTransform>();

                                rect.anchorMin = new Vector2(0, 1);
                                rect.anchorMax = new Vector2(1, 1);
                                rect.pivot = new Vector2(0, 1);
                                rect.sizeDelta = new Vector2(0, 0);
                            }

                            // ContentView is the Container that children attach to, pinned by its
                            // top-left corner inside the view.
                            m_container = new GameObject("ContentView");
                            m_container.transform.SetParent(m_obj.transform);

                            m_container.transform.localScale = Vector3.one;
                            m_container.transform.localPosition = Vector3.zero;

                            RectTransform containerRect = m_container.AddComponent<RectTransform>();

                            containerRect.anchorMin = new Vector2(0, 1);
                            containerRect.anchorMax = new Vector2(0, 1);
                            containerRect.pivot = new Vector2(0, 1);

                            // The listener sits on the outer, masked object and the mover on the
                            // content, so the listener's value shifts the content inside the view.
                            m_listener = m_obj.AddComponent<XMNumberScrollListener>();

                            m_listener.isVerticle = m_isScrollVerticle;

                            m_listener.onValueChanged.AddListener(OnScroll);
                            m_listener.AddBeginDragCallback(OnBeginDrag);
                            m_listener.AddToDestCallback(OnToDest);

                            m_moveItem = m_container.AddComponent<XMNumberViewLinearMove>();
                            m_moveItem.NumberCounter = m_listener;
                        }    

                        public bool isScrollVerticle
                        {
                            get
                            {
                                return m_isScrollVerticle;
                            }

                            // Pushes the new axis to the listener when it already exists;
                            // otherwise CreateGameObject copies it over later.
                            set
                            {
                                m_isScrollVerticle = value;
                                if (m_listener != null)
                                {
                                    m_listener.isVerticle = m_isScrollVerticle;
                                }
                            }
                        }

                        /// <summary>
                        /// Children attach under ContentView rather than the outer object.
                        /// </summary>
                        public override GameObject Container
                        {
                            get
                            {
                                return m_container;
                            }

                        }

                        protected override void RealDisplay()
                        {
                            // The old value and bottom destination are read before SetDestList
                            // replaces them, so the restrict-to-bottom check compares against the
                            // previous layout.
                            float oldValue = m_listener.value;
                            float dest = m_listener.destList[1];

                            RectTransform rect = m_obj.GetComponent<RectTransform>();

                            Vector2 size = m_objSize;

                            // With no requested size the view stretches to fill its parent and
                            // reads back the resulting size. Otherwise it is pinned at the
                            // parent's top-left with the requested size.
                            if (size == Vector2.zero)
                            {
                                rect.anchorMin = new Vector2(0, 0);
                                rect.anchorMax = new Vector2(1, 1);
                                rect.pivot = new Vector2(0, 1);
                                rect.sizeDelta = new Vector2(0, 0);

                                size = new Vector2(rect.rect.width, rect.rect.height);
                            }
                            else
                            {
                                rect.anchorMin = new Vector2(0, 1);
                                rect.anchorMax = new Vector2(0, 1);
                                rect.pivot = new Vector2(0, 1);
                                rect.sizeDelta = size;
                            }

                            RectTransform containerRect = m_container.GetComponent<RectTransform>();

                            if (m_isScrollVerticle)
                            {
                                containerRect.sizeDelta = new Vector2(size.x, size.y);
                            }
                            else 
                            {
                                containerRect.sizeDelta = new Vector2(size.y, size.y);
                            }

                            foreach (IXMDisplayData display in m_childList)
                            {
                                display.SetParent(this);
                                display.Display();
                            }

                            // The view's size is passed to the alignment as its limits before
                            // XMDisplayLayout lays the children out.
                            if (m_align != null)
                            {
                                m_align.restrictWidth = size.x;
                                m_align.restrictHeight = size.y;
                            }

                            Rect r = XMDisplayLayout.Layout(m_childList, m_align);
                            
                            {
                                // The size delta is the wanted size minus the parent's size times
                                // the anchor spread. With the fixed-point anchors set above the
                                // spread is 0, so the delta equals m_objSize. With anchors spread
                                // 0 to 1 over an 800-wide parent, a wanted width of 600 gives
                                // -200.
                                if (m_objSize != Vector2.zero && m_obj.transform.parent != null)
                                {
                                    RectTransform t = m_obj.transform.parent.GetComponent<RectTransform>();

                                    rect.sizeDelta = new Vector2(m_objSize.x - t.rect.width * (rect.anchorMax.x - rect.anchorMin.x), m_objSize.y - t.rect.height * (rect.anchorMax.y - rect.anchorMin.y));
                                }

                                // The content takes the laid-out extent along the scroll axis and
                                // the view's size across it.
                                if (m_isScrollVerticle)
                                {
                                    containerRect.sizeDelta = new Vector2(size.x, r.height);
                                }
                                else
                                {
                                    containerRect.sizeDelta = new Vector2(r.width, size.y);
                                }

                                if (m_isScrollVerticle)
                                {
                                    // EndPos is one view height from StartPos, the same length
                                    // MoveContent and the destination list divide by.
                                    m_moveItem.StartPos = new Vector3(0, 0);
                                    m_moveItem.EndPos = new Vector3(0, rect.rect.height);

                                    // Content that fits, or a view of zero height, gives no scroll
                                    // range and avoids dividing by zero.
                                    if (r.height < rect.rect.height || rect.rect.height == 0)
                                    {
                                        m_listener.SetDestList(0, 0, m_targetPoint);
                                    }
                                    else
                                    {
                                        // The bottom destination is the overflow in view heights:
                                        // 1000 of content in a 400-high view gives (1000 - 400) /
                                        // 400 = 1.5.
                                        m_listener.SetDestList(0, (r.height - rect.rect.height) / rect.rect.height, m_targetPoint);
                                    }

                                    if (m_restrictToBottom)
                                    {
                                        // If the value was within 0.2 view heights of the old
                                        // bottom, the view follows the new bottom.
                                        if (Mathf.Abs(oldValue - dest) < 0.2f)
                                        {
                                            MoveToBottom();
                                        }
                                    }
                                }
                                else
                                {
                                    m_moveItem.StartPos = new Vector3(0, 0);
                                    m_moveItem.EndPos = new Vector3(rect.rect.width, 0);

                                    if (r.width < rect.rect.width || rect.rect.width == 0)
                                    {
                                        m_listener.SetDestList(0, 0, m_targetPoint);
                                    }
                                    else
                                    {
                                        // Horizontal overflow goes in the first slot as a negative
                                        // number, with 0 as the second entry: 1000 of content in a
                                        // 400-wide view gives (400 - 1000) / 400 = -1.5.
                                        m_listener.SetDestList((rect.rect.width - r.width ) / rect.rect.width, 0, m_targetPoint);
                                    }
                                }

                                // The listener is stopped after its destinations change, and
                                // m_size then records the view's rect.
                                m_listener.needDestination = m_needDest;
                                m_listener.ForceStop();
                                m_size = rect.rect;
                            
                            }
                        }

                        public void SetCurSize(float _width, float _height)
                        {
                            if (m_obj != null)
                            {
                                RectTransform rect = m_obj.GetComponent<RectTransform>();

                                rect.sizeDelta = new Vector2(_width, _height);
                            }
                        }

                        public void SetUpLimit(float _limit)
                        {
                            m_limit = _limit;
                        }

                        public void SetUpLimitCallback(Callback _callback)
                        {
                            m_upLimitCallback = _callback;
                        }

                        public void SetBeginDragCallback(Callback _callback)
                        {
                            m_beginDragCallback = _callback;
                        }

                        public void SetToDestCallback(Callback _callback)
                        {
                            m_toDestCallback = _callback;
                        }

                        /// <summary>
                        /// Fires the up-limit callback on each value change that lands below
                        /// destList[0] by more than m_limit. With destList[0] at 0 and a limit of
                        /// 0.1, a value of -0.15 triggers it.
                        /// </summary>
                        void OnScroll(float _value)
                        {
                            if (m_listener.destList[0] - m_limit > _value)
                            {
                                if (m_upLimitCallback != null)
                                {
                                    m_upLimitCallback.Invoke();
                                }
                            }
                        }

                        void OnBeginDrag()
                        {
                            if (m_beginDragCallback != null)
                            {
                                m_beginDragCallback.Invoke();
                            }
                        }

                        /// <summary>
                        /// The destination reached is not passed on, because the caller's callback
                        /// takes no arguments.
                        /// </summary>
                        void OnToDest(float _dest)
                        {
                            if (m_toDestCallback != null)
                            {
                                m_toDestCallback.Invoke();
                            }
                        }

                        /// <summary>
                        /// Returns the listener's current destination index as a float.
                        /// </summary>
                        public float GetCurDest()
                        {
                            XMScrollPosData data = m_listener.GetScrollPosData();
                            return data.currDestIndex;
                        }
                    }
                }
            }
        }
    }
}
