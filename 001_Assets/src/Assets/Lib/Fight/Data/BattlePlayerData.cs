/*
 * Holds one battle player's per-match state on top of AbsRoleData: held keys, movement direction,
 * weapon and emitter setup, skill items and exchange materials. The constructor creates a
 * PlayerBuffData bound to this player, and weapon changes are made by adding a BuffWeapon to it,
 * whose ActToPlayer rebuilds emitterDataList through SetWeapon. ResetWeapon picks the weapon from
 * curWeapon, or, when curWeapon is zero or below, from counts of upgradeList through a lazily
 * built WeaponUpgradeConfig lookup. ExchangeItem spends materials and then either adds a skill
 * item or switches weapon, and curSkill follows the item counts through AddItem, RemoveItem and
 * RecheckSkill.
 */
using UnityEngine;
using lib.singleton;
using lib.exportConfig;
using lib.config;
using WELDAREX.UI.Component.Data;
using lib.Data;
using System.Collections.Generic;
using Lib.Fight.action;
using Lib.Define;
using Assets.Lib.Fight.Data.Player;
using Assets.Lib.Fight.Data.Player.Buff;
using Assets.Scripts.Data;
using Assets.Scripts.UI.RoleData;
using Assets.Scripts.UI.Exchange;
using Assets.Scripts.UI.Login;

namespace Assets.Lib.Fight.Data
{
	public class BattlePlayerData : AbsRoleData
	{
		/// <summary>
		/// Held state per key code; the constructor seeds A, S, D, W and Mouse0 as released, and
		/// OnKeyDown adds any other code on its first press.
		/// </summary>
		private Dictionary<int,bool> m_keyDownMap = new Dictionary<int, bool>();
		
		private UnityEngine.Vector2 m_moveDir = Vector2.zero;

		bool mStop = false;

		/// <summary>
		/// Starts at 1 without going through the curWeapon setter, so mOneShoot stays false until
		/// curWeapon is assigned.
		/// </summary>
		int mCurWeapon = 1;

		/// <summary>
		/// Upgrade picks, each 1, 2 or 3 for power, speed or count in the order ResetWeapon passes
		/// them to GetWeapon; only the first three are kept.
		/// </summary>
		public List<int> upgradeList = new List<int>();
		public int weaponType=1;

		public PlayerViewType viewType = PlayerViewType.Normal;

		/// <summary>
		/// Static and so shared by every player: maps a packed key (type*1000 + power*100 +
		/// speed*10 + count) to a WeaponUpgradeConfig id.
		/// </summary>
		private static Dictionary<int,int> weaponDic;
		/// <summary>
		/// Builds weaponDic on first call, then looks up the packed key, e.g. weapon 2 with power
		/// 1, speed 2, count 0 gives 2120. Keys stay distinct only while the three levels are below
		/// 10. An unmatched key logs an error and returns 1.
		/// </summary>
		static int GetWeapon (int _p, int _s, int _c, int _weapon)
		{
			if (weaponDic == null) {
				weaponDic = new Dictionary<int, int> ();
					Dictionary<int, IConfig> dicWeapon = Singleton<ConfigManager>.instance.GetConfigDic<WeaponUpgradeConfig> (16);
					foreach (KeyValuePair<int, IConfig> _data in dicWeapon)
					{
						WeaponUpgradeConfig config = _data.Value as WeaponUpgradeConfig;
						int key = config.type * 1000 + config.Power * 100 + config.Speed * 10 + config.Count;
						weaponDic.Add (key, config.id);
					}
			}
				
			int k = _weapon * 1000 + _p * 100 + _s * 10 + _c;
			if (weaponDic.ContainsKey (k)) {
				return weaponDic [k];
			} else {
				UnityEngine.Debug.LogError ("枪械配置不存在：" + _weapon + " Power:" + _p + " Speed:" + _s + " Count:" + _c);
				return 1;
			}
		}
		
		public int AIDifficult { get; set;}

		/// <summary>
		/// Starts with range scaled by GlobalDefine.SIZE_SCALE, the normal player MaxHP, skill 0
		/// and 30 of material type 1.
		/// </summary>
		public BattlePlayerData () : base ()
		{
			emitterDataList = new List<EmitterData> ();

			buffData = new PlayerBuffData ();
			buffData.SetBattlePlayer (this);
			
			m_keyDownMap.Add((int)KeyCode.A,false);
			m_keyDownMap.Add((int)KeyCode.S,false);
			m_keyDownMap.Add((int)KeyCode.D,false);
			m_keyDownMap.Add((int)KeyCode.W,false);
			m_keyDownMap.Add((int)KeyCode.Mouse0,false);
			
			range = 1 * GlobalDefine.SIZE_SCALE;
			curSkill = 0;
			
			MaxHP = GlobalDefine.PlayerHP;

			dicMaterial.Add (1, 30);
		}
		
		public void OnKeyDown(int _keyCode)
		{
			if(!m_keyDownMap.ContainsKey(_keyCode))
			{
				m_keyDownMap.Add(_keyCode, true);
			}
			else
			{
				m_keyDownMap[_keyCode] = true;
			}
		}

		/// <summary>
		/// Only acts in the Normal view type, so a crowned player keeps the emitters BuffCrownBoss
		/// set. A positive curWeapon is used as is; otherwise picks [1, 1, 3] give counts power 2,
		/// speed 0, count 1 and the weapon from GetWeapon(2, 0, 1, weaponType).
		/// </summary>
		public void ResetWeapon ()
		{
			if (viewType == PlayerViewType.Normal) {
				if (curWeapon > 0) {
					buffData.AddBuff (new BuffWeapon (new WeaponData (curWeapon)));
				} else {
					if (upgradeList.Count > 3) {
						upgradeList.RemoveRange (3, upgradeList.Count - 3);
					}	
					List<int> _list = new List<int> (){ 0, 0, 0 };
					for (int i=0; i<upgradeList.Count; i++) {
						// Each pick indexes _list at its value minus one, so picks must be 1, 2 or
						// 3.
						_list [upgradeList [i] - 1] += 1;
					}
					
					int weaponId = GetWeapon (_list [0], _list [1], _list [2], weaponType);
					
					buffData.AddBuff (new BuffWeapon (new WeaponData (weaponId)));
				}
			}
		}
		
		/// <summary>
		/// Ignores codes never pressed, unlike OnKeyDown which adds them.
		/// </summary>
		public void OnKeyUp(int _keyCode)
		{
			if(m_keyDownMap.ContainsKey(_keyCode))
			{
				m_keyDownMap[_keyCode] = false;
			}
		}
		
		public void CheckState()
		{
			ChangeSpeed();
		}

		/// <summary>
		/// Turns the stored direction into logicMoveData.speed as direction / 1000 * speed and
		/// caches its length; e.g. direction (1, 0) with speed 5 gives (0.005, 0, 0) and speedValue
		/// 0.005. A non-unit direction scales the result as well.
		/// </summary>
		void ChangeSpeed ()
		{
			UnityEngine.Vector3 _deltaSpeed = m_moveDir / 1000 * speed;

			logicMoveData.speed = _deltaSpeed;
			logicMoveData.speedValue = logicMoveData.speed.magnitude;
		}

		/// <summary>
		/// Only stores the direction; it reaches logicMoveData on the next CheckState.
		/// </summary>
		public void SetMoveDir (UnityEngine.Vector2 _speedVector)
		{
			m_moveDir = _speedVector;
		}
		
		private bool HasKeyDown(int _keyCode)
		{
			if(m_keyDownMap.ContainsKey(_keyCode))
			{
				return m_keyDownMap[_keyCode];
			}
			return false;
		}

		public int deadCountDown {
			get;
			set;
		}

		public int deadCountDownDisplay {
			get;
			set;
		}

		/// <summary>
		/// The setter reloads the weapon config to refresh mOneShoot, which drives isShowAim and
		/// shootOnce; it does not rebuild emitters, so ExchangeItem follows it with ResetWeapon.
		/// </summary>
		public int curWeapon {
			get {
				return mCurWeapon;
			}

			set {
				mCurWeapon = value;
				
				WeaponConfig _weaponConfig = Singleton<ConfigManager>.instance.GetConfigByKey<WeaponConfig> (3, mCurWeapon);
				mOneShoot = _weaponConfig.OneShoot == 1;
			}
		}

		/// <summary>
		/// True while a stop is set, e.g. by BuffStop, or while HP is zero or below; setting false
		/// does not clear the HP condition.
		/// </summary>
		public bool stop {
			get {
				return mStop || !(HP > 0);
			}

			set {
				mStop = value;
			}
		}

		bool mOneShoot = false;

		//保护盾
		public bool hasProtectShield {
			get;
			set;
		}

		bool mCanShoot = false;
		/// <summary>
		/// Needs both the stored flag and not stop, so death or a stop blocks shooting without
		/// clearing mCanShoot.
		/// </summary>
		public bool canShoot {
			get {
				return (!stop) && mCanShoot;
			}

			set {
				mCanShoot = value;
			}
		}

		public int skillCountDown {
			get;
			set;
		}

		int mCurSkill = 0;
		/// <summary>
		/// Reads 0 in any non-Normal view type but keeps the stored value, which is returned again
		/// once the view is Normal.
		/// </summary>
		public int curSkill {
			get {
				if (viewType != PlayerViewType.Normal) {
					return 0;
				}

				return mCurSkill;
			}

			set {
				mCurSkill = value;
			}
		}

		public bool UseSkill {
			get;
			set;
		}

		/// <summary>
		/// size is range * 2 and scale is size / 2, so scale equals range; e.g. range 0.5 gives
		/// size 1 and scale 0.5.
		/// </summary>
		public float scale {
			get {
				return size / 2;
			}
		}

		public float size {
			get {
				return range * 2;
			}
		}

		//出生其位置
		public UnityEngine.Vector3 origionPos {
			get;
			set;
		}

		/// <summary>
		/// Replaces all emitters with a single one for this weapon, carrying the weapon's
		/// angleOffset.
		/// </summary>
		public void SetWeapon (WeaponData _data)
		{
			emitterDataList.Clear();

			emitterDataList.Add(new EmitterData());
			emitterDataList [0].SetWeapon (_data);
		}

		/// <summary>
		/// Builds one emitter per weapon id, in list order and without angle offsets; an empty list
		/// leaves no emitters.
		/// </summary>
		public void SetWeaponList (List<int> _weaponList)
		{
			emitterDataList.Clear();

			foreach (int key in _weaponList) {
				EmitterData _oldEmitter = new EmitterData();
				_oldEmitter.SetWeapon(key);
				emitterDataList.Add(_oldEmitter);
			}
		}

		public bool isShowAim {
			get {
				return mOneShoot;
			}
		}

		//射击冷却时间
		public int shootOnceTime {
			get;
			set;
		}

		/// <summary>
		/// True only when the PlayerData under this id (created by GetOrAddPlayer if absent) has
		/// clientMode 1 and the current weapon is one-shot.
		/// </summary>
		public bool shootOnce {
			get {
				PlayerData playerData = Singleton<PlayerDataManager>.instance.GetOrAddPlayer (id);
				return playerData.clientMode == 1 && mOneShoot;
			}
		}

		public List<EmitterData> emitterDataList; //发射器队列

		public PlayerBuffData buffData; //buff数据

		/// <summary>
		/// Reads the first emitter, so at least one must exist.
		/// </summary>
		public int weaponId{
			get{
				return emitterDataList[0].weaponId;
			}
		}

		/// <summary>
		/// Material type to count; RemoveMaterial subtracts with no floor, so spending goes through
		/// CheckMaterialEnough first.
		/// </summary>
		public Dictionary<int, int> dicMaterial = new Dictionary<int, int>();
		private Dictionary<int, int> mItemCount = new Dictionary<int, int>();

		//兑换物品
		public void ExchangeItem (int _itemIndex)
		{
			ExchangeConfig _cfg = Singleton<ConfigManager>.instance.GetConfigByKey<ExchangeConfig> (21, _itemIndex);
			if (CheckMaterialEnough (_cfg)) {
				RemoveMaterial (_cfg.material [0], _cfg.material [1]);

				switch (_cfg.effect) {
				case 1:
					AddItem (_cfg.param);
					break;
				case 2: //改变武器
					curWeapon = _cfg.param;
					ResetWeapon ();
					break;
				}
			}

			if (id == Singleton<LoginDataManager>.instance.playerId) {
				Singleton<ExchangePanelDataManager>.instance.UpdatePanel ();
			}
		}

		//得到对应的材料数量
		public int GetMaterial (int _type)
		{
			if (dicMaterial.ContainsKey (_type)) {
				return dicMaterial [_type];
			}
			return 0;
		}

		//验证材料是否足够
		public bool CheckMaterialEnough (ExchangeConfig _cfg)
		{
			if (_cfg.material [0] > 0) {
				int type = _cfg.material [0];
				if (dicMaterial.ContainsKey (type)) {
					if (dicMaterial [type] >= _cfg.material [1]) {
						return true;
					} else {
						return false;
					}
				} else {
					return false;
				}
			}
			return true;
		}

		public void RemoveMaterial (int _materialId, int _materialCount)
		{
			if (_materialId > 0) {
				dicMaterial [_materialId] -= _materialCount;
			}
		}

		/// <summary>
		/// The newest item becomes the current skill at once, over any older ones.
		/// </summary>
		public void AddItem (int _itemId)
		{
			if (mItemCount.ContainsKey (_itemId)) {
				mItemCount [_itemId] += 1;
			} else {
				mItemCount.Add (_itemId, 1);
			}

			curSkill = _itemId;
		}

		/// <summary>
		/// When a count drops to zero or below, curSkill is recomputed even if that item was not
		/// the current skill; an unknown id only logs an error.
		/// </summary>
		public void RemoveItem (int _itemId)
		{
			if (mItemCount.ContainsKey (_itemId)) {
				mItemCount [_itemId] -= 1;
				if (mItemCount [_itemId] <= 0) {
					RecheckSkill ();
				}
			} else {
				Debug.LogError ("要删除玩家不存在的物品");
			}
		}

		/// <summary>
		/// Picks the lowest id from 1 to 3 still held, or 0 if none; e.g. counts {1: 0, 2: 0, 3: 1}
		/// select 3. Ids outside 1 to 3 are never chosen.
		/// </summary>
		void RecheckSkill ()
		{
			curSkill = 0;
			for (int i = 1; i < 4; i++) {
				if (mItemCount.ContainsKey (i) && mItemCount [i] > 0) {
					curSkill = i;
					break;
				}
			}
		}
	}
}
