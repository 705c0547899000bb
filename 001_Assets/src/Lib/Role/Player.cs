/*
 * Binds one battle participant's logic state (BattlePlayerData) to its on-screen pieces: the model
 * view, team halo, shadow circle, and the name and HP widgets above and below it. The constructor
 * registers the logic and display move data with MoveManager and attaches buff, pickup, shooting
 * and skill actions, plus an optional AI. It starts the player dead and hidden, so it has to be
 * relived before it appears. OnLogicFrame advances the death timers and reports the position to
 * the map grid. OnNatureFrame copies display position and facing to the views, drives the aim
 * line, and picks the avatar. Die and Relive set up the death and revival state, and RealRelive is
 * the separate step that makes the player visible again.
 */
using System;
using UnityEngine;
using Assets.Lib.Fight.Data;
using lib;
using Lib.Define;
using Assets.Scripts.Data;
using Assets.Scripts.Scene;
using lib.singleton;
using lib.config;
using lib.exportConfig;
using lib.utils;
using lib.Manager;
using lib.Data;

using Assets.Scripts.UI.Login;
using Assets.Scripts.UI.RoleData;
using Assets.Lib.Fight.Manager;
using Assets.Lib.Fight.Data.Player.Buff;
using Assets.Lib.Fight.GameItem.Role;
using Lib.AfterEffect;
using Assets.Scripts.UI.Game;
using Assets.Scripts.Map;
using Assets.Scripts.UI;
using Lib.Fight.action;
using Assets.Scripts.UI.Game.AimPoint;
using Assets.Scripts.UI.Dead;
using Assets.Scripts.Game;
using Assets.Lib.Fight.Action;

namespace Lib.Role
{
	public class Player : AbsRole
	{
		/// <summary>
		/// Battle state for this player; the constructor also assigns it to the base `data`, so
		/// both names refer to the same object, and the id property reads and writes its `id`.
		/// </summary>
		private BattlePlayerData mData;
        /// <summary>
        /// Per-id record from PlayerDataManager holding name, rank, team, experience and shooting
        /// client mode; the constructor links mData to it through SetBattleData.
        /// </summary>
        private PlayerData mPlayerData;
        private ShadowCircle mShadowCircle;
        
        private TeamHalo m_teamHalo;
        private Assets.Scripts.UI.Game.PlayerItemDown _mPlayerItemDown;
        private Assets.Scripts.UI.Game.PlayerItemUp _mPlayerItemUp;
        /// <summary>
        /// True only when the id equals the logged-in player id; it gates the aim line, the dead
        /// UI, gear checks and the grey screen effect.
        /// </summary>
        private bool mIsSelf;
        private Color mTeamColor;
        /// <summary>
        /// One-shot flags for the death sequence. The constructor sets them true so the player,
        /// which starts dead, never triggers go-back or the dead UI; Die clears them so each fires
        /// once per death.
        /// </summary>
        private bool mHasAddGoBackItem;
        private bool mHasOpenDeadUI;

        private int mFlyTime = 500;
        private int mOpenDeadTime;
        /// <summary>
        /// Speed used for the last weapon-driven SetView; it is compared after truncating to int,
        /// so a change from 5.5 to 5.9 does not rebuild the view.
        /// </summary>
        private float mPreSpeed;
        /// <summary>
        /// Last view type applied. It is reset to None while hidden, so the next visible frame
        /// re-applies the Normal or Crown range, scale and boss image.
        /// </summary>
        private PlayerViewType mPreViewType;
        private bool mPlayAnimation;

        public bool isSelf
        {
            get
            {
                return mIsSelf;
            }
            set
            {
                mIsSelf = value;
            }
        }
        /// <summary>
        /// Avatar view id currently applied, compared against the weapon config's view to avoid
        /// calling SetView every frame.
        /// </summary>
        private int mCurAvatar = -1;
        /// <summary>
        /// Milliseconds left before the current emotion is stopped. Starting at 2000 means
        /// StopEmotion runs about two seconds after creation even without SetEmotion.
        /// </summary>
        private int mEmotionTime = 2000;

        /// <summary>
        /// Kill reward: the experience GlobalDefine assigns to this player's rank.
        /// </summary>
        public override int reward
        {
            get
            {
                return GlobalDefine.GetExpByRank(mPlayerData.rank);
            }
        }

        public Player(int _id, IAction<BattlePlayerData> _AI = null, int _aiDifficult = 1, int _exp = 0)
        {
            curType = RoleType.Player;
            mData = new BattlePlayerData();
            mData.AIDifficult = _aiDifficult;
			data = mData;

            // mData must already exist here, because the id setter writes into mData.id.
            id = _id;

            if (id == Singleton<LoginDataManager>.instance.playerId)
            {
                isSelf = true;
            }

            mData.logicMoveData.isSelf = isSelf;
            mData.displayMoveData.isSelf = isSelf;

            // GetOrAddPlayer creates the record if this id has none, so mPlayerData is never left
            // unset.
            mPlayerData = Singleton<PlayerDataManager>.instance.GetOrAddPlayer(id);


            mPlayerData.SetBattleData(mData);
            
            // Speed is set before SetView below, which reads mData.speed.
            data.speed = 5.5f;

            mData.logicMoveData.walkAction.hasRange = true;

            // Registers the logic and display move data as a pair; Destroy removes the same pair.
            Singleton<MoveManager>.instance.AddMoveData(mData.logicMoveData, mData.displayMoveData);

            mCurAvatar = 1;
            m_avatar = new PlayerViewWithModel(null);
            m_avatar.SetView(1, mData.size, mData.speed);

            // The halo comes from ObjectPool and goes back there in Destroy instead of being
            // destroyed.
            m_teamHalo = ObjectPool.GetObject<TeamHalo>();
            m_teamHalo.SetColor(Color.green);
            m_teamHalo.SetSize(mData.size);

            _mPlayerItemDown = new Assets.Scripts.UI.Game.PlayerItemDown();
            _mPlayerItemUp = new Assets.Scripts.UI.Game.PlayerItemUp();
            _mPlayerItemUp.SetName(mPlayerData.name);
            _mPlayerItemUp.Display();
            _mPlayerItemUp.SetAimlineVisible(isSelf);

            // The buff, pickup, shooting and skill actions are each given the battle data they
            // work on, then added in this order.
            ActionDealBuff buffAction = new ActionDealBuff();
            buffAction.SetData(mData.buffData);

            ActionGetDropItem getDropAction = new ActionGetDropItem();
            getDropAction.SetData(mData);

            EmitterAction shootAction = new EmitterAction();
            shootAction.SetData(mData);
            
            ActionUseSkill useSkill = new ActionUseSkill();
            useSkill.SetData(mData);

            AddAction(buffAction);
            AddAction(getDropAction);
            AddAction(shootAction);
            AddAction(useSkill);

            // For an AI player, experience is randomised from 30% of _exp up to _exp + 200. With
            // _exp 1000 that range is 300 to 1200, and Exp 600 then sets weapon skills 1 to 4 to
            // 30 each.
            if (_AI != null)
            {
                _AI.SetData(mData);
                AddAction(_AI);
				mPlayerData.Exp = RandomUtils.Range((int)(_exp * 0.3), _exp+200);

                mPlayerData.SetWeaponSkill(1, mPlayerData.Exp / 20);
                mPlayerData.SetWeaponSkill(2, mPlayerData.Exp / 20);
                mPlayerData.SetWeaponSkill(3, mPlayerData.Exp / 20);
                mPlayerData.SetWeaponSkill(4, mPlayerData.Exp / 20);
            }
            

            Singleton<PlayerDataManager>.instance.SetScore(id, 0);

            // The player starts dead with both countdowns already at 2000 ms, so the next logic
            // frame passes the 2000 check and keeps it invisible. Hp 0 lets the first Relive pass
            // its HP guard.
            mData.deadCountDown = 2000;
            mData.deadCountDownDisplay = 2000;
            mData.isDead = true;
            Hp = 0;

            mHasAddGoBackItem = true;
            mHasOpenDeadUI = true;

            // Grey HP bar, matching the dead look Die applies; Relive switches it back to white.
            _mPlayerItemDown.SetColor(new Color(0.3f, 0.3f, 0.3f));

            Hide();

            // The shadow circle must exist before ResetSuit and any TeamId assignment, because
            // both write to it.
            mShadowCircle = new ShadowCircle();

            Singleton<MapGridMgr>.instance.PlayerChangePosition(this);

            ResetSuit();
		}

        /// <summary>
        /// Reapplies cosmetic suits from the player record. A type 1 suit id above 0 uses its item
        /// config param as the shadow circle prefab, and anything else clears it with an empty
        /// name. The type 2 value goes to SetPifeng only when the avatar is a PlayerViewWithModel.
        /// </summary>
        public void ResetSuit()
        {
            PlayerData playerData = Singleton<PlayerDataManager>.instance.GetOrAddPlayer(id);
            int suit = playerData.GetSuitByType(1);

            if (suit > 0)
            {
                ItemConfig cfg = Singleton<ConfigManager>.instance.GetConfigByKey<ItemConfig>(ConfigIndex.Item, suit);
                mShadowCircle.SetPrefabName(cfg.param);
            }
            else
            {
                mShadowCircle.SetPrefabName("");
            }

            int pifengId = playerData.GetSuitByType(2);
            if (m_avatar is PlayerViewWithModel)
            {
                (m_avatar as PlayerViewWithModel).SetPifeng(pifengId);
            }

        }

        /// <summary>
        /// Writes the origin, logic and display positions together so both move streams start from
        /// the same point, then tells the map grid about the new cell.
        /// </summary>
        public void SetPosition(Vector3 _pos)
        {
            mData.origionPos = _pos;
            mData.logicMoveData.position = _pos;
            mData.displayMoveData.position = _pos;
            Singleton<MapGridMgr>.instance.PlayerChangePosition(this);
        }

        /// <summary>
        /// Setting the team recolours the halo and shadow circle, choosing the colour by team index
        /// modulo the palette length. For example, team 5 with 4 colours uses index 1.
        /// </summary>
        public int TeamId
        {
            get 
            {
                return mPlayerData.team;
            }
            set
            {
                mPlayerData.team = value;
                mTeamColor = TeamColorDefine.TeamColors[mPlayerData.team % TeamColorDefine.TeamColors.Length];
                mShadowCircle.SetColor(mTeamColor);
                m_teamHalo.SetColor(mTeamColor);
            }
        }

		public Transform GetTransfrom()
		{
			return m_avatar.transform;
		}

        /// <summary>
        /// Prefers the upper widget's transform, which is only moved and never rotated with the
        /// facing, unlike the avatar. This makes it a stable anchor for effects such as healing.
        /// </summary>
        public Transform GetUnChangeTransform()
        {
            if (_mPlayerItemUp != null)
            {
                return _mPlayerItemUp.gameObject.transform;
            }
            return m_avatar.transform;
        }

		public BattlePlayerData GetData()
		{
			return mData;
		}
        
		/// <summary>
		/// Clears the knockback vector each logic frame, so Attacked sums it only over hits within
		/// the current frame.
		/// </summary>
		public override void OnLogicFrame(int _deltaTime)
		{
            mLastAttackDirect = Vector3.zero;

            // CheckState runs before reading isDead so the death branch sees the state as updated
            // for this frame.
            mData.CheckState();
            if (mData.isDead)
            {
                // deadCountDown is in milliseconds from Die, which resets it to 0. It gates the
                // go-back item, the dead UI, and forced invisibility after 2000 ms.
                mData.deadCountDown += _deltaTime;

                // mFlyTime matches the 0.5 s death animation, so the player is hidden only after
                // it has played. mOpenDeadTime is 0, so the dead UI opens on the first frame.
                if (mData.deadCountDown > mFlyTime && !mHasAddGoBackItem)
                {
                    mHasAddGoBackItem = true;
                    mData.SetMoveDir(Vector2.zero);
                    Singleton<ReliveAnimationManager>.instance.AddGoBackItem(this);
                    Hide();
                }

                if (mData.deadCountDown > mOpenDeadTime && !mHasOpenDeadUI)
                {
                    mHasOpenDeadUI = true;
                    if (isSelf)
                    {
                        Singleton<DeadUIDataManager>.instance.OpenDeadUI();
                    }
                }

                if (mData.deadCountDown > 2000)
                {
                    mData.Visible = false;
                }
            }

            // The grid position is refreshed every logic frame, dead or alive.
            Singleton<MapGridMgr>.instance.PlayerChangePosition(this);
		}
		
		public override void OnDisplayFrame(int _deltaTime)
		{

		}

        public void SetShoot(  bool _value)
        {
            mData.canShoot = _value;
        }


		/// <summary>
		/// Per-frame presentation: copies display position and facing into every view, updates
		/// widgets, selects the avatar and handles visibility. It reads only display data and
		/// changes no logic state apart from range.
		/// </summary>
		public override void OnNatureFrame(int _deltaTime)
		{
            _mPlayerItemUp.SetName(mPlayerData.GetNameTitle());

			m_avatar.SetPosition(mData.displayMoveData.position);
            // The facing in degrees becomes a rotation about the z axis of the 2D view.
            m_avatar.SetEulerAngles(new Vector3(0, 0, mData.displayMoveData.face));

			m_teamHalo.SetLocationPosition(mData.displayMoveData.position);
			mShadowCircle.SetLocationPosition(mData.displayMoveData.position);

            if (_mPlayerItemDown != null)
            {
                _mPlayerItemDown.SetPosition((Vector2)mData.displayMoveData.position);
            }
            if (_mPlayerItemUp != null)
            {
                _mPlayerItemUp.SetPosition((Vector2)mData.displayMoveData.position);
                _mPlayerItemUp.SetShieldVisible(mData.hasShield);

                if (isSelf)
                {
                    //自动绘制
                    if (mPlayerData.clientMode == ShootClientMode.Auto)
                    {
                        // In automatic mode the aim line is shown unless the player is stopped or
                        // isShowAim is off. It points from the display position to the aim point,
                        // so an offset of (1, 1) gives 45 degrees.
                        if (mData.stop || !mData.isShowAim)
                        {
                            _mPlayerItemUp.SetAimlineVisible(false);
                        }
                        else
                        {
                            _mPlayerItemUp.SetAimlineVisible(true);

                            Vector2 aimPoint = Singleton<AimPointManager>.instance.curPosition;
                            Vector2 direct = aimPoint - (Vector2)mData.displayMoveData.position;

                            float angle = Mathf.Atan2(direct.y, direct.x) / Mathf.PI * 180;
                            _mPlayerItemUp.SetAimlineFace(angle);
                        }


                        // Only the first emitter drives the shooting range circle and reload timer
                        // shown on the widget.
                        if (mData.emitterDataList.Count > 0)
                        {
                            _mPlayerItemUp.SetShootRange(mData.emitterDataList[0].distance);
                            _mPlayerItemUp.SetChangeTime(mData.emitterDataList[0].changeBulletTime);                            
                        }
                    }
                    else
                    {
                        //  手动绘制
                        if (mData.shootOnce && !mData.stop && mData.canShoot)
                        {
                            _mPlayerItemUp.SetAimlineVisible(true);

                            Vector2 aimPoint = Singleton<AimPointManager>.instance.curPosition;
                            Vector2 direct = aimPoint - (Vector2)mData.displayMoveData.position;

                            float angle = Mathf.Atan2(direct.y, direct.x) / Mathf.PI * 180;
                            _mPlayerItemUp.SetAimlineFace(angle);

                        }
                        else
                        {
                            _mPlayerItemUp.SetAimlineVisible(false);
                        }

                        if (mData.emitterDataList.Count > 0)
                        {
                            _mPlayerItemUp.SetShootRange(mData.emitterDataList[0].distance);
                            _mPlayerItemUp.SetChangeTime(mData.emitterDataList[0].changeBulletTime);
                        }
                    }
                }

                if (mData.hasProtectShield)
                {
                    _mPlayerItemUp.SetProtectShieldVisible(true);
                    _mPlayerItemUp.SetProtectShieldFace(mData.displayMoveData.face);
                }
                else
                {
                    _mPlayerItemUp.SetProtectShieldVisible(false);
                }

                // Counts the emotion timer down once and stops the emotion the frame it reaches 0
                // or below; it then stays idle until SetEmotion resets it.
                if (mEmotionTime > 0)
                {
                    mEmotionTime -= _deltaTime;
                    if (mEmotionTime <= 0)
                    {
                        _mPlayerItemUp.StopEmotion();
                    }
                }
            }

            if (isSelf)
            {
                // Only the local player checks map gears, using a circle of the player's current
                // range around the display position.
                Singleton<MapDataMgr>.instance.CheckGearWithCircle((Vector2)mData.displayMoveData.position, mData.range);
            }

            // A dead player's HP bar is left unchanged while the display death timer runs; a live
            // player's bar is refreshed from MaxHP and HP each frame.
            if (mData.isDead)
            {
                mData.deadCountDownDisplay += _deltaTime;

            }
            else
            {
                if (_mPlayerItemDown != null)
                {
                    _mPlayerItemDown.SetTotalHP(mData.MaxHP);
                    _mPlayerItemDown.SetHP(mData.HP);
                }
                
                
            }

            if (mData.Visible)
            {
                _mPlayerItemUp.Show();
                if (_mPlayerItemDown != null)
                {
                    _mPlayerItemDown.Show();
                }
                m_avatar.Show();
                mShadowCircle.Show();
                m_teamHalo.Show();

            }
            else
            {
                // While invisible, every view is hidden and the method returns early, so
                // animation, avatar, reload and weapon updates are skipped.
                _mPlayerItemUp.Hide();
                if (_mPlayerItemDown != null)
                {
                    _mPlayerItemDown.Hide();
                }
                m_avatar.Hide();
                mShadowCircle.Hide();
                m_teamHalo.Hide();

                mPreViewType = PlayerViewType.None;

                return;
            }


            //玩家皮肤
            if (mData.curAnimation != null)
            {
                m_avatar.PlayAnimation(mData.curAnimation);
                mPlayAnimation = true;
            }
            else
            {
                // Crown view is applied once on entering it: avatar 16, range 1.5 × SIZE_SCALE,
                // rescaled widgets and the boss image.
                if (mData.viewType == PlayerViewType.Crown)
                {
                    if (mPreViewType != PlayerViewType.Crown)
                    {
                        mCurAvatar = 16;
                        mData.range = 1.5f * GlobalDefine.SIZE_SCALE;

                        m_avatar.SetView(mCurAvatar, mData.size, mData.speed);

                        _mPlayerItemDown.SetScale(mData.scale);
                        _mPlayerItemUp.SetScale(mData.scale);
                        _mPlayerItemUp.SetBossImage(true);

                        mPreViewType = PlayerViewType.Crown;
                    }
                }
                else
                {
                    // Otherwise the weapon config's view name picks the avatar. SetView runs again
                    // when that avatar differs from the current one, or when the integer part of
                    // the speed changes.
                    WeaponConfig cfg = Singleton<ConfigManager>.instance.GetConfigByKey<WeaponConfig>(ConfigIndex.Weapon, mData.weaponId);

                    if (!string.IsNullOrEmpty(cfg.playerView))
                    {
                        int avatar = ViewDefine.GetDefineByName(cfg.playerView);
                        if (avatar != mCurAvatar || (int)mPreSpeed != (int)mData.speed)
                        {
                            Debug.Log("PlayerView:" + cfg.playerView + "  Avatar:" + avatar);
                            mPreSpeed = mData.speed;
                            mCurAvatar = avatar;
                            m_avatar.SetView(avatar, mData.size, mData.speed);
                        }

                    }

                    // On returning to Normal view, range drops back to 1 × SIZE_SCALE, the boss
                    // image is removed and the movement direction is cleared.
                    if (mPreViewType != PlayerViewType.Normal)
                    {
                        mData.range = 1f * GlobalDefine.SIZE_SCALE;

                        m_avatar.SetView(mCurAvatar, mData.size, mData.speed);

                        _mPlayerItemDown.SetScale(mData.scale);
                        _mPlayerItemUp.SetScale(mData.scale);
                        _mPlayerItemUp.SetBossImage(false);

                        m_avatar.SetSpeedDirect(lib.utils.Direct.None, false);
                        mPreViewType = PlayerViewType.Normal;
                    }

                }

                // When still, no direction is shown. When moving, the view gets the angle between
                // facing and travel: facing 90 while moving along +x gives 90 − 0 = 90.
                if (mData.displayMoveData.speed.magnitude < 0.00001f)
                {
                    m_avatar.SetSpeedDirect(lib.utils.Direct.None, false);
                }
                else
                {
                    float faceTo = mData.displayMoveData.face;
                    float faceUse = Mathf.Atan2(mData.displayMoveData.speed.y, mData.displayMoveData.speed.x) / Mathf.PI * 180;
                    float faceChange = faceTo - faceUse;

                    SetSpeedDirect (faceChange);

                }

            }


            // The avatar shows its reload state while the first emitter's changeBulletTime is
            // above 0, and never when there are no emitters.
            if (mData.emitterDataList.Count > 0)
            {
                int time = mData.emitterDataList[0].changeBulletTime;
                if (time > 0)
                {
                    m_avatar.SetReloadState(true);
                }
                else
                {
                    m_avatar.SetReloadState(false);

                }
            }
            else
            {
                m_avatar.SetReloadState(false);
            }
            m_avatar.OnNatureFrame(_deltaTime);

            if (m_avatar is PlayerViewWithModel)
            {
                (m_avatar as PlayerViewWithModel).SetWeapon(mData.curWeapon);
            }

        }

        /// <summary>
        /// A player whose selected skill is 2 fires it automatically once HP falls to 30% of MaxHP
        /// or below, for example 300 of 1000.
        /// </summary>
        protected override void OnHPChange()
        {
            _mPlayerItemDown.SetHP(mData.HP);

            if(mData.curSkill == 2 && mData.HP <= mData.MaxHP * 0.3f)
            {
                mData.UseSkill = true;
                Debug.LogError("玩家自动使用技能");
            }

            base.OnHPChange();
        }
        
        private void SetSpeedDirect( float _faceChange)
        {
            m_avatar.SetSpeedDirect(_faceChange);
        }

        public void OnKeyDown(int _keyCode)
		{
            mData.OnKeyDown(_keyCode);
		}

		public void OnKeyUp(int _keyCode)
		{
			mData.OnKeyUp(_keyCode);
		}
        public void SetProtectShield(bool _hasShield)
        {
            mData.hasProtectShield = _hasShield;
        }
        /// <summary>
        /// Direction input is ignored while stopped and cancels any SetMoveTo target. When facing
        /// should follow movement and the player is moving, it turns both logic and display facing
        /// to the movement direction.
        /// </summary>
        public void SetMoveDir(float _x, float _y)
        {
            if (mData.stop)
                return;
            
            mData.SetMoveDir(new Vector2(_x, _y));
            mData.logicMoveData.isMoveTo = false;
            mData.CheckState();

            if (CheckChangeToMoveDirect())
            {
                if(mData.logicMoveData.speedValue > 0.0f)
                    OnMouseDown(mData.logicMoveData.speed.x, mData.logicMoveData.speed.y, true);
            }

        }

        /// <summary>
        /// Facing follows movement only in Assign mode when not stopped and unable to shoot. That
        /// holds either outside a single-shot aim or once that aim's timer has run down to 0.
        /// </summary>
        private bool CheckChangeToMoveDirect()
        {
            bool result = false;
            //手动瞄准或者无移动视角改变
            if (!mData.stop && mPlayerData.clientMode == ShootClientMode.Assign)
            {
                if (!mData.canShoot && mData.shootOnce && mData.shootOnceTime <= 0)
                {
                    result = true;
                }
                if (!mData.canShoot && !mData.shootOnce)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Sets the single-shot timer that CheckChangeToMoveDirect waits on before facing can
        /// follow movement again.
        /// </summary>
        public void ShootOnce()
        {
            mData.shootOnceTime = 200;
        }

        /// <summary>
        /// Converts the direction to degrees for the logic facing. For the local player the display
        /// facing is left to OnClientMouseDown unless _changeSelf forces it, as SetMoveDir does.
        /// </summary>
        public void OnMouseDown(float _x, float _y, bool _changeSelf = false)
        {
            if (mData.stop)
                return;

            mData.logicMoveData.faceTo = Mathf.Atan2(_y, _x) / Mathf.PI * 180;
            mData.logicMoveData.face = mData.logicMoveData.faceTo;

            if (!isSelf || _changeSelf)
            {
                mData.displayMoveData.faceTo = mData.logicMoveData.faceTo;
                mData.displayMoveData.face = mData.logicMoveData.faceTo;
            }
        }
        /// <summary>
        /// Targets a point and sets the per-millisecond speed: speed 5.5 becomes 0.0055. A later
        /// SetMoveDir call clears isMoveTo.
        /// </summary>
        public void SetMoveTo(float _x, float _y)
        {
            Vector3 pos = mData.logicMoveData.moveToPos;
            pos.x = _x;
            pos.y = _y;
            pos.z = 0;
            mData.logicMoveData.moveToPos = pos;
            mData.logicMoveData.speedValue = mData.speed / 1000;
            mData.logicMoveData.isMoveTo = true;
        }
        /// <summary>
        /// Turns only the local display facing, and does nothing when stopped or when facing is
        /// following movement.
        /// </summary>
        public void OnClientMouseDown(float _x, float _y)
        {
            if (mData.stop)
                return;

            if (CheckChangeToMoveDirect())
                return;

            mData.displayMoveData.faceTo = Mathf.Atan2(_y, _x) / Mathf.PI * 180;
        }
        public MoveData GetDisplayMoveData()
        {
            return mData.displayMoveData;
        }

		/// <summary>
		/// With StyleDefine.Space equal to 3 the avatar is a sequence view and goes back to
		/// SequencePool; otherwise it is destroyed. The halo and shadow are nulled after release,
		/// then the player is removed from PlayerManager and MoveManager.
		/// </summary>
		public override void Destroy ()
		{
			base.Destroy ();

            if (StyleDefine.Space != 3)
            {
                m_avatar.Destroy();
            }
            else
            {
                SequencePool.RecycleSequence((AbsSequenceView)m_avatar);
            }

            if (m_teamHalo != null)
            {
                ObjectPool.Recycle(m_teamHalo);
                m_teamHalo = null;
            }
            if (mShadowCircle != null)
            {
                mShadowCircle.Destroy();
                mShadowCircle = null;
            }

            _mPlayerItemDown.Destroy();
            _mPlayerItemUp.Destroy();

            lib.singleton.Singleton<PlayerManager>.instance.RemovePlayer(this);
            lib.singleton.Singleton<MoveManager>.instance.RemoveMoveData(mData.logicMoveData, mData.displayMoveData);
		}

		/// <summary>
		/// The id lives in the battle data, so it is shared with anything holding mData.
		/// </summary>
		public sealed override int id 
		{
			get 
			{
				return mData.id;
			}
			protected set 
			{
				mData.id = value;
			}
		}

		/// <summary>
		/// Returns the logic position, which can differ from the display position drawn on screen.
		/// </summary>
		public override Vector3 position 
		{
			get 
			{
				return mData.logicMoveData.position;
			}
		}

        /// <summary>
        /// Healing applies only to a living player and is clamped to MaxHP: 900 + 300 with MaxHP
        /// 1000 gives 1000. The effect is attached to the unrotated widget transform.
        /// </summary>
        public void AddHP(int _add)
        {
            if (Hp > 0)
            {
                Hp += _add;
                if (Hp > mData.MaxHP)
                {
                    Hp = mData.MaxHP;
                }
                _mPlayerItemDown.SetHP(Hp);

                //添加　恢复　特效
                lib.singleton.Singleton<EffectManager>.instance.AddHealEffect(GetUnChangeTransform());
            }
        }

        /// <summary>
        /// 增加材料
        /// </summary>
        public void AddMaterial(int _materialId, int _num)
        {
            // Creates the entry on first gain, then refreshes the game UI to show the new count.
            if (mData.dicMaterial.ContainsKey(_materialId))
            {
                mData.dicMaterial[_materialId] += _num;
            }
            else
            {
                mData.dicMaterial.Add(_materialId, _num);
            }

            Singleton<UIManager>.instance.UpdateUI(UIDefine.GameUI);
        }

        /// <summary>
        /// 购买物品，扣除当前材料
        /// </summary>
        public bool ShopByMaterial(int _materialId, int _num)
        {
            // Deducts only when the material exists and covers the cost; a missing entry or a
            // shortfall returns false and changes nothing.
            if (mData.dicMaterial.ContainsKey(_materialId))
            {
                if (mData.dicMaterial[_materialId] >= _num)
                {
                    mData.dicMaterial[_materialId] -= _num;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Clears the one-shot flags so OnLogicFrame runs the go-back and dead UI steps once for
        /// this death.
        /// </summary>
        public override void Die()
        {
            mHasAddGoBackItem = false;
            mHasOpenDeadUI = false;

            int money = mData.GetMaterial(1);
            // When killed by a player, a third of material 1 (integer division) is taken: with 10,
            // 3 are removed. They go to the killer and spawn one experience point each only if
            // PlayerManager finds the killer, but they are removed from this player either way.
            if (lastAttackType == RoleType.Player)
            {
                int removeMoney = money / 3;

                Player player = Singleton<PlayerManager>.instance.GetPlayer(lastKillId);
                if (player != null)
                {
                    player.AddMaterial(1, removeMoney);
                }

                mData.RemoveMaterial(1, removeMoney);

                for (int i = 0; player != null && i < removeMoney; i++)
                {
                    Singleton<ExpPointManager>.instance.AddExpPoint(position, lastKillId);
                }
            }

            _mPlayerItemDown.SetColor(new Color(0.3f, 0.3f, 0.3f));
            mData.isDead = true;
            // Both death timers restart from 0 for OnLogicFrame and OnNatureFrame.
            mData.deadCountDown = 0;
            mData.deadCountDownDisplay = 0;

            // Upgrades, buffs and the weapon are reset so nothing carries over into the next life.
            mData.upgradeList.Clear();
            mData.buffData.ClearAllBuff();
            mData.ResetWeapon();

            if (mData.id == Singleton<LoginDataManager>.instance.playerId)
            {
                Singleton<Lib.AfterEffect.AfterEffectManager>.instance.SetGray(true);
            }

            Singleton<Assets.Scripts.Data.StatisticManager>.instance.AddDieCount(mData.id);

            //死亡动画增加
            SequenceConfig cfg = Singleton<ConfigManager>.instance.GetConfigByKey<SequenceConfig>(ConfigIndex.Sequence, 13);
            // Plays sequence config 13 once, with the frame rate set so the frame span lasts 0.5
            // s: frames 0 to 10 give 20 frames per second.
            mData.curAnimation = new SpriteAnimationGroup() { cfg = cfg, cycle = false, framesPerSecond = (cfg.action[1] - cfg.action[0]) / 0.5f };
        }

        /// <summary>
        /// Show and Hide only set the flag; OnNatureFrame shows or hides the views on its next run.
        /// </summary>
        public void Show()
        {
            mData.Visible = true;
        }

        public void Hide()
        {
            mData.Visible = false;
        }

        public void UseSkill( int _skill)
        {
            mData.curSkill = _skill;
            mData.UseSkill = true;
        }


        /// <summary>
        /// Moves to an empty grid position supplied by MapGridMgr.
        /// </summary>
        public void RandomOnePosition()
        {
            Vector3 pos = (Vector3)Singleton<MapGridMgr>.instance.GetEmptyGridPos();

            SetPosition(pos);
        }

        /// <summary>
        /// 复活时进行刷新子弹数量
        /// </summary>
        public void Reload()
        {
            // Emitters that are not already reloading get a full ExchangeTime reload and an empty
            // magazine.
            foreach (EmitterData ed in mData.emitterDataList)
            {
                if(ed.changeBulletTime <= 0)
                {
                    ed.changeBulletTime = ed.cfg.ExchangeTime;
                    ed.restBullet = 0;
                }
            }
        }


		public void RandomPositionAndRelive()
		{
            // Refuses to relive a living player, so the position is not changed either.
            if (Hp > 0)
            {
                Debug.LogError("玩家复活时HP大于0");
                return;
            }

			RandomOnePosition ();
			Relive();
		}

		public void Relive()
		{
            // The HP guard keeps a living player from being relived twice.
            if (Hp > 0)
            {
                Debug.LogError("玩家复活时HP大于0  2");
                return;
            }

			// HP and MaxHP both return to GlobalDefine.PlayerHP, and the HP bar is rebuilt and
			// turned white.
			Hp = GlobalDefine.PlayerHP;

            mData.MaxHP = GlobalDefine.PlayerHP;

            _mPlayerItemDown.SetTotalHP(GlobalDefine.PlayerHP);
            _mPlayerItemDown.SetHP(Hp);
            _mPlayerItemDown.SetColor(Color.white);
            _mPlayerItemDown.Display();
 
            // Revival adds a BuffShield with 4000 and a BuffStop with 3000, and resets the weapon
            // and skill trigger.
            mData.buffData.AddBuff(new BuffShield(4000));

            mData.buffData.AddBuff(new BuffStop(3000));
            mData.ResetWeapon();

            mData.UseSkill = false;

			if (mData.id == Singleton<LoginDataManager>.instance.playerId)
			{
				Singleton<Lib.AfterEffect.AfterEffectManager>.instance.SetGray(false);
			}

			mData.deadCountDown = 0;
			mData.deadCountDownDisplay = 0;
			mData.isDead = false;

            // Clearing the death animation lets OnNatureFrame return to normal avatar selection.
            mData.curAnimation = null;

            // The player stays invisible after reviving; RealRelive is what shows it again.
            mData.Visible = false;

            Singleton<ReliveAnimationManager>.instance.AddReliveAnimation(this);
		}


        public void RealRelive()
        {
            mData.Visible = true;
        }
        

        public void SetEmotion(int _emotion)
        {
            _mPlayerItemUp.PlayEmotion(_emotion);
            // Restarts the two-second countdown after which OnNatureFrame stops the emotion.
            mEmotionTime = 2000;
        }

        public void SetTalk(int _talk)
        {
        }

        public void PlaySound(int _sound)
        {
            if (_mPlayerItemUp != null)
            {
                // Volume falls linearly with distance from the main player: 1 at 0, 0.65 at 15 and
                // 0.3 at 30. It is halved for players other than the logged-in one, and no sound
                // plays at 30 or more.
                float distance = Vector3.Distance(Singleton<PlayerManager>.instance.m_mainPlayer.position, position);
                float volume = 1 - (0.7f * distance) / 30;

                if (id != Singleton<LoginDataManager>.instance.playerId)
                {
                    volume /= 2.0f;
                }

                if (distance < 30)
                {
                    _mPlayerItemUp.PlaySound(_sound, volume);
                }

            }
        }

        public override void Attacked(int _damage, RoleType _attackerType, int _attacker, Vector3 _fromPosition, Vector3 _speed)
        {
            // ProjectOnPlane removes the component of the offset along the bullet's path, leaving
            // how far the player's centre is from the bullet line.
            Vector3 toMe = _fromPosition - mData.logicMoveData.position;
            Vector3 projectSpeed = Vector3.ProjectOnPlane(toMe, _speed);

            // The miss distance is divided by range twice before scaling. With range 2 and a
            // distance of 2, ratio is 1 and the damage factor is 1 − 0.5 × 0.6 = 0.7; past the
            // limit it drops to 0.4.
            float ratio = projectSpeed.magnitude / mData.range;

            if (ratio / mData.range > 1.0f)
            {
                _damage = (int)(_damage * 0.4f);
            }
            else
            {
                _damage = (int)(_damage * (1.0f - ratio / mData.range * 0.6f));
            }

            Vector3 ap = Vector3.Project(toMe, _speed);


            // Either shield shows the blocked-bullet effect and the other case shows the hit
            // effect. Both are placed using the offset projected along the bullet's direction and
            // rotated to that direction.
            if (mData.hasProtectShield || mData.hasShield)
            {
                //子弹被防御
                Singleton<EffectManager>.instance.AddBulletStopEffect(
                    "Bullets/jizhong_qiang",
                    _fromPosition + ap,
                    Mathf.Atan2(_speed.y, _speed.x) / Mathf.PI * 180);
            }
            else
            {
                //玩家被击中
                Singleton<EffectManager>.instance.AddBulletStopEffect(
                    "Bullets/xuewu_06",
                    _fromPosition + ap,
                    Mathf.Atan2(_speed.y, _speed.x) / Mathf.PI * 180);


            }

            // Both shields stop damage and knockback after the effect has been shown.
            if (mData.hasProtectShield)
            {
                return;
            }

            if (data.hasShield)
            {
                return;
            }

            // Knockback adds the bullet direction scaled by damage / 1000 (200 damage gives 0.2)
            // and builds up until the next logic frame clears it.
            mLastAttackDirect += _speed.normalized * (_damage * 1.0f / 1000);

            base.Attacked(_damage, _attackerType, _attacker, _fromPosition, _speed);
        }

        /// <summary>
        /// This overload has no hit position, so it shows no effect, and only the protect shield
        /// blocks damage here.
        /// </summary>
        public override void Attacked(int _damage, RoleType _attackerType, int _attacker)
        {
            if (mData.hasProtectShield)
            {
                return;
            }

            base.Attacked(_damage, _attackerType, _attacker);
        }

    }
}
