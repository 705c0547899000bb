/*
 * Represents one dropped pickup. It flies from a spawn point to a rest point, waits to be claimed,
 * then homes in on the claiming player and hands its reward over. Logic and display run as two
 * separate tracks. OnLogicFrame moves mPosition with mProgress and counts down mData.lifeTime, and
 * it decides pickup and expiry. OnNatureFrame moves mViewPosition with mViewProgress, counts down
 * mData.lifeTimeDisplay and drives the IDropItemView chosen in the constructor. AddToPlayer
 * switches both tracks into homing mode, and Destroy ends the item on either expiry or delivery.
 */
using UnityEngine;
using lib.singleton;
using Lib.Fight.Data;
using Lib.Role;
using lib.Manager;
using lib.utils;
using WELDAREX.UI.Component.Data;
using Lib.Define;
using Assets.Lib.Fight.Data;
using Assets.Scripts.Scene;
using Assets.Scripts.UI.Game.PlayerPoint;
using Assets.Lib.Fight.Manager;

namespace Assets.Lib.Fight.Effect
{
    public class DropItem :IGameItem, INatureAnimation,ILogicItem
    {
        
        private int mId;
        private AbsDropItemData mData;
        private Vector3 mPosition;
        /// <summary>
        /// Start of the spawn flight; mDestPos is its end, and the position property reports
        /// mDestPos rather than the current point.
        /// </summary>
        Vector3 mOrigionPos;
        Vector3 mDestPos;
        /// <summary>
        /// Elapsed spawn time in milliseconds on the display track; mProgress is the logic-track
        /// counterpart, and both stop at MoveTime.
        /// </summary>
        int mViewProgress;
        int mProgress;
        /// <summary>
        /// Spawn flight length in milliseconds, shared by both tracks.
        /// </summary>
        int MoveTime = 200;

        private IDropItemView mItemView;
    	public bool mDestroyed=false;
        private Color mColor;
        Player mTargetPlayer = null;
        BattlePlayerData mTargetBattlePlayer;
        /// <summary>
        /// Used both as the idle tilt range in degrees and as the homing speed in units per second.
        /// </summary>
        const float MOVE_ANGLE = 30;
		const float SCALE_START = 1;
		const float SCALE_END = 1;
		Vector3 mViewPosition;
		float mScale=1;
        public MapGrid grid;

        /// <summary>
        /// Claimable only after the logic-track spawn flight has finished and while no player has
        /// been assigned; the player id does not affect the result.
        /// </summary>
        public bool CanGetByPlayer(int _playerId)
        {
            if (mProgress < MoveTime||mTargetPlayer!=null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// A non-empty icon selects the sprite view, otherwise a prefab view is loaded by name. The
        /// view starts at the zero vector with scale 1 until SetPosition is called.
        /// </summary>
        public DropItem(AbsDropItemData _data)
        {
            mData = _data;
            
            if (!string.IsNullOrEmpty(mData.icon))
            {
                mItemView = new DropItemImage(mData.icon,_data.hasBg);
            }
            else
            {
                mItemView = new DropItemPrefab(mData.prefab);
            }
            SetColor(NameUtils.GetTitleColor(3));
            SetViewPosition(mViewPosition);
            SetViewScale(mScale);
            if (_data is DropItemCrown)
            {
                PlayerPointManager.instance.ShowCrownPoint(this);
            }
        }

        public int id
        {
            get
            {
                return mId;
            }
            set
            {
                mId = value;
            }
        }

        public AbsDropItemData data
        {
            get
            {
				return mData;
            }
        }
        public void SetColor(Color _color)
        {
			mColor = _color;
            mItemView.SetColor(_color);
        }

        /// <summary>
        /// Only records the target, after which CanGetByPlayer returns false; the reward is handed
        /// over later by OnLogicFrame once the item reaches the player.
        /// </summary>
        public void AddToPlayer(BattlePlayerData _player)
    	{
    		mTargetBattlePlayer = _player;
            mTargetPlayer = PlayerManager.instance.GetPlayer(_player.id); 
    	}
    	private void RealAddToPlayer()
    	{
    		mData.OnAddToPlayer(mTargetBattlePlayer);
    	}

        /// <summary>
        /// Resets the logic position to the origin and runs a zero-length display frame so the view
        /// appears at once: with mViewProgress 0 the percent is 0, so the view sits at the origin
        /// at scale 0.5.
        /// </summary>
        public void SetPosition(Vector3 _origionPos, Vector3 _destPos)
        {
            mOrigionPos = _origionPos;
            mDestPos = _destPos;
            mPosition = mOrigionPos;
            OnNatureFrame(0);

        }
        public Vector3 position
        {
            get
            {
                return mDestPos;
            }
        }
        /// <summary>
        /// Guarded by mDestroyed, so the item is unregistered and its view released only once even
        /// if expiry and delivery both reach here.
        /// </summary>
        public void Destroy()
        {
            if (mDestroyed)
            {
                return;
            }
            mDestroyed = true;
            DropItemManager.instance.RemoveDropItem(this);
            mItemView.Destroy();
        }

        public void OnNatureFrame(int _deltaTime)
        {
            // Homing on the display track: the view chases the player's current position at
            // MOVE_ANGLE units per second, re-aimed each frame. At 16 ms the step is 30 * 0.016 =
            // 0.48 units; when less distance than that remains, the method returns before moving
            // and also skips the view's own frame update.
            if(mTargetPlayer!=null)
            {
                Vector3 _playerTargetPos=mTargetPlayer.position;
                Vector3 _moveDelta = MOVE_ANGLE * (_playerTargetPos - mViewPosition).normalized;
                if (Vector3.Distance(_playerTargetPos, mViewPosition) < (_moveDelta * _deltaTime / 1000f).magnitude)
                {
                    return;
                }
                Vector3 _newPos = mViewPosition+_moveDelta * _deltaTime / 1000f;
                SetViewPosition(_newPos);
            }
            else
            {
                float _scale = SCALE_START;
                // Spawn flight: the scale grows from 0.5 to 1 while the view slides from origin to
                // destination. With 50 ms frames, after two frames the progress is 100, the
                // percent 0.5, the scale 0.75 and the view halfway.
                if (mViewProgress < MoveTime)
                {
                    mViewProgress += _deltaTime;
                    if (mViewProgress > MoveTime)
                    {
                        mViewProgress = MoveTime;
                    }
                    float _percent = mViewProgress * 1f / MoveTime;
                    _scale = _percent * 0.5f + 0.5f;
                    SetViewScale(_scale);
                    Vector3 _temp = mOrigionPos + ((mDestPos - mOrigionPos) * _percent);
                    SetViewPosition(_temp);
                }
                mData.lifeTimeDisplay -= _deltaTime;
                // For a positive lifeTimeDisplay, |_sin| goes 0.5 to 0 to 0.5 over each 2000 ms,
                // giving a tilt between -10 and -25 degrees; at 3500 the remainder 1500 gives _sin
                // -0.25 and an angle of -17.5.
                float _sin = 0.5f - mData.lifeTimeDisplay % 2000 / 2000f;
                float _angles = -10f - Mathf.Abs(_sin) * MOVE_ANGLE;
                mItemView.SetEulerAngles(new Vector3(0, 0, _angles));
                // SCALE_END equals SCALE_START, so this factor is 1 and the scale stays _scale.
                SetViewScale(_scale * (Mathf.Abs(_sin) * (SCALE_END - SCALE_START) * 2 + 1));
                // Blink in the last 5 seconds: alpha swings between 1 and 0.5 with a 600 ms
                // period, e.g. 4800 gives 1 and 4500 gives 0.5.
                if (mData.lifeTimeDisplay < 5000)
                {
                    mItemView.SetAlpha(Mathf.Abs(300 - (mData.lifeTimeDisplay % 600)) / 300f * 0.5f + 0.5f);
                }
                // In the last second the view shrinks linearly to nothing, e.g. 400 ms left gives
                // a scale factor of 0.4, and zero or less gives 0.
                if (mData.lifeTimeDisplay < 1000)
                {
                    float _lifeScale;
                    if(mData.lifeTimeDisplay<=0)
                    {
                        _lifeScale =0;
                    }
                    else
                    {
                        _lifeScale = mData.lifeTimeDisplay / 1000f;
                    }
					SetViewScale(_scale * _lifeScale);
                }
            }
            
            mItemView.OnNatureFrame(_deltaTime);
        }
        void SetViewPosition(Vector3 _position)
        {
            mViewPosition = _position;
            mItemView.SetPosition(_position);
        }
        void SetViewScale(float _scale)
        {
            mScale = _scale;
            mItemView.SetScale(_scale);
        }

		public void OnLogicFrame(int _deltaTime)
        {
            // Homing on the logic track, aimed at the player's current position each frame.
            if (mTargetPlayer != null)
            {
                Vector3 _playerTargetPos = mTargetPlayer.position;
                Vector3 _moveDelta = MOVE_ANGLE * (_playerTargetPos - mPosition).normalized;
                // Once the remaining distance is no more than one frame's step, the reward is
                // granted. RealAddToPlayer must run before Destroy.
                if (Vector3.Distance(_playerTargetPos, mPosition) <= MOVE_ANGLE * _deltaTime / 1000f)
                {
                    RealAddToPlayer();
                    Destroy();
                    return;
                }
                mPosition+=_moveDelta * _deltaTime / 1000f;
            }
            else
            {
                // Same spawn interpolation as the display track but on mProgress, so claimability
                // follows the logic track rather than the view.
                if (mProgress < MoveTime)
                {
                    mProgress += _deltaTime;
                    if (mProgress > MoveTime)
                    {
                        mProgress = MoveTime;
                    }
                    float _percent = mProgress * 1f / MoveTime;
                    mPosition = mOrigionPos + ((mDestPos - mOrigionPos) * _percent);
                }
                // Only a value strictly below zero expires the item, so a lifeTime of exactly 0
                // lasts one more frame.
                mData.lifeTime -= _deltaTime;
                if (mData.lifeTime < 0)
                {
                    Destroy();
                }
            }
		}
        public void OnDisplayFrame(int _deltaTime)
        {      
        }
        public void OnDisplayFrameEnd()
        {
            
        }
    }
}
