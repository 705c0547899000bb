/*
 * Extends the number scroll listener with an automatic drift. Once MoveStart is called, and while
 * the drift is neither paused nor being dragged, each LateUpdate pushes the value toward max or
 * min at the chosen speed and clamps it to the range. It then runs the same release, snap, clamp
 * and change-notification steps as the base update. MovePause and MoveResume only toggle m_stop,
 * so a paused drift resumes without another MoveStart.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

namespace WELDAREX.UI
{
    public class XMNumberScrollAutoMove : XMNumberScrollListener, IXMAutoMove
    {
        bool m_started;
        bool m_stop;

        float m_moveSpeed;
        bool m_moveBySpeed = true;

        float m_moveValueSpeed;

        public void MoveStart()
        {
            m_started = true;
        }

        public void MovePause()
        {
            m_stop = true;
        }

        public void MoveResume()
        {
            m_stop = false;
        }

        public void MoveStop()
        {
            m_started = false;
        }

        /// <summary>
        /// Speed is in view-rect units per second along the scroll axis and is turned into value
        /// units by GetMoveNumber. SetMoveValueSpeed instead adds a fixed value each frame,
        /// independent of frame time.
        /// </summary>
        public void SetMoveSpeed(float _speed)
        {
            m_moveSpeed = _speed;
            m_moveBySpeed = true;
        }

        public void SetMoveValueSpeed(float _percent)
        {
            m_moveValueSpeed = _percent;
            m_moveBySpeed = false;
        }

        public void StopDrag()
        {
        }

	    protected override void LateUpdate()
	    {
		    float dt = Time.unscaledDeltaTime;
            if (!m_Dragging && m_started && !m_stop)
            {
                // The sign of the active speed picks the direction; zero counts as moving down,
                // and a zero speed adds nothing.
                bool isPus = false;
                if (m_moveBySpeed)
                {
                    if (m_moveSpeed > 0)
                    {
                        isPus = true;
                    }
                    else
                    {
                        isPus = false;
                    }
                }
                else
                {
                    if (m_moveValueSpeed > 0)
                    {
                        isPus = true;
                    }
                    else
                    {
                        isPus = false;
                    }
                }

                // && binds tighter than ||, so this reads as: moving up while at or below max, or
                // moving down while at or above min. Speed 100, dt 0.02 and a 400-high vertical
                // view add 0.005 per frame.
                if (m_curValue <= m_maxValue && isPus != false || m_curValue >= m_minValue && isPus == false)
                {
                    m_Velocity = 0;
                    if (m_moveBySpeed)
                    {
                        m_curValue += GetMoveNumber(m_moveSpeed * dt);
                    }
                    else
                    {
                        m_curValue += m_moveValueSpeed;
                    }
                    if (m_curValue > m_maxValue)
                    {
                        m_curValue = m_maxValue;
                    }
                    else if (m_curValue < m_minValue)
                    {
                        m_curValue = m_minValue;
                    }
                }
            }

		    if (!m_Dragging)
            {
                MoveWhenNotDrag();
            }
		    // Unlike the base update, this snap never invokes mOnToEnd or clears m_hasDestination,
		    // and the change step below does not set mScrollPosData.mNumberScroll.
		    if (Mathf.Abs(m_destination - m_curValue) < LIMIT_FLOAT)
            {
   	    	    m_curValue = m_destination;
            }

            // 计算速度
            if (m_Dragging)
            {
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
                m_OnValueChanged.Invoke(m_curValue);
                UpdatePrevData();
            }
        }

   }
}
