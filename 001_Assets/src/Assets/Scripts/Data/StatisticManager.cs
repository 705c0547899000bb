/*
 * Collects per-match combat statistics. Each player id gets a PlayerScore, and every add call also
 * feeds a shared total PlayerScore with id 0. A PlayerScore keeps one WeaponScore per weapon plus
 * kill, death, support and best-streak counts, and turns them into efficiency rankings and display
 * rows. Damage and score go to the player's current weapon, and score is filed under the current
 * die type, so both must be set before those calls. ClearAll starts a fresh collection.
 */
using UnityEngine;
using lib.singleton;
using System.Collections.Generic;
using lib.config;
using lib.exportConfig;
using Lib.Role;

namespace Assets.Scripts.Data
{
    public class StatisticManager : Singleton<StatisticManager>
    {
        /// <summary>
        /// Created per player id on first use by AddOrGetPlayerScore.
        /// </summary>
        private Dictionary<int, PlayerScore> mPlayerScores = new Dictionary<int, PlayerScore>();
        /// <summary>
        /// The aggregate across all players. It has no weapon of its own, so AddOrGetPlayerScore
        /// copies the acting player's weapon onto it before each update.
        /// </summary>
        private PlayerScore mTotalSocre = new PlayerScore(0);
        /// <summary>
        /// Applied to a player's score the next time that score is accessed; the total receives it
        /// at once in SetCurDieType.
        /// </summary>
        private RoleType mCurDieType;

        public void SetCurWeapon(int _playerId, int _weapon)
        {
            // AddOrGetPlayerScore runs before the new weapon is stored, so the total keeps the
            // player's previous weapon until the next call that goes through AddOrGetPlayerScore.
            AddOrGetPlayerScore(_playerId).SetCurWeapon(_weapon);
        }
        public void SetCurDieType(RoleType _type)
        {
            mCurDieType = _type;
            mTotalSocre.SetCurDieType(_type);
        }

        public void AddWeaponTime(int _playerId, int _weapon, int _time)
        {
            // Time is credited to the weapon passed in, for both the player and the total.
            AddOrGetPlayerScore(_playerId).AddWeaponTime(_weapon, _time);
            mTotalSocre.AddWeaponTime(_weapon, _time);
        }

        public void AddWeaponDamage(int _playerId, int _damage)
        {
            // Uses the current weapon: the player's own for its entry, and the one just copied
            // onto the total for the aggregate. A player whose weapon was never set uses the
            // default id 0.
            AddOrGetPlayerScore(_playerId).AddWeaponDamage(_damage);
            mTotalSocre.AddWeaponDamage(_damage);
        }
        public void AddWeaponScore(int _playerId, int _score)
        {
            // Filed under the current die type, so SetCurDieType must come before the score for a
            // kill. Die types other than Enemy and Player add nothing.
            AddOrGetPlayerScore(_playerId).AddWeaponScore(_score);
            mTotalSocre.AddWeaponScore(_score);
        }
        public void AddKillMonsterCount(int _playerId, int _monsterType)
        {
            AddOrGetPlayerScore(_playerId).AddKillMonsterCount(_monsterType);
            mTotalSocre.AddKillMonsterCount(_monsterType);
        }
        public void AddKillPlayerCount(int _playerId)
        {
            AddOrGetPlayerScore(_playerId).AddKillPlayerCount();
            mTotalSocre.AddKillPlayerCount();
        }

        public void AddDieCount(int _playerId)
        {
            AddOrGetPlayerScore(_playerId).AddDieCount();
            mTotalSocre.AddDieCount();
        }
        public void AddSupportCount(int _playerId)
        {
            AddOrGetPlayerScore(_playerId).AddSupportCount();
            mTotalSocre.AddSupportCount();
        }
        public void AddTitleCount(int _playerId, int _count)
        {
            // The count is a streak length, and each PlayerScore keeps only the highest value it
            // has seen.
            AddOrGetPlayerScore(_playerId).AddTitleCount( _count);
            mTotalSocre.AddTitleCount(_count);
        }

        public void ShowAllStatisticData()
        {
            Debug.Log(mTotalSocre.ShowAllStatisticData());
        }
        public List<StatisticData> ShowAllStatisticData1(int _playerId)
        {
            // Because this goes through AddOrGetPlayerScore, querying an unknown id creates an
            // empty entry for it.
            return AddOrGetPlayerScore(_playerId).ShowAllStatisticData1();
        }
        public List<WeaponScore> GetWeaponScoreList(int _playerId)
        {
           return AddOrGetPlayerScore(_playerId).GetWeaponScoreList();
        }
        public PlayerScore AddOrGetPlayerScore(int _playerId)
        {
            // Every access refreshes the player's die type from the manager and copies that
            // player's current weapon onto the total, which lets the aggregate calls that follow
            // credit the same weapon.
            if (!mPlayerScores.ContainsKey(_playerId))
            {
                mPlayerScores.Add(_playerId, new PlayerScore(_playerId));
            }
            mPlayerScores[_playerId].SetCurDieType(mCurDieType);
            mTotalSocre.SetCurWeapon(mPlayerScores[_playerId].curWeapon);
            return mPlayerScores[_playerId];
        }

        public void ClearAll()
        {
            // Replaces all scores with fresh objects but keeps mCurDieType for later entries.
            mPlayerScores.Clear();
            mTotalSocre = new PlayerScore(0);
        }

    }
    public class PlayerScore
    {
        private int mPlayerId;
        private int mCurWeapon;
        private RoleType mCurDieType;
        /// <summary>
        /// key:武器id
        /// </summary>
        private Dictionary<int, WeaponScore> mWeaponScoreDic = new Dictionary<int, WeaponScore>();
        /// <summary>
        /// key怪物id
        /// </summary>
        private Dictionary<int, int> mKillMonsterDic = new Dictionary<int, int>();
        private int mKillPlayer;
        private int mKillTitle;
        private int mDieCount;
        private int mSupportCount;
        public PlayerScore(int _id)
        {
            mPlayerId = _id;
        }
        public int curWeapon
        {
            get { return mCurWeapon; }
        }
        public void SetCurWeapon(int _weapon)
        {
            mCurWeapon = _weapon;
        }

        public void SetCurDieType(RoleType _type)
        {
            mCurDieType = _type;
        }
        /// <summary>
        /// Comparison that sorts pairs by value from highest to lowest; ShowMonsterStatisticData
        /// uses it.
        /// </summary>
        private static int SortPair(KeyValuePair<int, int> _pair1, KeyValuePair<int, int> _pair2)
        {
            return _pair2.Value - _pair1.Value;
        }
        #region Getter/Setter
        public int KillCount
        {
            get
            {
                return mKillPlayer;
            }
        }
        
        public int DieCount
        {
            get
            {
                return mDieCount;
            }
        }
        public int SupportCount
        {
            get
            {
                return mSupportCount;
            }
        }
        #endregion
        #region AddMethod
        public void AddWeaponTime(int _weapon, int _time)
        {
            // Creates the weapon's WeaponScore on first use, so the weapon id needs a Weapon
            // config entry.
            if (mWeaponScoreDic.ContainsKey(_weapon))
            {
                mWeaponScoreDic[_weapon].time += _time;
            }
            else
            {
                mWeaponScoreDic.Add(_weapon, new WeaponScore(_weapon) { time = _time });
            }
        }
        public void AddWeaponDamage(int _weapon, int _damage)
        {
            if (mWeaponScoreDic.ContainsKey(_weapon))
            {
                mWeaponScoreDic[_weapon].damage += _damage;
            }
            else
            {
                mWeaponScoreDic.Add(_weapon, new WeaponScore(_weapon) { damage = _damage });
            }
        }
        public void AddWeaponDamage(int _damage)
        {
            AddWeaponDamage(mCurWeapon, _damage);
        }
        public void AddWeaponScore(int _weapon, int _score, RoleType _type)
        {
            // Adds _score to the enemy or the player share and to totalScore, so totalScore equals
            // monsterScore plus playerScore. Any other RoleType changes nothing and creates no
            // entry.
            switch (_type)
            {
                case RoleType.Enemy:
                    if (mWeaponScoreDic.ContainsKey(_weapon))
                    {
                        mWeaponScoreDic[_weapon].monsterScore += _score;
                        mWeaponScoreDic[_weapon].totalScore += _score;
                    }
                    else
                    {
                        mWeaponScoreDic.Add(_weapon, new WeaponScore(_weapon) { monsterScore = _score, totalScore = _score });
                    }
                    break;
                case RoleType.Player:
                    if (mWeaponScoreDic.ContainsKey(_weapon))
                    {
                        mWeaponScoreDic[_weapon].playerScore += _score;
                        mWeaponScoreDic[_weapon].totalScore += _score;
                    }
                    else
                    {
                        mWeaponScoreDic.Add(_weapon, new WeaponScore(_weapon) { playerScore = _score, totalScore = _score });
                    }
                    break;
            }
        }
        public void AddWeaponScore(int _score, RoleType _type)
        {
            AddWeaponScore(mCurWeapon, _score, _type);
        }
        public void AddWeaponScore(int _score)
        {
            AddWeaponScore(mCurWeapon, _score, mCurDieType);
        }
        public void AddKillMonsterCount(int _monsterType)
        {
            if (mKillMonsterDic.ContainsKey(_monsterType))
            {
                mKillMonsterDic[_monsterType]++;
            }
            else
            {
                mKillMonsterDic.Add(_monsterType, 1);
            }
        }
        public void AddKillPlayerCount()
        {
            mKillPlayer++;
        }

        public void AddDieCount()
        {
            mDieCount++;
        }
        public void AddSupportCount()
        {
            mSupportCount++;
        }
        public void AddTitleCount(int _count)
        {
            // Keeps the maximum, so counts of 3 and then 2 leave 3.
            if (mKillTitle < _count)
            {
                mKillTitle = _count;
            }
        }
        #endregion
        #region pulbic method
        public List<StatisticData> ShowAllStatisticData1()
        {
            // Builds the three rows for the statistics panel, and only the best-scoring weapon row
            // carries an icon. When no weapon qualifies, id 0 is looked up, which gives "无" and an
            // empty icon if there is no config for it.
            List<StatisticData> list = new List<StatisticData>();
            list.Add(new StatisticData() { title = "杀人数", content = mKillPlayer.ToString()});
            list.Add(new StatisticData() { title = "最高连杀", content = mKillTitle.ToString()});
            int weaponId = GetMaxScoreWeapon();
            list.Add(new StatisticData() { title = "得分最高", icon =GetWeaponIcon(weaponId), content = GetWeaponName(weaponId)});
            return list;
        }

        public string ShowAllStatisticData()
        {
            string str = "";
            List<WeaponScore> list = GetWeaponScoreList();
            foreach (WeaponScore ws in list)
            {
                str += "\n" + ws.name + ":" + "时间:" + ws.time +  "\t杀怪效率：" + ws.monEfficiency + "\t杀人效率：" + ws.playerEfficiency + "\t总效率" + ws.efficiency;
            }
            return str;
        }

        public List<WeaponScore> GetWeaponScoreList()
        {
            // Returns a new list sorted from highest to lowest efficiency, but the WeaponScore
            // entries in it are the same objects this PlayerScore updates.
            List<WeaponScore> list = new List<WeaponScore>();
            foreach (var item in mWeaponScoreDic)
            {
                list.Add(item.Value);
            }
            list.Sort(WeaponScore.SortByEfficiency);
            return list;
        }
        private string GetWeaponName(int _id)
        {
            WeaponConfig weaponConfig = lib.singleton.Singleton<ConfigManager>.instance.GetConfigByKey<WeaponConfig>(ConfigIndex.Weapon, _id);
            if (weaponConfig != null)
            {
                return weaponConfig.name;
            }
            else
            {
                return "无";
            }
        }
        private string GetWeaponIcon(int _id)
        {
            WeaponConfig weaponConfig = lib.singleton.Singleton<ConfigManager>.instance.GetConfigByKey<WeaponConfig>(ConfigIndex.Weapon, _id);
            if (weaponConfig != null)
            {
                return weaponConfig.icon;
            }
            else
            {
                return "";
            }
        }
        public int GetBestEfficientWeapon()
        {
            // Only weapons with time above 3000 qualify. The first qualifying entry is taken
            // unconditionally, and a later one replaces it only with strictly higher efficiency,
            // so ties keep the earlier entry in dictionary order. Returns 0 when no weapon
            // qualifies.
            int weapon = 0;
            int score = 0;
            foreach (var item in mWeaponScoreDic)
            {
                if (item.Value.time > 3000)
                {
                    if (weapon == 0 || item.Value.efficiency > score)
                    {
                        weapon = item.Key;
                        score = item.Value.efficiency;
                    }
                }
            }
            return weapon;
        }

        public int GetMaxScoreWeapon()
        {
            // Same selection as GetBestEfficientWeapon, ranked by totalScore instead of
            // efficiency.
            int weapon = 0;
            int score = 0;
            foreach (var item in mWeaponScoreDic)
            {
                if (item.Value.time > 3000)
                {
                    if (weapon == 0 || item.Value.totalScore > score)
                    {
                        weapon = item.Key;
                        score = item.Value.totalScore;
                    }
                }
            }
            return weapon;
        }

        public string ShowMonsterStatisticData(Dictionary<int, int> _dic)
        {
            // Lists monster names with kill counts, highest count first, for any id-to-count
            // dictionary passed in. Ids with no Monster config are left out.
            string str = "";
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            foreach (KeyValuePair<int, int> values in _dic)
            {
                list.Add(values);
            }
            list.Sort(SortPair);
            foreach (KeyValuePair<int, int> values in list)
            {
                MonsterConfig config = lib.singleton.Singleton<ConfigManager>.instance.GetConfigByKey<MonsterConfig>(ConfigIndex.Monster, values.Key);
                if (config != null)
                {
                    str += "\n" + config.name + ":" + values.Value;
                }
            }
            return str;
        }
        #endregion
    }
    /// <summary>
    /// Accumulated figures for one weapon inside one PlayerScore.
    /// </summary>
    public class WeaponScore
    {
        public int weaponID;
        public string name { get; private set; }
        /// <summary>
        /// 不管切换武器还是被攻击打断，暂停或死亡也算时间
        /// </summary>
        public int time;
        public int monEfficiency
        {
            // Efficiency is score per 1000 units of time, using integer division: totalScore 45
            // over time 9000 gives 45000 / 9000 = 5. A time of 0 or less gives 0, and the same
            // rule applies to the two properties below.
            get
            {
                if (time <= 0)
                {
                    return 0;
                }
                else
                {
                    return monsterScore * 1000 / time; 
                }
            }
        }
        public int playerEfficiency
        {
            get
            {
                if (time <= 0)
                {
                    return 0;
                }
                else
                {
                    return playerScore * 1000 / time;
                }
            }
        }
        public int efficiency
        {
            get {
                if (time <= 0)
                {
                    return 0;
                }
                else
                {
                    return totalScore * 1000 / time;
                }
            }
        }
        public int damage;
        public int monsterScore;
        public int playerScore;
        public int totalScore;
        public WeaponScore(int _id)
        {
            weaponID = _id;
            // The name is copied from the Weapon config once, at construction, so the config must
            // exist for the id.
            WeaponConfig cfg = lib.singleton.Singleton<ConfigManager>.instance.GetConfigByKey<WeaponConfig>(ConfigIndex.Weapon, weaponID);
            name = cfg.name;
        }
        public static int SortByEfficiency(WeaponScore _score1, WeaponScore _score2)
        {
            // Comparison that sorts the highest efficiency first.
            return _score2.efficiency - _score1.efficiency;
        }
    }

    /// <summary>
    /// 统计界面点击统计数据
    /// </summary>
    public class StatisticData
    {
        public string title;
        public string content;
        /// <summary>
        /// Stays null unless set; only the best-weapon row fills it.
        /// </summary>
        public string icon;
    }
}
