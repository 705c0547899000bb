/*
 * Defines timed effects on a BattlePlayerData: AbsBuff keeps a logic countdown (mLifeTime, which
 * decides completion) advanced by OnLogicFrame and a display countdown (mLifeTimeDisplay, which
 * drives progress) advanced by OnNatureFrame. Each subclass sets both countdowns in its
 * constructor, applies its change in ActToPlayer and undoes it in RemoveFromPlayer. A total life
 * time of zero or below never counts down or completes, which BuffCrownBoss uses with -1.
 * BuffWeapon deltas are scaled by GlobalDefine.ChangeShootTime, all others by ChangeBuffTime.
 */
using System.Collections.Generic;
using Assets.Lib.Fight.Data.Player;
using lib.Data;
using WELDAREX.UI.Component.Data;
using lib.exportConfig;
using lib.config;
using lib.singleton;
using Lib.Define;
using Lib.Fight.action;
using UnityEngine;

namespace Assets.Lib.Fight.Data.Player.Buff
{
	public abstract class AbsBuff : IBuff,ITick,INatureAnimation,ILogicItem,IDisplayItem
	{
		public BuffType buffType {
			get;
			private set;
		}

		protected int mLifeTime;
		public int lifeTime {
			get {
				return mLifeTime;
			}
		}
		
		protected int mLifeTimeDisplay;
		public int lifeTimeDisplay {
			get {
				return mLifeTimeDisplay;
			}
		}

		protected int mTotalLifeTime;
		public int totalLifeTime {
			get {
				return mTotalLifeTime;
			}
		}

		/// <summary>
		/// Fraction of display time left, e.g. 300 of 1000 gives 0.3; permanent buffs report 1, and
		/// the value drops below 0 once display time passes zero.
		/// </summary>
		public float progress {
			get {
				if (mTotalLifeTime > 0) {
					return mLifeTimeDisplay * 1f / mTotalLifeTime;
				} else {
					return 1f;
				}
			}
		}

		public abstract void ActToPlayer (BattlePlayerData _data);

		public abstract void RemoveFromPlayer (BattlePlayerData _data);
		
		protected AbsBuff (BuffType _type)
		{
			buffType = _type;
		}

		/// <summary>
		/// The delta is rescaled before the permanent check, which then skips the subtraction.
		/// </summary>
		public void OnNatureFrame (int _deltaTime)
		{
			if (this is BuffWeapon) {
				_deltaTime = GlobalDefine.ChangeShootTime (_deltaTime);
			} else {
				_deltaTime = GlobalDefine.ChangeBuffTime (_deltaTime);
			}
			
			if (totalLifeTime <= 0) {
				return;
			}

			mLifeTimeDisplay -= _deltaTime;
		}

		/// <summary>
		/// True once the logic countdown is zero or below and never for permanent buffs; display
		/// time plays no part.
		/// </summary>
		public bool isComplete {
			get {
				if (mTotalLifeTime <= 0) {
					return false;
				}
				if (mLifeTime > 0) {
					return false;
				}
				return true;
			}
		}

		public void OnLogicFrame (int _deltaTime)
		{
			if (this is BuffWeapon) {
				_deltaTime = GlobalDefine.ChangeShootTime (_deltaTime);
			} else {
				_deltaTime = GlobalDefine.ChangeBuffTime (_deltaTime);
			}
			
			if (totalLifeTime <= 0) {
				return;
			}

			mLifeTime -= _deltaTime;
		}

		public void OnDisplayFrame (int _deltaTime)
		{

		}

		public void OnDisplayFrameEnd ()
		{

		}
	}

	public class BuffChangeSpeed : AbsBuff
	{
		public BuffChangeSpeed (int _lifeTime, float _newSpeed) : base(BuffType.Speed)
		{
			mTotalLifeTime = _lifeTime;
			mLifeTimeDisplay = mTotalLifeTime;
			mLifeTime = mTotalLifeTime;

			mNewSpeed = _newSpeed;
		}

		float mNewSpeed;
		/// <summary>
		/// Speed captured on apply and written back on removal, overwriting any speed change made
		/// in between.
		/// </summary>
		float mPreSpeed;
		public override void ActToPlayer (BattlePlayerData _data)
		{
			mPreSpeed = _data.speed;
			_data.speed = mNewSpeed;
		}

		public override void RemoveFromPlayer (BattlePlayerData _data)
		{
			_data.speed = mPreSpeed;
		}
	}

	public class BuffCrownBoss : AbsBuff
	{
		public BuffCrownBoss() : base(BuffType.CrownBoss)
		{
			mTotalLifeTime = -1;
			mLifeTimeDisplay = mTotalLifeTime;
			mLifeTime = mTotalLifeTime;
		}

		/// <summary>
		/// Switches to the Crown view, two emitters for weapons 62 and 63, and full boss HP;
		/// ResetWeapon and curSkill treat Crown as non-Normal.
		/// </summary>
		public override void ActToPlayer (BattlePlayerData _data)
		{
			_data.viewType = PlayerViewType.Crown;
			_data.SetWeaponList (new List<int> (){ 62, 63 });
			_data.MaxHP = GlobalDefine.PlayerBossHP;
			_data.HP = GlobalDefine.PlayerBossHP;
		}

		/// <summary>
		/// Restores the Normal view, a single emitter for weapon 61 and the player MaxHP, but
		/// leaves HP as it is.
		/// </summary>
		public override void RemoveFromPlayer (BattlePlayerData _data)
		{
			_data.viewType = PlayerViewType.Normal;
			_data.SetWeaponList (new List<int> (){ 61 });
			_data.MaxHP = GlobalDefine.PlayerHP;
		}
	}

    public class BuffProtectShield : AbsBuff
	{
		public  BuffProtectShield(int _lifeTime) : base(BuffType.ProtectShield)
		{
			mTotalLifeTime = _lifeTime;
			mLifeTimeDisplay = mTotalLifeTime;
			mLifeTime = mTotalLifeTime;
		}

		public override void ActToPlayer (BattlePlayerData _data)
		{
			_data.hasProtectShield = true;
		}

		public override void RemoveFromPlayer (BattlePlayerData _data)
		{
			_data.hasProtectShield = false;
		}
	}

	public class BuffShield : AbsBuff
	{
		public  BuffShield(int _lifeTime) : base(BuffType.Shield)
		{
			mTotalLifeTime = _lifeTime;
			mLifeTimeDisplay = mTotalLifeTime;
			mLifeTime = mTotalLifeTime;
		}

		public override void ActToPlayer (BattlePlayerData _data)
		{
			_data.hasShield = true;
		}

		public override void RemoveFromPlayer (BattlePlayerData _data)
		{
			_data.hasShield = false;
		}
	}

	public class BuffStop : AbsBuff
	{
		public  BuffStop(int _time) : base(BuffType.Stop)
		{
			mTotalLifeTime = _time;
			mLifeTimeDisplay = mTotalLifeTime;
			mLifeTime = mTotalLifeTime;
		}

		/// <summary>
		/// Setting stop also turns canShoot off; removal clears the flag regardless of any other
		/// stop source.
		/// </summary>
		public override void ActToPlayer (BattlePlayerData _player)
		{
			_player.stop = true;
		}

		public override void RemoveFromPlayer (BattlePlayerData _player)
		{
			_player.stop = false;
		}
	}

	public class BuffWeapon : AbsBuff
	{
		WeaponData mWeaponData;

		public WeaponData weaponData {
			get {
				return mWeaponData;
			}
		}
		
		/// <summary>
		/// Life time comes from the weapon config's time, so a time of zero or below keeps the
		/// weapon without expiry.
		/// </summary>
		public BuffWeapon(WeaponData _data) : base(BuffType.Weapon)
		{
			mWeaponData = _data;
			mTotalLifeTime = mWeaponData.cfg.time;
			mLifeTime = mTotalLifeTime;
			mLifeTimeDisplay = mTotalLifeTime;
		}

		public override void ActToPlayer (BattlePlayerData _player)
		{
			_player.SetWeapon (mWeaponData);
		}

		/// <summary>
		/// Emitters stay as set; only another SetWeapon replaces them.
		/// </summary>
		public override void RemoveFromPlayer (BattlePlayerData _player){

		}
	}
}
