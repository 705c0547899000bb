/*
 * Holds one player's client-side state: the server-sent PlayerInfo plus lookups built from it for
 * the dress worn in each slot, account level, per-weapon skill experience and ladder rank. Server
 * data arrives through SetPlayerInfo, SetPlayerInfoValue, SetWeaponSkill and the Exp and curStar
 * setters. Battle code adds per-match weapon experience and a BattlePlayerData reference, and
 * Reset clears both again. LevelItem and WeaponSkillItem turn an experience total into a config
 * row through a static threshold table built from ConfigManager on first use, and LadderTournament
 * does the same for star counts, so ConfigManager must be loaded before the first PlayerData is
 * constructed. Changes to coins, owned items and dress are announced as GlobalDispatcher events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.msg;
using lib.singleton;
using lib.config;
using lib.exportConfig;
using lib.utils;
using Assets.Lib.Event;

namespace Assets.Scripts.Data
{
    /// <summary>
    /// 玩家数据。
    /// 记录玩家数据，护装备等级等
    /// </summary>
    public class PlayerData
    {
        public PlayerInfo info;
        /// <summary>
        /// Battle-side data for the current match. While it is null, curScore reads 0 and
        /// GetNameTitle leaves out the weapon suffix; Reset sets it back to null.
        /// </summary>
        private Lib.Fight.Data.BattlePlayerData mBattlePlayerData;
        public int realScore;//上次发送消息的得分不是最终得分的时候用来保存实际得分
        private int mKillCount; //连杀数

        /// <summary>
        /// Maps a dress slot (DressInfo.dress_part, which is the item config's item_type2) to the
        /// dress item id worn there; a slot holds at most one id.
        /// </summary>
        private Dictionary<int, int> mDressDic = new Dictionary<int, int>();
        /// <summary>
        /// Keyed by weapon id, filled by AddWeaponScore and emptied by Reset. It is kept apart from
        /// the server values in weaponSkill so that GetWeaponLevel can add the two together.
        /// </summary>
        private Dictionary<int, int> mWeaponSkillDic = new Dictionary<int, int>(); //战局中武器经验增加

        private LevelItem mLevel = new LevelItem(); //当前等级
        public Dictionary<int, WeaponSkillItem> weaponSkill = new Dictionary<int, WeaponSkillItem>(); //地图开始时武器等级
        /// <summary>
        /// Building the tournament with SetStar(0) fills LadderTournament's static rank table, so
        /// constructing a PlayerData already needs the Rank config loaded. info starts as an empty
        /// PlayerInfo until SetPlayerInfo replaces it.
        /// </summary>
        public PlayerData()
        {
            tournament = new LadderTournament();
            tournament.SetStar(0);
            info = new PlayerInfo();
        }
        public void SetPlayerInfo(PlayerInfo _info)
        {
            // Replaces the whole info object and rebuilds the slot dictionary from its dress_list,
            // so dress state follows the latest server snapshot; the two log lines only trace the
            // flag and the recorded event step.
            info = _info;
            Debug.LogError("玩家的标志位：" + info.test_flag);
            Debug.Log("玩家当前记录的步骤：" + info.event_id);
            ReceiveDressList(info.dress_list);
        }
        public void ReceiveDressList(List<DressInfo> _list)
        {
            // Clearing first drops slots the new list no longer mentions. Each UpdateDress call
            // then dispatches GameEvent.UpdateShop, so a list of three entries raises three
            // events.
            mDressDic.Clear();
            foreach (DressInfo info in _list)
            {
                UpdateDress(info);
            }
        }
        /// <summary>
        /// Returns the dress id in slot _id, or 0 when nothing is recorded for that slot.
        /// </summary>
        public int GetSuitByType(int _id)
        {
            if (mDressDic.ContainsKey(_id))
            {
                return mDressDic[_id];
            }
            return 0;
        }
        public bool CheckHasSingleItem(int _itemId)
        {
            if (info.single_item.Contains(_itemId))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only items whose config has item_type1 == 1 can count as worn. Such an item is in use
        /// when its own slot (item_type2) holds exactly this id, so a different dress in the same
        /// slot gives false.
        /// </summary>
        public bool CheckInUse(int _itemId)
        {
            ItemConfig itemConfig = ConfigManager.instance.GetConfigByKey<ItemConfig>(ConfigIndex.Item, _itemId);
            if (itemConfig.item_type1 == 1)//换装的类型
            {
                int type = itemConfig.item_type2; // 不同的装备槽
                if (mDressDic.ContainsKey(type) && mDressDic[type] == _itemId)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Applies one named field from a key/value update, and keys other than coin, rmb and
        /// real_rmb are ignored. Convert.ToInt32 throws on text that is not an integer or is
        /// outside the Int32 range. Only a coin change raises GameEvent.UpdateCoin.
        /// </summary>
        public void SetPlayerInfoValue(string _key, string _value)
        {
            switch (_key)
            {
                case "coin":
                    info.coin = Convert.ToInt32(_value);
                    GlobalDispatcher.instance.Dispatch("GameEvent.UpdateCoin");
                    break;
                case "rmb":
                    info.rmb = Convert.ToInt32(_value);
                    break;
                case "real_rmb":
                    info.real_rmb = Convert.ToInt32(_value);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// A duplicate id is logged and not added a second time, but GameEvent.UpdateShop is
        /// dispatched either way.
        /// </summary>
        public void AddSingleItem(int _item)
        {
            if (!info.single_item.Contains(_item))
            {
                info.single_item.Add(_item);
            }
            else
            {
                Debug.LogError("添加已经存在的SingleItem:" + _item);
            }
            GlobalDispatcher.instance.Dispatch("GameEvent.UpdateShop");
        }
        /// <summary>
        /// Mirrors AddSingleItem: a missing id is logged, and the shop update event fires whether
        /// or not anything was removed.
        /// </summary>
        public void RemoveSingleItem(int _item)
        {
            if (info.single_item.Contains(_item))
            {
                info.single_item.Remove(_item);
            }
            else
            {
                Debug.LogError("删除不存在的SingleItem:" + _item);
            }
            GlobalDispatcher.instance.Dispatch("GameEvent.UpdateShop");
        }
        public void UpdateDress(DressInfo _info)
        {
            // Writes or overwrites the slot entry, so equipping a new dress in a slot replaces the
            // old id there.
            if (mDressDic.ContainsKey(_info.dress_part))
            {
                mDressDic[_info.dress_part] = _info.dress_id;
            }
            else
            {
                mDressDic.Add(_info.dress_part, _info.dress_id);
            }
            GlobalDispatcher.instance.Dispatch("GameEvent.UpdateShop");
        }
        public void UpdateDress(int _dressId)
        {
            // Takes the slot from the item config's item_type2 and forwards to the DressInfo
            // overload. The id needs an Item config entry, because cfg is read directly.
            ItemConfig cfg = ConfigManager.instance.GetConfigByKey<ItemConfig>(ConfigIndex.Item, _dressId);
            UpdateDress(new DressInfo() { dress_id = cfg.id, dress_part = cfg.item_type2 });
        }
        #region Getter/Setter
        #region Getter/Setter Proto
        public string onlyName
        {
            get { return info.only_name; }
            set { info.only_name = value; }
        }
        public int id
        {
            get { return info.player_id; }//服务器playerinfo中的id
            set { info.player_id = value; }//服务器playerinfo中的id
        }
        public string name { get; set; }
        public bool hasGetData { get; set; }
        public int team { get; set; }
        public bool hasReceiveNewExp { get; set; }
        #endregion
        #region Getter/Setter 一局游戏
        /// <summary>
        /// The getter reads the live battle value through GetMaterial(1), while the setter writes
        /// realScore instead, so assigning curScore does not change what it reads back. Reset's
        /// curScore = 0 therefore clears realScore.
        /// </summary>
        public int curScore
        {
            get
            {
                if (mBattlePlayerData != null)
                {
                    return mBattlePlayerData.GetMaterial(1);//货神的分数是对象A
                }
                else
                {
                    return 0;
                }
            }
            set { this.realScore = value; }
        }

        /// <summary>
        /// Accumulates per-match experience for a weapon; for example, adding 30 and then 20 to
        /// weapon 5 leaves 50 in the match table.
        /// </summary>
        public void AddWeaponScore(int _weapon, int _score)
        {//武器经验
            if (mWeaponSkillDic.ContainsKey(_weapon))
            {
                mWeaponSkillDic[_weapon] += _score;
            }
            else
            {
                mWeaponSkillDic.Add(_weapon, _score);
            }
        }
        /// <summary>
        /// Returns the match table itself rather than a copy, so the caller sees later additions
        /// and Reset's Clear empties what the caller holds.
        /// </summary>
        public Dictionary<int, int> GetAddedWeaponSkill()
        {
            return mWeaponSkillDic;
        }
        public int GetAddedWeaponSkill(int _weaponId)
        {
            if (mWeaponSkillDic.ContainsKey(_weaponId))
            {
                return mWeaponSkillDic[_weaponId];
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns the server experience recorded at map start for the weapon, or 0 when
        /// SetWeaponSkill was never called for it.
        /// </summary>
        public int GetServerWeaponSkill(int _weapon)
        {
            if (weaponSkill.ContainsKey(_weapon))
            {
                return weaponSkill[_weapon].exp;
            }
            else
            {
                return 0;
            }
        }
        public int Exp
        {
            get
            {
                return mLevel.exp;
            }
            // Setting Exp also recomputes the level config, so Level follows the last assigned
            // experience.
            set
            {
                mLevel.SetExp(value);
            }
        }

        public int Level
        {
            get
            {
                return mLevel.curCfg.id;
            }
        }

        public void SetWeaponSkill(int _weapon, int _exp)
        {
            Debug.LogWarning("武器经验值：" + _weapon + " Exp:" + _exp);
            // Creates the weapon's entry on first use, then sets its server experience, which also
            // resolves its skill config.
            if (!weaponSkill.ContainsKey(_weapon))
            {
                weaponSkill.Add(_weapon, new WeaponSkillItem());
            }
            weaponSkill[_weapon].SetExp(_exp);
        }
        /// <summary>
        /// 打开场景时的武器经验和战斗中的武器经验总和计算
        /// </summary>
        /// <param name="_id"></param>
        /// <returns></returns>
        private int GetWeaponLevel(int _id)
        {
            // Example: 200 server experience plus 50 earned this match gives 250, which
            // WeaponSkillItem maps to a level row. A weapon missing from both tables is looked up
            // with 0.
            int exp = 0;
            if (weaponSkill.ContainsKey(_id))
            {
                exp = weaponSkill[_id].exp;
            }
            if (mWeaponSkillDic.ContainsKey(_id))
            {
                exp += mWeaponSkillDic[_id];
            }
            WeaponSkillConfig config = WeaponSkillItem.GetWeaponSkillConfig(exp);
            return config.id;
        }

        /// <summary>
        /// Produces "No.&lt;rank&gt; &lt;name&gt;". During a match it appends the current weapon's
        /// short name, coloured by that weapon's combined skill level; the current weapon must have
        /// a Weapon config entry.
        /// </summary>
        public string GetNameTitle()
        {
            if (mBattlePlayerData != null)
            {
                WeaponConfig weaponConfig = ConfigManager.instance.GetConfigByKey<WeaponConfig>(ConfigIndex.Weapon, mBattlePlayerData.curWeapon);
                int level = GetWeaponLevel(weaponConfig.id);
                return "No." + rank + " " + this.name + StringUtils.GetTitleColorText(level, "(" + weaponConfig.shotName + ")");
            }
            else
            {
                return "No." + rank + " " + this.name;
            }
        }
        /// <summary>
        /// rankList.rankList index
        /// </summary>
        public int rank
        {
            get;
            set;
        }
        /// <summary>
        /// 0待机,1手机操作端, 2虚拟手柄,3右手模式
        /// </summary>
        public int clientMode { get; set; }
        public int killCount
        {
            get
            {
                return mKillCount;
            }
            set
            {
                mKillCount = value;
            }
        }
        public int totalKill { get; set; }
        #endregion
        #region Gettser/Setter 天梯
        /// <summary>
        /// Delegates to the tournament, where setting a value recomputes cfg, rank and restStar.
        /// </summary>
        public int curStar
        {
            get
            {
                return this.tournament.star;
            }
            set
            {
                this.tournament.SetStar(value);
            }
        }
        public int difficultStarCount
        {
            get; set;
        }
        /// <summary>
        /// Setting a non-zero legend switches the tournament to its fallback rank config, whatever
        /// the star count.
        /// </summary>
        public int legendRank
        {
            get
            {
                return this.tournament.legend;
            }
            set
            {
                this.tournament.SetLegend(value);
            }
        }
        public LadderTournament tournament
        {
            get; set;
        }
        #endregion
        #endregion
        /// <summary>
        /// Clears only per-match state. Account level, server weapon experience, dress, owned items
        /// and ladder data are kept.
        /// </summary>
        public void Reset()
        {
            curScore = 0;
            rank = 0;
            killCount = 0;
            team = 0;
            totalKill = 0;
            mBattlePlayerData = null;
            mWeaponSkillDic.Clear();
            hasReceiveNewExp = false;
        }
        /// <summary>
        /// Comparison for List.Sort that orders players from highest to lowest curScore, then
        /// totalKill, then realScore. Example: p1 with score 50 and p2 with 80 returns 30, so p1
        /// sorts after p2.
        /// </summary>
        public static int SortByScore(PlayerData _p1, PlayerData _p2)
        {
            if (_p2.curScore != _p1.curScore)
            {
                return _p2.curScore - _p1.curScore;
            }
            else if (_p2.totalKill != _p1.totalKill)
            {
                return _p2.totalKill - _p1.totalKill;
            }
            else
            {
                return _p2.realScore - _p1.realScore;
            }
        }
        public void SetBattleData(Lib.Fight.Data.BattlePlayerData _data)
        {
            this.mBattlePlayerData = _data;
        }
    }

    /// <summary>
    /// Wraps an account experience value and the LevelConfig it falls into. The threshold table and
    /// maxima are static and shared by every instance.
    /// </summary>
    public class LevelItem
    {
        public static Dictionary<int, int> ExpDic;
        public static int MaxLevel;
        public static int MaxExp;
        public static LevelConfig GetLevelConfigByExp(int _exp)
        {
            // Built only while ExpDic is null: it maps each LevelConfig id to its TotalExp and
            // records the highest id and the highest TotalExp. Rows added to the config after that
            // are not picked up.
            if (ExpDic == null)
            {
                ExpDic = new Dictionary<int, int>();
                var cfg = lib.singleton.Singleton<ConfigManager>.instance.GetConfigDic<LevelConfig>(ConfigIndex.LevelConfig);
                foreach (KeyValuePair<int, IConfig> pair in cfg)
                {
                    LevelConfig lvCfg = pair.Value as LevelConfig;
                    ExpDic.Add(lvCfg.id, lvCfg.TotalExp);
                    if (lvCfg.id > MaxLevel)
                    {
                        MaxLevel = lvCfg.id;
                    }
                    if (lvCfg.TotalExp > MaxExp)
                    {
                        MaxExp = lvCfg.TotalExp;
                    }
                }
            }
            // Walks ids upward from 0, keeps the last id whose threshold is below _exp, and stops
            // at the first threshold that reaches _exp, so thresholds are expected to rise with
            // id. With thresholds 1:0, 2:100 and 3:300, exp 150 gives level 2 and exp 100 gives
            // level 1, because 100 is not below level 2's threshold. Exp 300 or more gives
            // MaxLevel, 3 here, and 1 remains when no threshold is below _exp.
            int level = 1;
            if (_exp >= MaxExp)
            {
                level = MaxLevel;
            }
            else
            {
                for (int i = 0; i <= MaxLevel; i++)
                {
                    if (ExpDic.ContainsKey(i))
                    {
                        if (ExpDic[i] >= _exp)
                        {
                            break;
                        }
                        else
                        {
                            level = i;
                        }
                    }
                }
            }
            LevelConfig cfg2 = lib.singleton.Singleton<ConfigManager>.instance.GetConfigByKey<LevelConfig>(ConfigIndex.LevelConfig, level);
            return cfg2;
        }
        public LevelItem()
        {
            // Resolving level 0 experience sets curCfg from the start; the first instance's call
            // also builds the static table.
            SetExp(0);
        }
        public int exp
        {
            get;
            private set;
        }
        public LevelConfig curCfg
        {
            get;
            private set;
        }
        public void SetExp(int _exp)
        {
            this.exp = _exp;
            LevelConfig cfg = GetLevelConfigByExp(_exp);
            curCfg = cfg;
        }

    }
    /// <summary>
    /// Uses the same threshold lookup as LevelItem, applied to per-weapon experience with
    /// WeaponSkillConfig rows and their Exp field. It keeps its own static table and maxima.
    /// </summary>
    public class WeaponSkillItem
    {
        public static Dictionary<int, int> ExpDic;
        public static int MaxLevel;
        public static int MaxExp;
        public static WeaponSkillConfig GetWeaponSkillConfig(int _exp)
        {
            if (ExpDic == null)
            {
                ExpDic = new Dictionary<int, int>();
                var cfg = lib.singleton.Singleton<ConfigManager>.instance.GetConfigDic<WeaponSkillConfig>(ConfigIndex.WeaponSkillConfig);
                foreach (KeyValuePair<int, IConfig> pair in cfg)
                {
                    WeaponSkillConfig wpCfg = pair.Value as WeaponSkillConfig;
                    ExpDic.Add(wpCfg.id, wpCfg.Exp);
                    if (wpCfg.id > MaxLevel)
                    {
                        MaxLevel = wpCfg.id;
                    }
                    if (wpCfg.Exp > MaxExp)
                    {
                        MaxExp = wpCfg.Exp;
                    }
                }
            }
            // The result is the last id whose Exp is below _exp, 1 when there is none, and
            // MaxLevel once _exp reaches MaxExp.
            int level = 1;
            if (_exp >= MaxExp)
            {
                level = MaxLevel;
            }
            else
            {
                for (int i = 0; i <= MaxLevel; i++)
                {
                    if (ExpDic.ContainsKey(i))
                    {
                        if (ExpDic[i] >= _exp)
                        {
                            break;
                        }
                        else
                        {
                            level = i;
                        }
                    }
                }
            }
            WeaponSkillConfig cfg2 = lib.singleton.Singleton<ConfigManager>.instance.GetConfigByKey<WeaponSkillConfig>(ConfigIndex.WeaponSkillConfig, level);
            return cfg2;
        }
        public int exp
        {
            get;
            private set;
        }
        public WeaponSkillConfig curCfg
        {
            get;
            private set;
        }
        public void SetExp(int _exp)
        {
            this.exp = _exp;
            WeaponSkillConfig cfg = GetWeaponSkillConfig(_exp);
            curCfg = cfg;
        }

    }
    /// <summary>
    /// 排位赛
    /// </summary>
    public class LadderTournament
    {
        private static Dictionary<int, RankConfig> rankDic; //项星星数对应排位
        private static RankConfig mDefaultCfg;
        /// <summary>
        /// The first call gives every Rank row one entry per star in its inclusive Star[0]..Star[1]
        /// range, so a row with Star [6,10] covers stars 6 to 10. A row with -1 at either end
        /// becomes the fallback instead, and the last such row wins. A star already claimed by an
        /// earlier row is logged and keeps that first row. A star outside every range returns the
        /// fallback, which is null if no row used -1.
        /// </summary>
        private static RankConfig GetRankCfgByStar(int _star)
        {
            if (rankDic == null)
            {//创建rankdic
                rankDic = new Dictionary<int, RankConfig>();
                var cfg = ConfigManager.instance.GetConfigDic<RankConfig>(ConfigIndex.Rank);
                foreach (KeyValuePair<int, IConfig> pair in cfg)
                {
                    RankConfig rfCfg = pair.Value as RankConfig;
                    if (rfCfg != null)
                    {
                        if (rfCfg.Star[0] == -1 || rfCfg.Star[1] == -1)
                        {
                            mDefaultCfg = rfCfg;
                        }
                        else
                        {
                            for (int i = rfCfg.Star[0]; i <= rfCfg.Star[1]; i++)
                            {
                                if (rankDic.ContainsKey(i))
                                {
                                    Debug.LogError("天梯等级星星数重复:" + i + " rank:" + rfCfg.id);
                                }
                                else
                                {
                                    rankDic.Add(i, rfCfg);
                                }
                            }
                        }
                    }
                }
            }
            //rankDic是否包括_star
            if (rankDic.ContainsKey(_star))
            {
                return rankDic[_star];
            }
            else
            {
                return mDefaultCfg;
            }
        }
        /// <summary>
        /// 当前排位总的小星星数
        /// </summary>
        public int totalStar {
            // The size of the current rank's star range, so Star [6,10] gives 5; when the upper
            // bound is below the lower one, 5 is returned instead. cfg must be set.
            get
            {
                if (cfg.Star[1] >= cfg.Star[0])
                {
                    return cfg.Star[1] - cfg.Star[0] + 1;
                }
                return 5;
            } 
        }
        /// <summary>
        /// 当前拥有星星总数
        /// </summary>
        public int star
        {
            get;
            private set;
        }
        /// <summary>
        /// 距离下级还有几颗星星
        /// </summary>
        public int restStar
        {
            get;
            private set;
        }
        /// <summary>
        /// 当前排位
        /// </summary>
        public int rank
        {
            get;
            private set;
        }
        /// <summary>
        /// 当前排位Cfg
        /// </summary>
        public RankConfig cfg
        {
            get;
            private set;
        }
        /// <summary>
        /// 是否传说(5星后)，0默认，1入门，2高级，
        /// </summary>
        public int legend
        {
            get; private set;
        }


        public void SetStar(int _star)
        {
            star = _star;
            RecheckStar();
        }

        private void RecheckStar()
        {
            // With legend 0 the rank comes from the star table, and with any other legend it is
            // the fallback row. restStar is the star's offset within its rank's range, so star 8
            // in a [6,10] rank gives 2. If no row is found, cfg becomes null while restStar and
            // rank keep their previous values.
            if (legend == 0)
            {
                cfg = GetRankCfgByStar(star);
                if (cfg != null)
                {
                    restStar = star - cfg.Star[0];
                    rank = cfg.id;
                }
                else
                {
                    Debug.LogError("出现找不到排名的星星数：" + star);
                }
            }
            else 
            {
                cfg = mDefaultCfg;
                if (cfg != null)
                {
                    restStar = star - cfg.Star[0];
                    rank = cfg.id;
                }
            }
        }
        public void SetLegend(int _legend)
        {
            legend = _legend;
            RecheckStar();
        }

        /// <summary>
        /// Returns 1 when _rank lies in the current config's inclusive AddRank range, -1 when it
        /// lies in DelRank, and 0 otherwise. AddRank is tested first, so a rank inside both ranges
        /// gives 1.
        /// </summary>
        public int CheckAddOrRemove(int _rank)
        {
            if (_rank >= cfg.AddRank[0] && _rank <= cfg.AddRank[1])
            {
                return 1;
            }
            if (_rank >= cfg.DelRank[0] && _rank <= cfg.DelRank[1])
            {
                return -1;
            }
            return 0;
        }
    }

}
