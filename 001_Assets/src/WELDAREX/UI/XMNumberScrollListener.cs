/*
 * Holds a scroll position as a float, m_curValue, measured in fractions of the view's width or
 * height and kept between m_minValue and m_maxValue, which come from an ascending list of stop
 * values. A dispatcher feeds it begin, drag and end calls, and OnDrag sets the value from the
 * start value plus the drag offset. After release, LateUpdate moves the value in one of three
 * ways: a glide with decaying velocity, a spring back inside the range, or easing toward a chosen
 * stop. It then clamps the value and raises onValueChanged when the value changed. mScrollPosData
 * keeps the last value and its neighbouring stops for CheckDestination and for callers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.Serialization;

namespace WELDAREX.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class XMNumberScrollListener : UIBehaviour, IXMNumberCounter
    {
        protected XMScrollPosData mScrollPosData = new XMScrollPosData();
        
        protected RectTransform m_viewRect;
        protected bool m_isVerticle = false;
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

        public bool isVerticle
        {
            get
            {
                return m_isVerticle;
            }
            set
            {
                m_isVerticle = value;
            }
        }

        protected bool m_needDestination = false;
        public bool needDestination
        {
            get
            {
                return m_needDestination;
            }
            set
            {
                m_needDestination = value;
            }
        }

        /// <summary>
        /// m_Elasticity is the SmoothDamp smooth time in seconds, used both to ease toward a stop
        /// and to spring back from outside the range.
        /// </summary>
        protected float m_Elasticity = 0.1f;

        public float elasticity
        {
            get
            {
                return m_Elasticity;
            }
            set
            {
                m_Elasticity = value;
            }
        }

        /// <summary>
        /// The fraction of velocity kept after one second of free glide: with 0.135, a velocity of
        /// 1 falls to 0.135 after a second and is zeroed once it drops below VELOCITY_LIMIT.
        /// </summary>
        protected float m_DecelerationRate = 0.135f;
        public float decelerationRate
        {
            get
            {
                return m_DecelerationRate;
            }
            set
            {
                m_DecelerationRate = value;
            }
        }

        protected float m_ScrollSensitivity = 1.0f;
        public float ScrollSensitivity
        {
            get
            {
                return m_ScrollSensitivity;
            }
            set
            {
                m_ScrollSensitivity = value;
            }
        }
        protected float m_Velocity;

        /// <summary>
        /// When true, LateUpdate cuts any overshoot at once, so the spring-back branch of
        /// MoveWhenNotDrag only takes effect when clamping is off.
        /// </summary>
        protected bool m_isClamp = true;

        public bool isClamp
        {
            set {
                m_isClamp = value; 
            }
        }

        protected bool m_Dragging = false;
        
        /// <summary>
        /// Stops must be ascending with at least one entry, because min and max are read from the
        /// first and last entries.
        /// </summary>
        protected List<float> m_destList = new List<float>{0, 1};

        public List<float> destList
        {
            get {return m_destList;}
        }

        /// <summary>
        /// Keeps a reference to the caller's list, so later edits to that list change the stops.
        /// Only when the destination lies outside the new range are it and the value moved to the
        /// nearer end.
        /// </summary>
        public void SetDestList(List<float> _list)
        {
            m_destList = _list;

            m_minValue = m_destList[0];
            m_maxValue = m_destList[m_destList.Count - 1];

            if (m_destination > m_maxValue)
            {
                m_destination = m_maxValue;
                m_curValue = m_destination;
            }
            else if (m_destination < m_minValue)
            {
                m_destination = m_minValue;
                m_curValue = m_destination;
            }
        }

        /// <summary>
        /// Builds _count evenly spaced stops: (0, 1, 5) gives 0, 0.25, 0.5, 0.75, 1. A count below
        /// 1 is ignored. A count of 1 keeps the single stop _start, while the range still runs from
        /// _start to _end.
        /// </summary>
        public void SetDestList(float _start, float _end, int _count)
        {
            if (_count < 1)
            {
                return;
            }

            if (_count == 1)
            {
                m_destList = new List<float>();
                m_destList.Add(_start);
                m_minValue = _start;
                m_maxValue = _end;
            }
            else
            {
                m_destList = new List<float>();
                for (int i = 0; i < _count; ++i)
                {
                    m_destList.Add(_start + i * (_end - _start) / (_count - 1));
                }
                m_minValue = _start;
                m_maxValue = _end;
            }

            if (m_destination > m_maxValue)
            {
                m_destination = m_maxValue;
                m_curValue = m_destination;
            }
            else if (m_destination < m_minValue)
            {
                m_destination = m_minValue;
                m_curValue = m_destination;
            }
        }

        /// <summary>
        /// Compares only the first and last stops, so the range (0, 0, 2) used for content that
        /// fits its view reports false.
        /// </summary>
        public bool hasMultiDest
        {
            get 
            {
                if (m_destList[m_destList.Count - 1] != m_destList[0])
                {
                    return true;
                }
                return false;
            }
        }


        protected float m_curValue;
        public float value { get { return m_curValue; } }

        protected float m_startNumber;

        protected float m_PrevValue;

        protected float m_maxValue = 1;
        protected float m_minValue;
        protected NumberEvent m_OnValueChanged = new NumberEvent();
        public NumberEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }


        protected void UpdatePrevData()
        {
            m_PrevValue = m_curValue;
        }


        public void ForcedUpdate()
        {
            mScrollPosData.currValue = m_curValue;
            m_OnValueChanged.Invoke(m_curValue);
            UpdatePrevData();
        }
        
        /// <summary>
        /// Order matters: release motion runs first, then the snap, velocity sampling and clamp.
        /// The change event fires last, so listeners see the frame's final value.
        /// </summary>
        protected virtual void LateUpdate()
        {
            float dt = Time.unscaledDeltaTime;
            if (!m_Dragging)
            {
                MoveWhenNotDrag();
            }
            // The snap applies whenever the value is within LIMIT_FLOAT of m_destination, even
            // with no pending destination. mOnToEnd fires once per destination because
            // m_hasDestination is cleared here.
            if (Mathf.Abs(m_destination - m_curValue) < LIMIT_FLOAT)
            {
                m_curValue = m_destination;
                if (m_hasDestination)
                {
                    m_hasDestination = false;
                    mOnToEnd.Invoke(m_destination);
                }
                
            }

            // 计算速度
            if (m_Dragging)
            {
                // Velocity is in value units per second. Blending with weight dt * 10, about 0.16
                // at 60 frames per second, smooths out uneven drag events.
                float velocity = (m_curValue - m_PrevValue) / dt;
                m_Velocity = Mathf.Lerp(m_Velocity, velocity, dt * 10);
            }
            if (m_isClamp == true)
            {
                if (m_curValue > m_maxValue)
                {
                    m_curValue = m_maxValue;
                    m_Velocity = 0;
                }
                if (m_curValue < m_minValue)
                {
                    m_curValue = m_minValue;
                    m_Velocity = 0;
                }
            }
            
            if (m_curValue != m_PrevValue)
            {
                mScrollPosData.currValue = m_curValue;
                mScrollPosData.mNumberScroll = this;
                m_OnValueChanged.Invoke(m_curValue);
                UpdatePrevData();
            }
        }

        /// <summary>
        /// Clamps without raising onValueChanged; the next LateUpdate reports the change because
        /// the value then differs from m_PrevValue.
        /// </summary>
        public void ForceStop()
        {
            m_Velocity = 0;
            m_Dragging = false;
            if (m_curValue < m_minValue)
            {
                m_curValue = m_minValue;
            }
            else if (m_curValue > m_maxValue)
            {
                m_curValue = m_maxValue;
            }
        }

        public void OnInitializePotentialDrag()
        {
            m_Velocity = 0;
        }

        public void OnBeginDrag(Vector2 _point)
        {
            if (!enabled)
                return;

            m_startNumber = m_curValue;
            m_Dragging = true;

            m_hasDestination = false;
            m_onBeginDrag.Invoke();
        }

        /// <summary>
        /// An end without a matching begin only zeroes velocity. With needDestination set, the
        /// release picks a stop from the position and velocity.
        /// </summary>
        public void OnEndDrag()
        {
            if (!enabled)
                return;

            if (!m_Dragging)
            {
                m_Velocity = 0;
                return;
            }
            m_Dragging = false;

            if (needDestination)
            {
                CheckDestination();
            }
        }
        
        /// <summary>
        /// A disabled listener always refuses, and the last candidate always accepts. Otherwise the
        /// listener accepts only when the movement's larger component lies on its own axis, and
        /// ties are refused.
        /// </summary>
        public virtual bool CheckCanDrag(Vector2 pointerDelta, bool _isLastOne)
        {
            if (!enabled)
            {
                return enabled;
            }

            if (_isLastOne)
            {
                return true;
            }

            if (m_isVerticle)
            {
                if (Mathf.Abs(pointerDelta.y) > Mathf.Abs(pointerDelta.x))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (Mathf.Abs(pointerDelta.x) > Mathf.Abs(pointerDelta.y))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public virtual void OnDrag(Vector2 pointerDelta)
        {
            if (!enabled)
                return;

            if (!m_Dragging)
            {
                return;
            }

            // Horizontal example: width 400, start value 0.2, delta.x 100 and sensitivity 1 give
            // 0.2 + 0.25 = 0.45. Positive offsets raise the value.
            float position = m_startNumber + GetScrollMoveNumber(pointerDelta) * m_ScrollSensitivity;
            m_curValue = CheckToEnabledNum(position);
        }

        /// <summary>
        /// Also records the view size it used in mScrollPosData.unitSize.
        /// </summary>
        protected virtual float GetScrollMoveNumber(Vector2 _delta)
        {
            Rect rect = viewRect.rect;
            if (m_isVerticle)
            {
                mScrollPosData.unitSize = rect.height;
                return _delta.y / rect.height;
            }
            else
            {
                mScrollPosData.unitSize = rect.width;
                return _delta.x / rect.width;
            }
        }

        public RectTransform GetViewRectTransform()
        {
            return viewRect;
        }

        protected float GetMoveNumber(float _move)
        {
            Rect rect = viewRect.rect;
            if (m_isVerticle)
            {
                return _move / rect.height;
            }
            else
            {
                return _move / rect.width;
            }
        }

        public XMScrollPosData GetScrollPosData()
        {
            CheckCurPosData();
            return mScrollPosData;
        }

        protected float CheckToEnabledNum(float _position)
        {
            return _position;
        }
        
        protected static float LIMIT_FLOAT = 0.0001f;
        protected static float VELOCITY_LIMIT = 0.1f;
        /// <summary>
        /// Snap mode (needDestination or a pending SetDest) eases toward m_destination and, once
        /// there, lets any velocity decay. Free mode springs back toward the nearer end when out of
        /// range, and otherwise glides with decaying velocity. SmoothDamp updates the velocity
        /// through its ref argument, which is stored so the next frame continues the same curve.
        /// </summary>
        protected void MoveWhenNotDrag()
        {
            float dt = Time.unscaledDeltaTime;
            float currPosition = m_curValue;
            
            if (needDestination || m_hasDestination)
            {
                if (m_destination != m_curValue)
                {
                    float velocity = m_Velocity;
                    currPosition = Mathf.SmoothDamp(m_curValue, m_destination, ref velocity, m_Elasticity, Mathf.Infinity, dt);
                    m_Velocity = velocity;
                }
                else
                {
                    m_Velocity *= Mathf.Pow(m_DecelerationRate, dt);
                    if (Mathf.Abs(m_Velocity) < VELOCITY_LIMIT)
                    {
                        m_Velocity = 0;
                    }
                    currPosition += m_Velocity * dt;
                }
            }
            else
            {
                float _maxOffset = 0;
                
                if (m_curValue < m_minValue)
                {
                    _maxOffset = m_minValue - m_curValue;
                }
                else if (m_curValue > m_maxValue)
                {
                    _maxOffset = m_maxValue - m_curValue;
                }
                if (_maxOffset != 0)
                {
                    float velocity = m_Velocity;
                    currPosition = Mathf.SmoothDamp(m_curValue, m_curValue + _maxOffset, ref velocity, m_Elasticity, Mathf.Infinity, dt);
                    m_Velocity = velocity;

                }
                else
                {
                    
                    m_Velocity *= Mathf.Pow(m_DecelerationRate, dt);
                    if (Mathf.Abs(m_Velocity) < VELOCITY_LIMIT)
                    {
                        m_Velocity = 0;
                    }
                    currPosition += m_Velocity * dt;
                }
            }
            m_curValue = currPosition;
        }

        protected bool m_hasDestination;
        protected float m_destination;
        /// <summary>
        /// Snaps to the lower stop when the value sits exactly on a stop. Otherwise it compares the
        /// distance past the lower stop, plus a velocity projection, against the distance to the
        /// upper stop; with the default rate the projection equals the velocity. Stops 0 and 0.5
        /// with value 0.2: velocity 0.1 gives 0.3, not above 0.3, so 0; velocity 0.2 gives 0.4, so
        /// 0.5.
        /// </summary>
        protected virtual void CheckDestination()
        {
            CheckCurPosData();

            if (mScrollPosData.minDestIndex == mScrollPosData.currDestIndex)
            {
                m_destination = mScrollPosData.minDestValue;
            }
            else
            {
                if (m_curValue - mScrollPosData.minDestValue + m_Velocity * 0.135 / m_DecelerationRate >
                    mScrollPosData.maxDestValue - m_curValue)
                {
                    m_destination = mScrollPosData.maxDestValue;
                }
                else
                {
                    m_destination = mScrollPosData.minDestValue;
                }
            }
            m_hasDestination = true;
        }


        /// <summary>
        /// Finds the nearest stop at or below the value and the nearest at or above it; a value
        /// equal to a stop makes both the same. The strict comparisons keep the first of duplicate
        /// stops. If no stop lies on one side, that side keeps its starting sentinel value and
        /// index.
        /// </summary>
        protected virtual void CheckCurPosData()
        {
            List<float> destList = m_destList;

            float min = -int.MaxValue;
            float max = int.MaxValue;
            int minIndex = int.MinValue;
            int maxIndex = int.MaxValue;

            for (int i = 0; i < destList.Count; ++i)
            {
                if (destList[i] <= m_curValue && destList[i] > min)
                {
                    min = destList[i];
                    minIndex = i;
                }
                if (destList[i] >= m_curValue && destList[i] < max)
                {
                    max = destList[i];
                    maxIndex = i;
                }
            }

            mScrollPosData.minDestIndex = minIndex;
            mScrollPosData.maxDestIndex = maxIndex;
            mScrollPosData.minDestValue = min;
            mScrollPosData.maxDestValue = max;
            mScrollPosData.currValue = m_curValue;
        }

        /// <summary>
        /// Clamps into the range and arms m_hasDestination, so MoveWhenNotDrag eases toward it even
        /// when needDestination is off.
        /// </summary>
        public void SetDest(float _dest)
        {
            m_destination = _dest;
            if (m_destination > m_maxValue)
            {
                m_destination = m_maxValue;
            }
            if (m_destination < m_minValue)
            {
                m_destination = m_minValue;
            }
            m_hasDestination = true;
        }

        protected BeginDragEvent m_onBeginDrag = new BeginDragEvent();

        public bool isDragging
        {
            get
            {
                return m_Dragging;
            }
        }

        public float destination
        {
            get
            {
                return m_destination;
            }
        }

        /// <summary>
        /// Jumps without animation. onValueChanged is raised by the next LateUpdate, and a pending
        /// destination still pulls the value.
        /// </summary>
        public void SetValue(float _val)
        {
            m_curValue = _val;
            m_Velocity = 0;
        }


        public void AddBeginDragCallback(UnityAction _callback)
        {
            m_onBeginDrag.AddListener(_callback);
        }

        protected NumberEvent mOnToEnd = new NumberEvent();

        public void AddToDestCallback(UnityAction<float> _callback)
        {
            mOnToEnd.AddListener(_callback);
        }
    }
}
