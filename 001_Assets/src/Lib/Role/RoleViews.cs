/*
 * Provides two IRoleView implementations. AbsSequenceView draws a role from a sprite sheet:
 * SetView picks a ViewConfig, SetSpeedDirect picks a sequence for the direction, PlayAnimation
 * sets the sheet's texture, OnLoadedTexture applies the grid and frame range once it arrives, and
 * OnNatureFrame advances the frame by changing the UV rectangle. PlayerViewWithModel drives a 3D
 * prefab through an Animator instead. It stores speed, weapon, Pifeng id and transform values
 * until the asynchronous prefab load finishes, then applies them. SpriteAnimationGroup carries a
 * sequence config with its frame rate and looping flag.
 */
namespace Lib.Role
{
	using Assets.Lib.Fight.Effect;
	using lib.callback;
	using lib.config;
	using lib.exportConfig;
	using lib.resource;
	using lib.singleton;
	using lib.utils;
	using System;
	using UnityEngine;
	using WELDAREX.UI.Component.Data;

	public class AbsSequenceView : SpriteMesh, IRoleView, WELDAREX.UI.Component.Data.ITick, WELDAREX.UI.Component.Data.INatureAnimation, WELDAREX.UI.Component.Data.ILogicItem, WELDAREX.UI.Component.Data.IDisplayItem
	{
		public AbsSequenceView()
		{
			base.mChangeSizeByTexture = false;
		}

		public void SetTile(int _x, int _y)
		{
			this.m_tileNumX = _x;
			this.m_tileNumY = _y;
			// m_totalFrame is the last frame index; a 5 by 4 grid gives 19, and each tile is 1/5
			// wide and 1/4 high in UV space.
			this.m_totalFrame = this.m_tileNumX * this.m_tileNumY - 1;
			this.m_stop = false;
			this.SetTitleSize(1.0f / this.m_tileNumX, 1.0f / this.m_tileNumY);
		}

		public void SetTitleSize(float _width, float _height)
		{
			this.m_width = _width;
			this.m_height = _height;
		}

		private void PlayAnimation(int _startIndex, int _endIndex, float _framesPerSecond, bool _cycle)
		{
			this.m_startFrame = _startIndex;
			this.m_endFrame = _endIndex;
			this.m_framesPerSecond = _framesPerSecond;
			this.m_cycle = _cycle;
		}

		public void Stop()
		{
			this.m_stop = true;
		}

		public void Resume()
		{
			this.m_stop = false;
		}

		public void OnLogicFrame(int _deltaTime)
		{
		}

		public void OnDisplayFrame(int _deltaTime)
		{
		}

		protected override void ResetSize()
		{
			if (this.mTexture2D == null)
				return;
			this.ResetVertices();
		}

		private void SetFrame(int _frameIndex)
		{
			// m_curFrame is the frame whose UVs are shown. OnLoadedTexture resets it to -1 so that
			// the first frame after a load is always applied.
			if (this.m_curFrame == _frameIndex)
				return;
			this.m_curFrame = _frameIndex;
			float _x = (float)(this.m_curFrame % this.m_tileNumX) * this.m_width;
			float _y = (float)(this.m_curFrame / this.m_tileNumX) * this.m_height;
			// Frames run left to right from the top row, while UV y grows upward, so the row is
			// flipped. Frame 7 on a 5-column grid of 0.2 by 0.25 tiles has x = 2*0.2 = 0.4 and a
			// row offset of 0.25, giving y = 1 - 0.25 - 0.25 = 0.5.
			_y = 1f - _y - this.m_height;
			this.SetUV(_x, _y, this.m_width, this.m_height);
		}

		public void SetTargetFrame(int _targetFrame)
		{
			// Puts OnNatureFrame into target mode, where the view steps toward one frame instead
			// of playing the sequence. The target is clamped into the current start–end range.
			this.mMoveByTargetFrame = true;
			this.mTargetFrame = _targetFrame;
			if (this.mTargetFrame < this.m_startFrame)
			{
				this.mTargetFrame = this.m_startFrame;
				return;
			}
			if (this.mTargetFrame > this.m_endFrame)
			{
				this.mTargetFrame = this.m_endFrame;
			}
		}

		public void PlayAnimation(SpriteAnimationGroup _group)
		{
			// Switches only when the group is a different object with a different config,
			// restarting moveTime at zero. The new frame range and rate are applied later in
			// OnLoadedTexture.
			if ((object)_group != this.mGroup && (this.mGroup == null || (object)_group.cfg != (object)this.mGroup.cfg))
			{
				this.mGroup = _group;
				this.moveTime = 0;
				this.SetTexture(_group.cfg.image);
			}
		}

		public void OnDisplayFrameEnd()
		{
		}

		public void OnNatureFrame(int _deltaTime)
		{
			// While stopped, neither the brightness fade nor frame stepping advances.
			if (this.m_stop)
				return;
			if (this.mBright > 1.0)
			{
				// Shine sets mBright to 2, and it falls back to 1 over 150 of _deltaTime (read as
				// milliseconds by the /1000). brightness gets the excess over 1, so it fades from
				// 1 to 0.
				this.mBright -= _deltaTime / 1000f / 0.15f;
				if (this.mBright < 1.0)
				{
					this.mBright = 1f;
				}
				this.brightness = (this.mBright - 1f);
			}
			if (this.m_endFrame == this.m_startFrame)
			{
				this.SetFrame(this.m_startFrame);
				return;
			}
			if (this.mMoveByTargetFrame)
			{
				// mCurFrame is the target-mode position, separate from the displayed m_curFrame.
				// moveTime moves toward the target and is converted to a frame. On overshoot the
				// frame is clamped and moveTime is recomputed from it, so the next step starts at
				// the target.
				if (this.mCurFrame > this.mTargetFrame)
				{
					this.moveTime -= _deltaTime;
					this.mCurFrame = (int)((long)this.moveTime / 1000f * this.m_framesPerSecond) + this.m_startFrame;
					if (this.mCurFrame < this.mTargetFrame)
					{
						this.mCurFrame = this.mTargetFrame;
						if (this.m_framesPerSecond != 0f)
						{
							this.moveTime = (int)((this.mCurFrame - this.m_startFrame) * 1000 / this.m_framesPerSecond);
						}
					}
				}
				else if (this.mCurFrame < this.mTargetFrame)
				{
					this.moveTime += _deltaTime;
					this.mCurFrame = (int)((long)this.moveTime / 1000f * this.m_framesPerSecond) + this.m_startFrame;
					if (this.mCurFrame > this.mTargetFrame)
					{
						this.mCurFrame = this.mTargetFrame;
						if (this.m_framesPerSecond != 0f)
						{
							this.moveTime = (int)((this.mCurFrame - this.m_startFrame) * 1000 / this.m_framesPerSecond);
						}
					}
				}
				this.SetFrame(this.mCurFrame);
				return;
			}
			this.moveTime += _deltaTime;
			// Elapsed time becomes a frame count from the start. With start 0, end 4, 15 frames
			// per second and moveTime 400, the index is 6; it wraps to 6 % 5 = 1 when cycling, or
			// is held at 4 when not.
			int _frameIndex = (int)((long)this.moveTime / 1000f * this.m_framesPerSecond) + this.m_startFrame;
			if (this.m_cycle)
			{
				_frameIndex = _frameIndex % (this.m_endFrame - this.m_startFrame + 1) + this.m_startFrame;
			}
			else if (_frameIndex > this.m_endFrame)
			{
				_frameIndex = this.m_endFrame;
			}
			this.SetFrame(_frameIndex);
		}

		public void SetView(int _imageType, float _size, float _speed)
		{
			this.mImageType = _imageType;
			// The config supplies the colour, and speed falls back to 5.5 when not positive. The
			// forced SetSpeedDirect then re-picks the direction's sequence with the new speed and
			// size.
			ViewConfig _viewConfig = ConfigManager.instance.GetConfigByKey<ViewConfig>(ConfigIndex.View, this.mImageType);
			if (_viewConfig == null)
			{
				Debug.LogError("Type不存在:" + _imageType);
			}
			this.SetColor(_viewConfig.Color);
			this.mSpeed = _speed;
			if (this.mSpeed <= 0f)
			{
				this.mSpeed = 5.5f;
			}
			this.mSize = _size;
			this.SetSpeedDirect(this.mCurDirect, true);
		}

		public void SetView(int _imageType, float _size, float _speed, Color _color)
		{
			this.SetView(_imageType, _size, _speed);
			// White keeps the config's colour.
			if (_color != Color.white)
			{
				this.SetColor(_color);
			}
		}

		protected override void OnLoadedTexture(ResourceProxy _resourceProxy)
		{
			// A null proxy is accepted. A proxy whose path differs from the current mUrl came from
			// an older request and is ignored.
			if (_resourceProxy == null || !(_resourceProxy.GetResPath() != base.mUrl))
			{
				SequenceConfig _cfg = this.mGroup.cfg;
				this.SetSize(this.mSize);
				this.SetTile(_cfg.titleX, _cfg.titleY);
				this.SetFace(_cfg.face);
				// An explicit tile size replaces the grid fractions only when both width and
				// height are non-zero.
				if ((0f != _cfg.width) && (0f != _cfg.height))
				{
					this.SetTitleSize(_cfg.width, _cfg.height);
				}
				this.SetHeightScale(1f / _cfg.heightScale);
				this.PlayAnimation(_cfg.action[0], _cfg.action[1], this.mGroup.framesPerSecond, this.mGroup.cycle);
				this.m_curFrame = -1;
				base.OnLoadedTexture(_resourceProxy);
			}
		}

		public void SetSpeedDirect(Direct _direct, bool force = false)
		{
			// An unchanged direction returns early unless force is set; any direction other than
			// the four moving ones uses the idle sequence.
			if (!force && this.mCurDirect == _direct)
				return;
			this.mCurDirect = _direct;
			ViewConfig _viewConfig = ConfigManager.instance.GetConfigByKey<ViewConfig>(ConfigIndex.View, this.mImageType);
			int _sequenceId = _viewConfig.Idle;
			switch (this.mCurDirect)
			{
			case Direct.Left:
				_sequenceId = _viewConfig.GoLeft;
				break;
			case Direct.Right:
				_sequenceId = _viewConfig.GoRight;
				break;
			case Direct.Up:
				_sequenceId = _viewConfig.GoUp;
				break;
			case Direct.Down:
				_sequenceId = _viewConfig.GoDown;
				break;
			default:
				_sequenceId = _viewConfig.Idle;
				break;
			}
			this.SetSequence(_sequenceId);
		}

		private void SetSequence(int _sequenceId)
		{
			SequenceConfig _sequenceConfig = ConfigManager.instance.GetConfigByKey<SequenceConfig>(ConfigIndex.Sequence, _sequenceId);
			// The rate grows with speed and shrinks with size: speed 5.5, a frame value of 10 and
			// size 1 give 5.5*10/1*0.8 = 44 frames per second.
			this.PlayAnimation(new SpriteAnimationGroup
			{
				cfg = _sequenceConfig,
				cycle = true,
				framesPerSecond = this.mSpeed * _sequenceConfig.frame / this.mSize * 0.8f
			});
		}

		public void SetSpeedDirect(float _angle)
		{
			float _direct = Mathf.Sin(_angle);
			// Maps sin(angle) across the frame range in reverse. With start 0 and end 10, sin 1
			// gives frame 0, sin 0 gives 5 and sin -1 gives 10; SetTargetFrame then clamps the
			// result.
			this.SetTargetFrame(this.m_endFrame - (int)(_direct * (this.m_endFrame - this.m_startFrame) / 2f + (this.m_endFrame + this.m_startFrame) / 2f));
		}

		public void Shine()
		{
			this.mBright = 2f;
		}

		public void SetReloadState(bool _state)
		{
		}

		public override void SetTexture(string _imagePath)
		{
			if (string.IsNullOrEmpty(_imagePath))
				return;
			// Paths are taken relative to LocalResource/Image/; empty or null paths load nothing.
			_imagePath = "LocalResource/Image/" + _imagePath;
			base.SetTexture(_imagePath);
		}

		private int m_startFrame;
		private int m_endFrame;
		private float m_width;
		private float m_height;
		private int m_tileNumX = 5;
		private int m_tileNumY = 4;
		private float m_framesPerSecond = 15f;
		private int m_totalFrame;
		private int m_curFrame = -1;
		private bool m_stop;
		private bool m_cycle = true;
		private int moveTime;
		private int mTargetFrame;
		private bool mMoveByTargetFrame;
		private int mCurFrame;
		private SpriteAnimationGroup mGroup;
		private int mImageType;
		private float mSize;
		private float mSpeed;
		private Direct mCurDirect;
		private float mBright;
	}
}

/// <summary>
/// Describes a playback request for AbsSequenceView.PlayAnimation: which sequence config to show,
/// at what frame rate, and whether to loop.
/// </summary>
public class SpriteAnimationGroup
{

	public lib.exportConfig.SequenceConfig cfg;

	public float framesPerSecond = 15f;

	public bool cycle = true;
}

namespace Lib.Role
{
	using System;

	public class EnemyView1 : AbsSequenceView
	{
	}
}

namespace Lib.Role
{
	using Assets.Lib.resource;
	using lib.callback;
	using lib.config;
	using lib.exportConfig;
	using lib.resource;
	using lib.singleton;
	using lib.utils;
	using lib.view;
	using System.Collections.Generic;
	using UnityEngine;
	using WELDAREX.UI.Component.Data;

	public class PlayerViewWithModel : IRoleView, WELDAREX.UI.Component.Data.ITick, WELDAREX.UI.Component.Data.INatureAnimation, WELDAREX.UI.Component.Data.ILogicItem, WELDAREX.UI.Component.Data.IDisplayItem
	{
		public PlayerViewWithModel(Transform _container = null)
		{
			this.mTempTransform = new TempTransform();
			this.mContainer = _container;
			// The prefab load starts at once. Until OnLoadPrefab runs, the setters only store
			// their values.
			ResourceManager.instance.GetResourceForPrefab("NewPrefab/player/JunGuan_01", new Callback<ResourceProxy>(this.OnLoadPrefab));
		}

		private void OnLoadPrefab(ResourceProxy _proxy)
		{
			if (this.mDestroyed)
			{
				return;
			}
			this.mObj = _proxy.GetGameObject();
			if (null == this.mContainer)
			{
				LayerManager.instance.AddItemToLayer(this.mObj, Layer.Container3D, true);
			}
			else
			{
				LayerManager.instance.AddItemToParent(this.mObj, this.mContainer, true);
			}
			// Child objects are found by fixed paths inside the prefab. The three weapon models
			// are kept in the order SetWeapon indexes them.
			this.mRealItem = this.mObj.transform.FindChild("RotateItem/JunGuan_01").gameObject;
			this.mObjPifeng = this.mObj.transform.FindChild("RotateItem/JunGuan_01/Pifeng_001").gameObject;
			this.mPifengRenderer = this.mObjPifeng.GetComponent<SkinnedMeshRenderer>();
			GameObject _obj_weapon = this.mRealItem.transform.FindChild("Zhongxindian/Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand/Wuqi_bone").gameObject;
			this.mWeaponList = new List<GameObject>();
			this.mWeaponList.Add(_obj_weapon.transform.FindChild("Wuqi_chongfengqiang").gameObject);
			this.mWeaponList.Add(_obj_weapon.transform.FindChild("Wuqi_sandanqiang").gameObject);
			this.mWeaponList.Add(_obj_weapon.transform.FindChild("Wuqi_jujiqiang").gameObject);
			this.mAnimator = this.mRealItem.GetComponent<Animator>();
			// Replays the values stored before the load so they take effect on the new object.
			this.SetSpeed(this.mSpeed);
			this.SetWeapon(this.mCurWeapon);
			this.SetPifeng(this.mPifengId);
			this.mController = this.mAnimator.runtimeAnimatorController;
			this.mTempTransform.SetGameObject(this.mObj);
		}

		public void OnNatureFrame(int _deltaTime)
		{
		}

		public void OnLogicFrame(int _deltaTime)
		{
		}

		public void OnDisplayFrame(int _deltaTime)
		{
		}

		public void PlayAnimation(SpriteAnimationGroup _group)
		{
		}

		public void SetWeapon(int _weapon)
		{
			this.mCurWeapon = _weapon;
			if (this.mWeaponList != null)
			{
				// Ids 1 and 2 both show the first weapon, 3 the second and 4 the third. Any other
				// id leaves the weapons as they are.
				switch (this.mCurWeapon)
				{
				case 1:
					this.mWeaponList[0].SetActive(true);
					this.mWeaponList[1].SetActive(false);
					this.mWeaponList[2].SetActive(false);
					break;
				case 2:
					this.mWeaponList[0].SetActive(true);
					this.mWeaponList[1].SetActive(false);
					this.mWeaponList[2].SetActive(false);
					break;
				case 3:
					this.mWeaponList[0].SetActive(false);
					this.mWeaponList[1].SetActive(true);
					this.mWeaponList[2].SetActive(false);
					break;
				case 4:
					this.mWeaponList[0].SetActive(false);
					this.mWeaponList[1].SetActive(false);
					this.mWeaponList[2].SetActive(true);
					break;
				}
			}
		}

		public void SetPifeng(int _pifengId)
		{
			this.mPifengId = _pifengId;
			if (this.mObjPifeng != null)
			{
				if(_pifengId <= 0)
				{
					this.mObjPifeng.SetActive(false);
				}
				else
				{
					// The Pifeng object stays hidden until OnGetPifengMaterial receives a non-null
					// material. An unknown item id or an empty param leaves it hidden.
					this.mObjPifeng.SetActive(false);
					ItemConfig _itemConfig = ConfigManager.instance.GetConfigByKey<ItemConfig>(ConfigIndex.Item, _pifengId);
					if (null != _itemConfig)
					{
						if (!string.IsNullOrEmpty(_itemConfig.param))
						{
							ResourceManager.instance.GetResourceForMaterial(_itemConfig.param, new Callback<ResourceProxy>(this.OnGetPifengMaterial));
						}
					}
				}
			}
		}

		private void OnGetPifengMaterial(ResourceProxy _proxy)
		{
			this.mPifengRenderer.material = _proxy.GetMaterial();
			if (this.mPifengRenderer.material != null)
			{
				this.mObjPifeng.SetActive(true);
			}
		}

		public void Destroy()
		{
			this.mDestroyed = true;
			if (this.mObj != null)
			{
				UnityEngine.Object.Destroy(this.mObj);
				this.mObj = null;
			}
		}

		public void Stop()
		{
		}

		public void Resume()
		{
		}

		public void Show()
		{
			this.SetVisible(true);
		}

		public void Hide()
		{
			this.SetVisible(false);
		}

		public bool visible
		{
			get
			{
				return this.mVisible;
			}
		}

		private void SetVisible(bool _vis)
		{
			this.mVisible = _vis;
			if (this.mObj != null)
			{
				// Visibility is done by position: SetPosition reapplies the stored position with
				// or without a 1000-unit upward offset.
				this.SetPosition(this.mTempTransform.localPosition);
			}
		}

		private void SetSpeed(float _speed)
		{
			this.mSpeed = _speed;
			if (this.mAnimator != null)
			{
				if (this.mSpeed <= 0f)
				{
					this.mSpeed = 5.5f;
				}
				// Animator speed is 0.7 at the base speed 5.5, and 11 gives 1.4. Non-positive
				// speeds are replaced by 5.5, but only once the animator exists.
				this.mAnimator.speed = this.mSpeed / 5.5f * 0.7f;
			}
		}

		public void SetView(int _imageType, float _size, float _speed)
		{
			this.SetSpeed(_speed);
		}

		public void SetView(int _imageType, float _size, float _speed, Color _color)
		{
			this.SetSpeed(_speed);
		}

		public void SetPosition(Vector3 _pos)
		{
			this.mTempTransform.localPosition = _pos;
			if (this.mObj != null)
			{
				// mTempTransform keeps the position without the hiding offset, and the position
				// getter returns it.
				this.mObj.transform.localPosition = _pos + (this.mVisible ? Vector3.zero : new Vector3(0f, 1000f, 0f));
			}
		}

		public void SetScale(float _scale)
		{
			this.mTempTransform.localScale = new Vector3(_scale, _scale, _scale);
			if (this.mObj != null)
			{
				this.mObj.transform.localScale = new Vector3(_scale, _scale, _scale);
			}
		}

		public void SetEulerAngles(Vector3 _angle)
		{
			this.mTempTransform.eulerAngles = _angle;
			if (this.mObj != null)
			{
				this.mObj.transform.eulerAngles = _angle;
			}
		}

		public Vector3 position
		{
			get
			{
				return this.mTempTransform.localPosition;
			}
		}

		public string name
		{
			get
			{
				if (this.mObj != null)
				{
					return this.mObj.name;
				}
				return "";
			}
			set
			{
				if (this.mObj != null)
				{
					this.mObj.name = value;
				}
			}
		}

		public Transform transform
		{
			get
			{
				if (this.mObj != null)
				{
					return this.mObj.transform;
				}
				return null;
			}
		}

		public void SetSpeedDirect(Direct _direct, bool _force = false)
		{
			if (this.mAnimator == null)
				return;
			// The Direct integer is set on every call, while a turn trigger fires only when the
			// direction changes.
			this.mAnimator.SetInteger("Direct", (int)_direct);
			if (this.mPreDirect != _direct)
			{
				this.mPreDirect = _direct;
				switch (this.mPreDirect)
				{
				case Direct.Up:
					this.mAnimator.SetTrigger("TurnFront");
					break;
				case Direct.Down:
					this.mAnimator.SetTrigger("TurnBack");
					break;
				case Direct.Left:
					this.mAnimator.SetTrigger("TurnLeft");
					break;
				case Direct.Right:
					this.mAnimator.SetTrigger("TurnRight");
					break;
				}
			}
		}

		public void SetReloadState(bool _value)
		{
			if (this.mAnimator != null)
			{
				this.mAnimator.SetBool("Reload", _value);
			}
		}

		public void SetSpeedDirect(float _angle)
		{
			// A new direction is picked only once the angle leaves the range of the current one,
			// as DirectCheck judges it.
			if (!DirectCheck.CheckInDirect(_angle, this.mPreDirect))
			{
				this.SetSpeedDirect(DirectCheck.CheckDirect(_angle));
			}
		}

		public void OnDisplayFrameEnd()
		{
		}

		public void Shine()
		{
		}

		private RuntimeAnimatorController mController;

		private Animator mAnimator;

		private GameObject mObj;

		private GameObject mRealItem;

		private GameObject mObjPifeng;

		private List<GameObject> mWeaponList;

		private TempTransform mTempTransform;

		private Direct mPreDirect;

		private bool mDestroyed;

		private int mCurWeapon;

		private Renderer mPifengRenderer;

		private int mPifengId;

		private Transform mContainer;

		private bool mVisible = true;

		private float mSpeed = 5.5f;
	}
}
