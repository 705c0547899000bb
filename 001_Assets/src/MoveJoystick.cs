/*
 * Reads one touch, or the left mouse button on desktop builds, and on release classifies the
 * gesture as a tap or a drag by how far it travelled from where it began. A tap raises the touch
 * flag and stores the start point. A drag stores the start-to-release vector as the direction and
 * raises the drag flag. Callers poll IsTouch, IsDrag, GetTouchPosition and GetDragDir, then call
 * ResetTouch or ResetDrag to consume the result. While a direction is stored, the child "Image"
 * pulses and the joystick is placed on the main player and rotated toward that direction.
 */
using UnityEngine;
using UnityEngine.UI;
using Lib.Role;
using lib.Manager;
using lib.singleton;

public class MoveJoystick : SyderexJoystick
{
	private Vector3 m_mainPlayerPosition;
    private float m_face;
    GameObject mImageGO;
    RectTransform mImageTransform;
    Image mImage;

    public MoveJoystick(GameObject _gameObject)
    {
        // The child named "Image" is the indicator that Update pulses while a direction is set and
        // SetEnable hides when none is.
        mImageGO = _gameObject.transform.FindChild("Image").gameObject;
        mImageTransform = mImageGO.transform as RectTransform;
        mImage = mImageGO.GetComponent<Image>();
    }

    /// <summary>
    /// Setting m_lastFingerId to -1 makes the next touch count as new. Clearing mFirstTouch means a
    /// release with no held frame before it gives neither a tap nor a drag. m_dir is left as it is.
    /// </summary>
    public override void ResetJoystick()
    {
        tapCount = 0;
        mFirstTouch = false;
        m_touchPosition = Vector2.zero;
        m_lastFingerId = -1;
    }

    /// <summary>
    /// Disabling also drops the stored direction, so the indicator shows only when the joystick is
    /// enabled and a direction is already set. Pending tap and drag results are discarded in both
    /// cases.
    /// </summary>
    public override void SetEnable(bool _value)
    {
        base.SetEnable(_value);
        if (!m_enable)
        {
            m_dir = Vector2.zero;
        }

        if (m_dir.x != 0 || m_dir.y != 0)
            mImageGO.SetActive(m_enable);
        else
            mImageGO.SetActive(false);

        mIsTouch = false;
        mTouchDelay = 0;
        mIsDrag = false;
    }
    #region 临时这么搞的点击按钮出的子弹
    Vector2 m_firstTouchPos;
    bool mFirstTouch = false;

    /// <summary>
    /// Stays true for about 0.15 s after ResetTouch, because that call turns the flag into a
    /// countdown that Update runs down only while no new tap is pending.
    /// </summary>
    public bool IsTouch()
    {
        return mIsTouch || mTouchDelay > 0;
    }

    public bool IsDrag()
    {
        return mIsDrag;
    }

    public Vector2 GetTouchPosition()
    {
        return mTouchPosition;
    }

    public Vector2 GetDragDir()
    {
        return m_dir;
    }

    bool mIsTouch = false;
    bool mIsDrag = false;
    float mTouchDelay = 0;
    Vector2 mTouchPosition;
    /// <summary>
    /// Consumes a tap. After the call, IsTouch still returns true until Update has subtracted 0.15
    /// s of frame time from mTouchDelay. Calling it when no tap is pending does nothing.
    /// </summary>
    public void ResetTouch()
    {
        if (mIsTouch)
        {
            mIsTouch = false;
            mTouchDelay = 0.15f;
        }
    }
    /// <summary>
    /// Clears only the flag. m_dir keeps the last drag direction, so the indicator keeps pulsing.
    /// </summary>
    public void ResetDrag()
    {
        mIsDrag = false;
    }
    #endregion
    #region 客户端控制
   public override void Update()
	{
        if (!m_enable)
            return;

        // The countdown may go below zero; IsTouch only tests for a value above zero.
        if (!mIsTouch)
        {
            mTouchDelay -= Time.deltaTime;
        }

		int touchCount = Input.touchCount;
        // With no touches on a desktop build, the mouse counts as a single touch with finger id 1:
        // button held is Stationary, button released is Canceled.
        if (touchCount == 0 && !Application.isMobilePlatform)
        {
            CheckMouseDown = true;
            touchCount = 1;
        }

		// Taps that land while TapTimeWindow is still running add to tapCount; once the window
		// runs out the count starts again.
		if(TapTimeWindow > 0)
			TapTimeWindow -= Time.deltaTime;
		else
			tapCount = 0;

		if(touchCount == 0)
		{
			ResetJoystick ();
			return;
		}

        for (int i = 0; i < touchCount; i++)
        {
            Touch t;
            Vector2 pos = Vector2.zero;
            TouchPhase phase = TouchPhase.Canceled;
            int tapCount = 0;
            int fingerId = 0;

            if (CheckMouseDown)
            {
                pos = Input.mousePosition;
                if(Input.GetKey(KeyCode.Mouse0))
                {
                    phase = TouchPhase.Stationary;
                    tapCount = 1;
                    fingerId = 1;
                }
                else
                {
                    phase = TouchPhase.Canceled;
                    tapCount = 0;
                    fingerId = 1;
                }
            }
            else
            {
                t = Input.GetTouch(i);
                pos = t.position;
                phase = t.phase;
                tapCount = t.tapCount;
                fingerId = t.fingerId;
            }

            // Prepare the difference vector
            Vector2 dir = pos - m_startPosition;
            bool isShouldLatchFinger = IsShouldLatchFinger(pos, tapCount > 0);
            if (isShouldLatchFinger)
            {
                if (m_lastFingerId == -1 || m_lastFingerId != fingerId)
                {
                    // The start point is recorded only on the first tap of a window and only for a
                    // touch that is not ending. Later taps in the same window keep the original
                    // point.
                    if (this.tapCount == 0 && phase != TouchPhase.Canceled && phase != TouchPhase.Ended)
                    {
                        m_firstTouchPos = new Vector2(pos.x, pos.y);
                    }
                    TouchState[m_lastFingerId] = false;
                    TouchState[fingerId] = false;
                    m_lastFingerId = fingerId;
                    if (TapTimeWindow > 0)
                    {
                        this.tapCount++;
                    }
                    else
                    {
                        this.tapCount = 1;
                        TapTimeWindow = TapTimeDelta;
                    }

                    // Every other registered joystick is passed this finger id through
                    // LatchedFinger.
                    int joystickCount = JoystickArr.Count;
                    for (int j = 0; j < joystickCount; j++)
                    {
                        if (JoystickArr[j] != this)
                        {
                            JoystickArr[j].LatchedFinger(fingerId);
                        }
                    }
                }
            }

            if (m_lastFingerId == fingerId)
            {
                // Override the tap count with what the iPhone SDK reports if it is greater
                // This is a workaround, since the iPhone SDK does not currently track taps
                // for multiple touches
                if (tapCount > this.tapCount)
                {
                    this.tapCount = tapCount;
                }
            
                // Latch the movement to the maximum distance
                Vector2 normDir = dir.normalized;
                // A magnitude is never negative, so only the upper bound takes effect. For
                // example, dir (30, 40) with m_maxDistance 20 becomes (0.6, 0.8) * 20 = (12, 16).
                float clampedDistance = Mathf.Clamp(dir.magnitude, -m_maxDistance, m_maxDistance);
                normDir.Scale(new Vector2(clampedDistance, clampedDistance));
                m_movePosition = normDir + m_startPosition;
                m_touchPosition = pos;
                UpdatePosition();

                if (phase == TouchPhase.Canceled || phase == TouchPhase.Ended)
                {
                    if (mFirstTouch)
                    {
                        // The threshold scales with the canvas. At scaleFactor 1.5, a release more
                        // than 150 px from the start is a drag; 150 px or less is a tap at the
                        // start point.
                        if (Vector3.Distance(m_firstTouchPos, pos) > 100 * m_canvas.scaleFactor)
                        {
                            m_dir = pos - m_firstTouchPos;
                            mIsDrag = true;
                        }
                        else
                        {
                            mIsTouch = true;
                            mTouchPosition = m_firstTouchPos;
                        }
                    }
                    ResetJoystick();
                    TouchState[fingerId] = false;
                }
                else
                {
                    mFirstTouch = true;
                    TouchState[fingerId] = true;
                }
            }
        }
        if (m_dir.x != 0 || m_dir.y != 0)
        {
            // A triangle wave over each second of unscaled time: 0.5 at 0.25 s, peak 1 at 0.5 s,
            // back to 0.5 at 0.75 s. The indicator slides x from 1 to 1.5 and its alpha from 0 to
            // 0.7, unaffected by time scale.
            float lerp = Time.unscaledTime % 1 * 2;
            if (lerp > 1)
                lerp = 2 - lerp;
            mImageTransform.anchoredPosition = new Vector2(1 + lerp * 0.5f, 0f);
            mImage.color = new Color(1f, 1f, 1f, lerp * 0.7f);
            mImageGO.SetActive(true);
        }
    }
	#endregion
	#region 多会话
	/// <summary>
	/// Every touch qualifies. With several fingers down, each finger that differs from the latched
	/// one takes over the latch in turn.
	/// </summary>
	protected override bool IsShouldLatchFinger(Vector2 _touchPos, bool _showDebug)
	{
		return true;
	}

    public override void UpdatePosition()
    {
        // Until a main player exists, the joystick is neither moved nor rotated.
        Player player = Singleton<PlayerManager>.instance.m_mainPlayer;
        if (player == null)
            return;

        m_mainPlayerPosition = player.GetDisplayMoveData().position;
        m_transform.anchoredPosition = m_mainPlayerPosition;

        // The angle of m_dir in degrees: (0, 1) gives 90, and a zero direction gives 0.
        m_face = Mathf.Atan2(m_dir.y, m_dir.x) / Mathf.PI * 180;
        m_transform.localEulerAngles = new Vector3(0, 0, m_face);
    }
    #endregion
}
