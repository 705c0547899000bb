/*
 * Turns mouse, keyboard, on-screen joystick and tilt input into game actions and aim updates once
 * per call to CheckInput. GameInputManager owns three SyderexJoystick instances (left, right,
 * centre) and picks which are shown and enabled from the input mode and the enable flag. Each
 * frame it updates every joystick, reads their directions, and forwards move and shoot changes to
 * GameLogic.SendAction only when the value differs from the last one sent. SyderexJoystick tracks
 * one latched finger per stick, and shares a static finger-ownership map and tap timer with the
 * other sticks so a touch drives one stick at a time.
 */
using lib.Manager;
using lib.singleton;
using Assets.Scripts.UI.Game.AimPoint;
using Assets.Scripts.Scene;
using Assets.Lib.Fight.Data;
using Lib.Role;
using System.Collections.Generic;
using UnityEngine;
using lib.utils;
using lib.Data;

public class GameInputManager : Singleton<GameInputManager>
{
	/// <summary>
	/// Shared with SyderexJoystick.JoystickArr so a stick that latches a finger can make its
	/// siblings release it. The add order (left, right, centre) is also the update order, so the
	/// left stick gets the first chance at a new touch.
	/// </summary>
	static List<SyderexJoystick> JoystickArr = new List<SyderexJoystick>();
	static List<KeyCode> ListeningKey = new List<KeyCode>();
	static Dictionary<KeyCode, bool> dic = new Dictionary<KeyCode, bool>();
	public static List<KeyCode> NumKey = new List<KeyCode>{
		KeyCode.Keypad0,
		KeyCode.Keypad1,
		KeyCode.Keypad2,
		KeyCode.Keypad3, 
		KeyCode.Keypad4, 
		KeyCode.Keypad5, 
		KeyCode.Keypad6, 
		KeyCode.Keypad7, 
		KeyCode.Keypad8, 
		KeyCode.Keypad9
	};
	static int mInputMode = 1;
	static bool mInputEnable = false;

	static GameObject mScreenJoystickGO;
	static GameObject mLeftJoystickGO;
	static GameObject mRightJoystickGO;
	static SyderexJoystick mScreenJoystick;
	static SyderexJoystick mLeftJoystick;
	static SyderexJoystick mRightJoystick;
	float AddWeapon = 0.5f;
	static Vector3 mPreShootDir = Vector2.zero;
	static Vector3 mFaceDir = Vector3.zero;
	static Vector2 mPreMoveDir = Vector2.zero;
	static bool isMouseDown = false;
	static bool isShooting = false;
	/// <summary>
	/// Block types passed to the map collision check in AimingDir, so the aim ray stops at those
	/// blocks.
	/// </summary>
	List<int> mBulletBlock = new List<int> {
		(int)BlockType.Normal
	};
	public int inputMode
	{
		get
		{
			return mInputMode;
		}
	}
	bool mNeedCheckNext = false;
	/// <summary>
	/// The UI objects under Driver/Canvas must exist and be active when the singleton is first
	/// built, because GameObject.Find returns null for missing or inactive objects and the setup
	/// then dereferences the result.
	/// </summary>
	public GameInputManager()
	{
		foreach(var key in ListeningKey)
		{
			dic.Add(key, false);
		}
		InitJoysticks();
	}
	void InitJoysticks()
	{
		// Off mobile the mode is forced to 0, so the joysticks stay hidden until SetInputMode
		// picks another mode.
		if (!Application.isMobilePlatform)
		{
			mInputMode = 0;
		}
		SyderexJoystick.JoystickArr = JoystickArr;
		GameObject go = GameObject.Find("Driver/Canvas");
		Canvas canvas = go.GetComponent<Canvas>();
		mScreenJoystickGO = GameObject.Find("Driver/Canvas/UIComponent/JoystickCenter");
		mRightJoystickGO = GameObject.Find("Driver/Canvas/UIComponent/JoystickRight");
		mLeftJoystickGO = GameObject.Find("Driver/Canvas/UIComponent/JoystickLeft");
		GameObject joystickLeftDot = GameObject.Find("Driver/Canvas/UIComponent/JoystickLeft/Image");
		GameObject joystickLeftArrow = GameObject.Find("Driver/Canvas/UIComponent/JoystickLeft/Arrow");
		GameObject joystickRightDot = GameObject.Find("Driver/Canvas/UIComponent/JoystickRight/Image");
		GameObject joystickCenterDot = GameObject.Find("Driver/Canvas/UIComponent/JoystickCenter/Image");
		mLeftJoystick = new SyderexJoystick
		{ 
			moveBack = false,
			m_canvas = canvas
		};
		mLeftJoystick.SetArrowsImage(joystickLeftArrow);
		mLeftJoystick.SetJoystickImage(joystickLeftDot);
		JoystickArr.Add(mLeftJoystick);
		
		mRightJoystick = new SyderexJoystick
		{
			m_maxDistance = 130,
			m_touchRadius = 200,
			m_canvas = canvas
		};
		mRightJoystick.SetJoystickImage(joystickRightDot);
		JoystickArr.Add(mRightJoystick);
	
		// A touch radius of 10000 is scaled by the canvas factor in Init and covers any touch the
		// earlier sticks did not latch.
		mScreenJoystick = new SyderexJoystick
		{
			m_canvas = canvas,
			m_touchRadius = 10000
		};
		mScreenJoystick.SetJoystickImage(joystickCenterDot);
		JoystickArr.Add(mScreenJoystick);
		RefreshState();
	}
	public void SetInputMode(int _inpuMode)
	{
		mInputMode = _inpuMode;
		RefreshState();
	}
	public void SetInputEnable(bool _value)
	{
		mInputEnable = _value;
		RefreshState();
	}
	/// <summary>
	/// Mode 0 or disabled input hides everything, mode 1 shows the left and right sticks, mode 2
	/// hides all sticks, and mode 3 shows only the centre stick. Clearing the shared ownership map
	/// afterwards stops a finger from staying claimed by a stick that was just disabled.
	/// </summary>
	void RefreshState()
	{
		if (!mInputEnable || mInputMode == 0)
		{
			mScreenJoystickGO.SetActive(false);
			mRightJoystickGO.SetActive(false);
			mLeftJoystickGO.SetActive(false);
			mScreenJoystick.SetEnable(false);
			mRightJoystick.SetEnable(false);
			mLeftJoystick.SetEnable(false);
		}
		else if (mInputMode == 1)
		{
			mScreenJoystickGO.SetActive(false);
			mRightJoystickGO.SetActive(true);
			mLeftJoystickGO.SetActive(true);
			mScreenJoystick.SetEnable(false);
			mRightJoystick.SetEnable(true);
			mLeftJoystick.SetEnable(true);
		}
		else if (mInputMode == 2)
		{
			mScreenJoystickGO.SetActive(false);
			mRightJoystickGO.SetActive(false);
			mLeftJoystickGO.SetActive(false);
			mScreenJoystick.SetEnable(false);
			mRightJoystick.SetEnable(false);
			mLeftJoystick.SetEnable(false);
		}
		else if (mInputMode == 3)
		{
			mScreenJoystickGO.SetActive(true);
			mRightJoystickGO.SetActive(false);
			mLeftJoystickGO.SetActive(false);
			mScreenJoystick.SetEnable(true);
			mRightJoystick.SetEnable(false);
			mLeftJoystick.SetEnable(false);
		}
		SyderexJoystick.ClearState();
	}

	/// <summary>
	/// Joysticks must update before their tapCount and m_dir are read below. Otherwise the values
	/// are a frame old.
	/// </summary>
	public void CheckInput()
	{
		if (!mInputEnable)
		{
			return;
		}
		for (int i = 0; i < JoystickArr.Count; i++)
		{
			JoystickArr[i].Update();
		}	
		if (mInputMode == 0)
		{
			// In mode 0 the mouse aims every frame, and holding the left button marks the shot as
			// firing.
			OnShootMouseDown(Input.mousePosition, Input.GetKey(KeyCode.Mouse0));
		}
		else
		{
			if (mScreenJoystick.tapCount > 0)
			{
				OnShootMouseDown(mScreenJoystick.m_touchPosition, true);
			}
			else
			{
				AimPointManager.instance.isMouseDown = false;
			}
		}
		// A right-stick deflection above 0.1 sets the aim. It fires once the deflection reaches
		// ShootValue, which is also 0.1 by default.
		if (mRightJoystick.tapCount > 0 && mRightJoystick.m_dir.magnitude > 0.1f)
		{
			Vector2 faceDir = mRightJoystick.m_dir.normalized;
			OnSetShootDir(faceDir, AimingDir(faceDir), mRightJoystick.m_dir.magnitude >= SyderexJoystick.ShootValue);
		}
		else
		{
			// With no stick aiming, the last facing is resent with firing off. OnSetShootDir drops
			// repeats, so the stop goes out only once.
			if (mScreenJoystick.tapCount <= 0 && mInputMode != 0)
			{
				OnSetShootDir(mFaceDir, mFaceDir, false);
			}
		}
		if(mInputMode == 3)
		{
			// Tilt steering converts each acceleration axis to degrees and divides by 25. For
			// example, x = 0.5 gives asin 30°, then 1.2, which is clamped to 1. The y angle gets
			// 35 degrees added before the division.
			Vector3 dir = Input.acceleration;
			float x = Mathf.Asin(Mathf.Clamp(dir.x, -1f, 1f)) / Mathf.PI * 180;
			float y = Mathf.Asin(Mathf.Clamp(dir.y, -1f, 1f)) / Mathf.PI * 180 - (float)-35;
			Vector2 moveDir = new Vector2(x/25, y/25);
			if(moveDir.x > 1f)
			{
				moveDir.x = 1f;
			}
			if(moveDir.x < -1f)
			{
				moveDir.x = -1f;
			}
			if(moveDir.y > 1f)
			{
				moveDir.y = 1f;
			}
			if(moveDir.y < -1f)
			{
				moveDir.y = -1f;
			}
			moveDir.x = moveDir.x / 1;
			moveDir.y = moveDir.y / 1;
			// Clamping each axis can leave a diagonal longer than 1, such as (1,1). Dividing by
			// the magnitude brings it back to length 1.
			float moveDirMgt = moveDir.magnitude;
			if(moveDirMgt > 1f)
			{
				moveDir = moveDir / moveDirMgt;
			}
			OnSetMoveDir(moveDir);
		}
		else
		{
			if (mLeftJoystick.tapCount > 0)
			{
				if (mLeftJoystick.m_dir.magnitude < 0.1f)
				{
					OnSetMoveDir(Vector2.zero);
				}
				else
				{
					// Maps stick deflection 0.1..1 onto speed 0.55..1. For example, a magnitude of
					// 0.4 gives 0.4*0.5+0.5 = 0.7.
					float scale = mLeftJoystick.m_dir.magnitude*0.5f + 0.5f;
					OnSetMoveDir(mLeftJoystick.m_dir.normalized*scale);
				}
			}
			else
			{
				if (mInputMode != 2)
				{
					Vector2 preDir = Vector2.zero;
					// D overrides A and W overrides S when both are held. Normalizing turns a
					// diagonal (1,1) into about (0.707,0.707).
					if (Input.GetKey(KeyCode.A))
					{
						preDir.x = -1;
					}
					if (Input.GetKey(KeyCode.D))
					{
						preDir.x = 1;
					}
					if (Input.GetKey(KeyCode.S))
					{
						preDir.y = -1;
					}
					if (Input.GetKey(KeyCode.W))
					{
						preDir.y = 1;
					}
					preDir.Normalize();
					OnSetMoveDir(preDir);
				}
				
			}
		}
		for (int i = 0; i < ListeningKey.Count; i++)
		{
			if (Input.GetKeyDown(ListeningKey[i]))
			{
				OnKeyDown(ListeningKey[i]);
			}
			if (Input.GetKeyUp(ListeningKey[i]))
			{
				OnKeyUp(ListeningKey[i]);
			}
		}
		if (Input.GetKeyDown(KeyCode.Space))
		{
			OnChangeSkill();
		}
		if (Input.GetKeyDown(KeyCode.E))
		{
			OnChangeMySkill();
		}
		if (Input.GetKeyDown(KeyCode.R))
		{
			OnReloadBullet();
		}
		DebugInput();
	}
	void DebugInput()
	{
	}

	public void OnKeyDown(KeyCode _code)
	{
		GameLogic.instance.SendAction(ActionType.KeyDown, (int)_code);
	}
	public void OnKeyUp(KeyCode _code)
	{
		GameLogic.instance.SendAction(ActionType.KeyUp, (int)_code);
	}
	/// <summary>
	/// Sends a Move action only when either component changed, so a steady direction produces no
	/// traffic.
	/// </summary>
	public void OnSetMoveDir(Vector2 _dir)
	{
		if(mPreMoveDir.x != _dir.x || mPreMoveDir.y != _dir.y)
		{
			mPreMoveDir.x = _dir.x;
			mPreMoveDir.y = _dir.y;
			GameLogic.instance.SendAction(ActionType.Move, 0, _dir.x, _dir.y);
		}
	}
	/// <summary>
	/// Sends Shoot only when the aim, the firing state or mNeedCheckNext changed, and only while a
	/// main player exists. Facing and last aim are stored even when nothing is sent.
	/// </summary>
	public void OnSetShootDir(Vector2 _faceDir, Vector2 _dir, bool _isShoot)
	{
		if(mPreShootDir.x != _dir.x || mPreShootDir.y != _dir.y || isShooting != _isShoot || mNeedCheckNext)
		{
			mNeedCheckNext = false;
			if (PlayerManager.instance.m_mainPlayer != null)
			{
				BattlePlayerData battlePlayerData = PlayerManager.instance.m_mainPlayer.GetData();
				// In shootOnce mode, the transition from firing to not firing sends
				// ShootInstantLaunch, using an aim recomputed from the face direction, instead of
				// a plain Shoot.
				if (battlePlayerData.shootOnce)
				{
					if (!_isShoot && isShooting)
					{
						_dir = AimingDir(_faceDir);
						GameLogic.instance.SendAction(ActionType.ShootInstantLaunch, 0, _dir.x, _dir.y);
					}
					else
					{
						GameLogic.instance.SendAction(ActionType.Shoot, _isShoot ? 1 : 0, _dir.x, _dir.y);
					}
				}
				else
				{
					GameLogic.instance.SendAction(ActionType.Shoot, _isShoot ? 1 : 0, _dir.x, _dir.y);
				}
				isShooting = _isShoot;
			}
			PlayerManager.instance.MainPlayerMouseDown(_faceDir.x, _faceDir.y);
		}
		mFaceDir.x = _faceDir.x;
		mFaceDir.y = _faceDir.y;
		mPreShootDir.x = _dir.x;
		mPreShootDir.y = _dir.y;
		// Cleared here and set again by OnShootMouseDown after its call, so the aim point shows
		// only for mouse or screen-tap aiming.
		AimPointManager.instance.isMouseDown = false;
	}
	public void OnShootMouseDown(Vector3 _position, bool _isShoot)
	{
		Camera myCamera;
		myCamera = Camera.main;
		Ray ray = myCamera.ScreenPointToRay(_position);
		// Steps along the camera ray by the negated origin z to get a world point used as the
		// cursor on the play plane.
		Vector3 WorldMousePosition  = ray.origin + (ray.direction * -ray.origin.z);
		Vector3 result = WorldMousePosition - PlayerManager.instance.GetMyPosition();
		// Dropping z keeps the aim in the 2D plane before normalizing it to a unit vector.
		result.z = 0;
		result.Normalize();
		OnSetShootDir(result, result, _isShoot);
		AimPointManager.instance.isMouseDown = true;
		AimPointManager.instance.mousePosition = WorldMousePosition;
		PlayerManager.instance.MainPlayerMouseDown(result.x, result.y);
	}
	/// <summary>
	/// Sends the world point under the screen position as a MoveTo target.
	/// </summary>
	public void SetMoveTo(Vector3 _position)
	{
		Camera myCamera;
		myCamera = Camera.main;
		Ray ray = myCamera.ScreenPointToRay(_position);
		Vector3 WorldMousePosition  = ray.origin + (ray.direction * -ray.origin.z);
		GameLogic.instance.SendAction(ActionType.MoveTo, 0, WorldMousePosition.x, WorldMousePosition.y);
	}
	/// <summary>
	/// Updates only the local player's facing. Nothing goes to GameLogic, and the offset is passed
	/// unnormalized.
	/// </summary>
	public void ChangeClientFace(Vector3 _position)
	{
		Camera myCamera;
		myCamera = Camera.main;
		Ray ray = myCamera.ScreenPointToRay(_position);
		Vector3 WorldMousePosition  = ray.origin + (ray.direction * -ray.origin.z);
		Vector3 result = WorldMousePosition - PlayerManager.instance.GetMyPosition();
		PlayerManager.instance.MainPlayerMouseDown(result.x, result.y);
	}
	public void UpdateMainPlayerPosition()
	{
	}

	/// <summary>
	/// Requests the current skill only when its countdown has reached 0 or less.
	/// </summary>
	public void OnChangeSkill()
	{
		if (PlayerManager.instance.m_mainPlayer != null)
		{
			BattlePlayerData battlePlayerData = PlayerManager.instance.m_mainPlayer.GetData();
			if (battlePlayerData.skillCountDown <= 0)
			{
				GameLogic.instance.SendAction(ActionType.Skill, battlePlayerData.curSkill);
			}
		}
	}
	void OnChangeMySkill()
	{
	}

	/// <summary>
	/// Reload is requested only when the first emitter still has bullets left.
	/// </summary>
	public void OnReloadBullet()
	{
		if (PlayerManager.instance.m_mainPlayer != null)
		{
			BattlePlayerData battlePlayerData = PlayerManager.instance.m_mainPlayer.GetData();
			if(battlePlayerData.emitterDataList.Count > 0 && battlePlayerData.emitterDataList[0].restBullet > 0)
			{
				GameLogic.instance.SendAction(ActionType.Reload, 0);
			}
		}
	}
	/// <summary>
	/// Adjusts a direction toward a nearby target. Without a player, data or emitter, the input
	/// comes back unchanged. The ray runs from the player for the first emitter's range and is cut
	/// short at the first blocking hit.
	/// </summary>
	private Vector3 AimingDir(Vector3 _dir)
	{
		Player mePlayer = PlayerManager.instance.m_mainPlayer;
		if (mePlayer == null)
		{
			return _dir;
		}
		BattlePlayerData mePlayerData = mePlayer.GetData();
		if (mePlayerData == null)
		{
			return _dir;
		}
		List<EmitterData> list = mePlayerData.emitterDataList;
		if (list.Count <= 0)
		{
			return _dir;
		}
		Vector3 pos = mePlayerData.displayMoveData.position;
		Vector3 dir = _dir.normalized;
		float range = list[0].distance;

		Vector3 desPos = pos + dir * range;

		BlockData data = MapDataMgr.instance.CheckBlockWithCircle(pos, desPos, 0.1f, mBulletBlock);
		if (data.isBlock)
		{
			desPos = data.hitPos;
		}
		List<HitResult> list2 = new List<HitResult>();
		// Collects hit candidates along the ray, and the loop keeps the best-aligned one.
		EnemyManager.instance.HitTestEnemy(mePlayer.id, list2, pos, desPos, 2, 0);
		HitResult hitResult = null;
		Vector3 ret = dir;
		float maxScale = 0f;
		float dirScale = 0f;
		for (int i = 0; i < list2.Count; i ++)
		{
			hitResult = list2[i];
			// Only targets that are not Enemy instances are considered, and each must lie within
			// about 53° of the aim (dot above 0.6) and beat the previous best.
			if (!(hitResult.target is Enemy))
			{
				Vector3 d = hitResult.target.position - pos;
				d.Normalize();
				dirScale = Vector3.Dot(d, dir);
				if (dirScale > maxScale && dirScale > 0.6f)
				{
					maxScale = dirScale;
					// Leads the target by 50 times its logic speed. The lead direction is used if
					// it also stays within the 0.6 cone, otherwise the direct direction is used.
					Vector3 p = hitResult.target.position + hitResult.target.data.logicMoveData.speed * 50 - pos;
					p.Normalize();
					if (Vector3.Dot(p, dir) > 0.6f)
					{
						ret = p;
					}
					else
					{
						ret = d;
					}
				}
			}
		}
		return ret;
	}
}
/// <summary>
/// A virtual stick driven by touches, or by the mouse as finger id 1 off mobile. m_dir holds the
/// knob offset divided by m_maxDistance, so its magnitude is at most about 1.
/// </summary>
public class SyderexJoystick
{
	public Vector2 m_dir = Vector2.zero;
	public float m_touchRadius = 150;
	public float m_maxDistance = 40;

	protected RectTransform m_transform;
	/// <summary>摇杆小方块的Image</summary>
	protected UnityEngine.UI.Image m_image;
	protected UnityEngine.UI.Image m_frameImage;

	protected GameObject m_gameObject;
	protected GameObject m_arrow;
	public Canvas m_canvas;

	public int tapCount;
	public Vector2 m_touchPosition;		//实际触摸坐标
	public float m_moveDistance;		//实际移动距离

	protected int m_lastFingerId = -1;

	protected Vector2 m_preTouchPos;
	protected Vector2 m_curTouchPos;
	protected Vector2 m_startPosition;
	protected Vector2 m_anchoredPosition;
	protected Vector2 m_movePosition;

	protected Vector2 m_parentAnchoredPos;
	protected RectTransform m_parenTransform;
	protected Vector2 m_parentDeltaPos;
	protected bool m_enable;

	public static List<SyderexJoystick> JoystickArr;
	/// <summary>
	/// Maps finger id to whether some stick currently owns that finger during an ongoing touch. It
	/// is static and shared by all sticks.
	/// </summary>
	protected static Dictionary<int, bool> TouchState = new Dictionary<int, bool>();
	public static float ShootValue = 0.1f;
	public bool moveBack = true;
	protected static bool EnumeratedJoysticks = false;
	protected static float TapTimeDelta = 0.3f;     //双击间隔
	/// <summary>
	/// Static, so a tap on any stick opens the double-tap window for all of them.
	/// </summary>
	protected static float TapTimeWindow = 0; 			  //当前双击间隔计时器
	protected static bool CheckMouseDown = false;
	public bool moveParentPos = true;
	public static void ClearState()
	{
		TouchState = new Dictionary<int, bool>();
	}
	public void SetArrowsImage(GameObject _arrow)
	{
		m_arrow = _arrow;
	}
	public void SetJoystickImage(GameObject _gameObject)
	{
		m_gameObject = _gameObject;
	}
	/// <summary>
	/// Runs lazily from Update until the image object is set. Radii are scaled by the canvas
	/// scaleFactor once, because m_transform is then non-null and Init is not called again.
	/// </summary>
	void Init()
	{
		if (m_gameObject == null)
		{
			return;
		}
		m_image = m_gameObject.GetComponent<UnityEngine.UI.Image>();
		float scaleFactor = m_canvas.scaleFactor;
		m_transform = m_gameObject.transform as RectTransform;
		m_startPosition = m_transform.position;

		m_parenTransform = m_transform.parent as RectTransform;
		m_parentAnchoredPos = m_parenTransform.anchoredPosition;
		m_anchoredPosition = m_transform.anchoredPosition;
		m_parentDeltaPos = m_parenTransform.position;
		// Stores the parent's offset from the knob, so UpdatePosition can move the whole frame
		// with m_startPosition.
		m_parentDeltaPos -= m_startPosition;
		m_touchRadius *= scaleFactor;
		m_maxDistance *= scaleFactor;
	}
	public void SetFrameImage(GameObject _gameObject)
	{
		m_frameImage = _gameObject.GetComponent<UnityEngine.UI.Image>();
	}
	public virtual void SetEnable(bool _value)
	{
		m_enable = _value;
		if (!m_enable)
		{
			ResetJoystick();
		}
	}
	/// <summary>
	/// Restores the parent and knob to their authored anchored positions, then re-reads the knob's
	/// world position as the new centre. It also dims the knob to half alpha, hides the arrow and
	/// zeroes the frame alpha.
	/// </summary>
	public virtual void ResetJoystick()
	{
		tapCount = 0;
		m_dir = Vector2.zero;
		m_touchPosition = Vector2.zero;
		m_lastFingerId = -1;
		if (m_arrow != null)
		{
			m_arrow.SetActive(false);
		}
		if (m_image != null)
		{
			m_image.color = new Color(1, 1, 1, 0.5f);
		}		
		if (m_parenTransform != null)
		{
			m_parenTransform.anchoredPosition = m_parentAnchoredPos;
		}
		if (m_transform != null)
		{
			m_transform.anchoredPosition = m_anchoredPosition;
			m_startPosition = m_transform.position;
		}
		if (m_frameImage != null)
		{
			SetAlpha(m_frameImage, 0);
		}
	}

	public void LatchedFinger(int fingerId)
	{
		if (m_lastFingerId == fingerId)
		{
			ResetJoystick();
		}
	}

	/// <summary>
	/// Compares squared distances to avoid a square root. For example, with radius 150, a touch
	/// 100,100 away gives 20000 ≤ 22500 and latches.
	/// </summary>
	protected virtual bool IsShouldLatchFinger(Vector2 _touchPos, bool _showDebug)
	{
		float xDelta = _touchPos.x - m_startPosition.x;
		float yDelta = _touchPos.y - m_startPosition.y;
		return xDelta * xDelta + yDelta * yDelta <= m_touchRadius * m_touchRadius;
	}

	public virtual void UpdatePosition()
	{
		if (m_parenTransform != null)
		{
			m_parenTransform.position = m_startPosition + m_parentDeltaPos;
		}
		
		if (m_transform != null)
		{
			m_transform.position = m_movePosition;
		}
		
		if (m_arrow != null)
		{
			// The angle is measured from +x and then shifted by -90°, so m_dir (1,0) rotates the
			// arrow to -90°.
			m_arrow.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(m_dir.y, m_dir.x) * 180 / Mathf.PI - 90);
			m_arrow.SetActive(true);
		}
		if (m_image != null)
		{
			m_image.color = Color.white;
		}
		if (m_frameImage != null)
		{
			// The frame fades in past the shoot threshold. For example, magnitude 0.55 gives
			// (0.55-0.1)/0.9 = 0.5 alpha.
			SetAlpha(m_frameImage, Mathf.Clamp((m_dir.magnitude - ShootValue) / (1 - ShootValue), 0, 1));
		}
	}
	void SetAlpha(UnityEngine.UI.Image _image, float _alpha)
	{
		Color color = _image.color;
		color.a = _alpha;
		_image.color = color;
	}
	public virtual void Update()
	{
		if (!m_enable)
		{
			return;
		}
		if (m_transform == null)
		{
			Init();
			return;
		}
		int touchCount = Input.touchCount;
		// With no touches off mobile, the mouse is treated as a single touch with finger id 1.
		if (touchCount == 0 && !Application.isMobilePlatform)
		{
			CheckMouseDown = true;
			touchCount = 1;
		}
		if (TapTimeWindow > 0)  //双击判定
		{
			TapTimeWindow -= Time.deltaTime;
		}
		else
		{
			tapCount = 0;
		}

		if (touchCount == 0)
		{
			ResetJoystick();
			return;
		}
		for (int i = 0; i < touchCount; i++)
		{
			Vector2 position = Vector2.zero;
			TouchPhase touchPhase = TouchPhase.Ended;
			int tapCount = 0;
			int fingerId = 0;
			if (CheckMouseDown)
			{
				position = Input.mousePosition;
				if (Input.GetKeyDown(KeyCode.Mouse0))
				{
					touchPhase = TouchPhase.Began;
					tapCount = 1;
					fingerId = 1;
				}
				else
				if (Input.GetKey(KeyCode.Mouse0))
				{
					touchPhase = TouchPhase.Moved;
					tapCount = 1;
					fingerId = 1;
				}
				else
				{
					touchPhase = TouchPhase.Ended;
					tapCount = 0;
					fingerId = 1;
				}
			}
			else
			{
				Touch touch = Input.GetTouch(i);
				position = touch.position;
				touchPhase = touch.phase;
				tapCount = touch.tapCount;
				fingerId = touch.fingerId;
			}
			// A touch is considered only if it is this stick's finger or no stick owns it yet.
			if (fingerId == m_lastFingerId || !TouchState.ContainsKey(fingerId) || !TouchState[fingerId])
			{
				Vector2 delta = position - m_startPosition;
				bool shouldLatch = IsShouldLatchFinger(position, tapCount > 0);
				if (shouldLatch)
				{
					// A newly latched finger recentres the stick on the touch with zero offset.
					// Both the old and new finger ids are marked unowned, so a -1 key can appear
					// on the first latch. Every other stick then drops the finger.
					if (m_lastFingerId == -1 || m_lastFingerId != fingerId)
					{
						delta = Vector2.zero;
						m_startPosition.x = position.x;
						m_startPosition.y = position.y;
						m_preTouchPos.x = position.x;
						m_preTouchPos.y = position.y;
						TouchState[m_lastFingerId] = false;
						TouchState[fingerId] = false;

						m_lastFingerId = fingerId;
						// A latch inside the shared window counts as another tap. Otherwise the
						// count restarts at 1 and the window opens for 0.3 seconds.
						if (TapTimeWindow > 0)
						{
							this.tapCount += 1;
						}
						else
						{
							this.tapCount = 1;
							TapTimeWindow = TapTimeDelta;
						}
						for (int j = 0; j < JoystickArr.Count;j++)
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
					if (tapCount > this.tapCount)
					{
						this.tapCount = tapCount;
					}
					m_curTouchPos.x = position.x;
					m_curTouchPos.y = position.y;
					// With moveBack, the centre trails the finger by 1-(d/max)². For example, at
					// half the max distance the factor is 0.75, so the centre follows 75% of the
					// movement; at or beyond max it stops.
					if (moveBack && touchPhase == TouchPhase.Moved)
					{
						float distScale = delta.magnitude / m_maxDistance;
						distScale = 1 - distScale * distScale;
						distScale = Mathf.Clamp(distScale, 0, 1);
						m_startPosition -= (m_curTouchPos - m_preTouchPos) * distScale;
						delta = position - m_startPosition;
					}
					Vector2 dir = delta.normalized;
					float dragLength = delta.magnitude;
					float movedValue = Mathf.Clamp(dragLength, -m_maxDistance, m_maxDistance);
					// Dragging past the max distance pulls the centre along, so the knob stays
					// exactly m_maxDistance from it.
					if (moveParentPos && touchPhase == TouchPhase.Moved && dragLength > m_maxDistance)
					{
						m_startPosition += dir * (dragLength - m_maxDistance);
					}
					m_movePosition = dir * movedValue + m_startPosition;
					m_touchPosition = position;
					UpdatePosition();
					// Ending the touch frees the finger for any stick, while a touch that is still
					// live keeps it owned.
					if (touchPhase == TouchPhase.Ended || touchPhase == TouchPhase.Canceled)
					{
						ResetJoystick();
						TouchState[fingerId] = false;
					}
					else
					{
						TouchState[fingerId] = true;
					}
					m_preTouchPos.x = m_curTouchPos.x;
					m_preTouchPos.y = m_curTouchPos.y;
				}
			}
		}
		// Computed after the loop on every enabled frame from the knob and centre positions,
		// including frames where no finger is latched.
		m_dir.x = (m_movePosition.x - m_startPosition.x) / m_maxDistance;
		m_dir.y = (m_movePosition.y - m_startPosition.y) / m_maxDistance;
	}
}
