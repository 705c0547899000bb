/*
 * Aims from the main player: each touch, or the mouse on desktop, becomes a world point measured
 * from the player's last displayed position. A touch is latched only if it lies between 2 and 5
 * units from the player and within 30° of the current facing, so aiming starts near where the
 * indicator already points. While the touch is held, the clamped offset divided by m_touchRadius
 * becomes the direction. UpdatePosition then places and rotates the joystick on the player by that
 * direction, and this sets the facing that the next latch test uses.
 */
using UnityEngine;
using UnityEngine.UI;
using lib.Manager;
using lib.singleton;
using Lib.Role;

public class ShootJoystick : SyderexJoystick
{
    private Vector3 m_mainPlayerPosition;
    private float m_face;

    public ShootJoystick(GameObject _gameObject)
    {

    }

    /// <summary>
    /// Unlike the move joystick, m_dir is kept after release, so the last aim stays in place.
    /// </summary>
    public override void ResetJoystick()
    {
        tapCount = 0;
        m_touchPosition = Vector2.zero;
        m_lastFingerId = -1;
    }

    #region 客户端控制
    public override void Update()
    {
        if (!m_enable)
            return;

        // With no touches on a desktop build, the mouse is treated as finger 1, held or released,
        // as in the move joystick.
        int touchCount = Input.touchCount;
        if (touchCount == 0 && !Application.isMobilePlatform)
        {
            CheckMouseDown = true;
            touchCount = 1;
        }

        if (TapTimeWindow > 0)
            TapTimeWindow -= Time.deltaTime;
        else
            tapCount = 0;

        if (touchCount == 0)
        {
            ResetJoystick();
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
                if (Input.GetKey(KeyCode.Mouse0))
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

            // Only x and y of a point along the camera ray are kept, so pos is no longer in pixels
            // and can be compared with the player position.
            Ray ray = Camera.main.ScreenPointToRay(pos);
            Vector3 pp = ray.origin + ray.direction * (ray.origin.z + 1);
            pos.x = pp.x;
            pos.y = pp.y;

            // Uses the player position cached by the previous UpdatePosition; it stays zero until
            // a main player has been found.
            m_startPosition.x = m_mainPlayerPosition.x;
            m_startPosition.y = m_mainPlayerPosition.y;

            // Prepare the difference vector
            Vector2 dir = pos - m_startPosition;
            // The test uses the offset from the player, not the raw point, so latching depends on
            // distance and angle from the player.
            bool isShouldLatchFinger = IsShouldLatchFinger(dir, tapCount > 0);
            if (isShouldLatchFinger)
            {
                if (m_lastFingerId == -1 || m_lastFingerId != fingerId)
                {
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
                float clampedDistance = Mathf.Clamp(dir.magnitude, -m_maxDistance, m_maxDistance);
                normDir.Scale(new Vector2(clampedDistance, clampedDistance));
                m_movePosition = normDir + m_startPosition;
                m_touchPosition = pos;
                UpdatePosition();

                if (phase == TouchPhase.Canceled || phase == TouchPhase.Ended)
                {
                    ResetJoystick();
                    TouchState[fingerId] = false;
                }
                else
                {
                    // Calculate the direction
                    TouchState[fingerId] = true;
                    // For example, offset (3, 4) with m_maxDistance 5 is kept, and m_touchRadius 5
                    // gives (0.6, 0.8). Larger offsets are capped first, so each component stays
                    // within m_maxDistance / m_touchRadius.
                    m_dir.x = (m_movePosition.x - m_startPosition.x) / m_touchRadius;
                    m_dir.y = (m_movePosition.y - m_startPosition.y) / m_touchRadius;
                }
            }
        }
    }
    #endregion
    #region 多会话
    /// <summary>
    /// With facing 30°, a touch 4 units away at 45° is 15° off and latches; one at 1 or 6 units, or
    /// 90° away, does not. While m_dir is still zero the facing is 0°, so the first aim must start
    /// roughly along +x.
    /// </summary>
    protected override bool IsShouldLatchFinger(Vector2 _touchPos, bool _isShowDebug)
	{
	    float distance = _touchPos.magnitude;
        if (distance > 5 || distance < 2)
        {
            return false;
        }

        float dirFace = Mathf.Atan2(_touchPos.y, _touchPos.x) / Mathf.PI * 180;
        // The angle difference wraps, so facing 170° and a touch at -170° (20° apart) are
        // accepted.
        if (Mathf.Abs(Mathf.DeltaAngle(m_face, dirFace)) < 30)
        {
            return true;
            
        }
        return false;
    }

    public override void UpdatePosition()
    {
        // Without a main player, neither the cached position nor the facing changes.
        Player player = Singleton<PlayerManager>.instance.m_mainPlayer;
        if (player == null)
            return;

        m_mainPlayerPosition = player.GetDisplayMoveData().position;
        m_transform.anchoredPosition = m_mainPlayerPosition;

        // The new facing feeds the next IsShouldLatchFinger call.
        m_face = Mathf.Atan2(m_dir.y, m_dir.x) / Mathf.PI * 180;
        m_transform.localEulerAngles = new Vector3(0, 0, m_face);
    }
    #endregion
}
