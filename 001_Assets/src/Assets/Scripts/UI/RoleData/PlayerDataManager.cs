/*
 * Keeps the match's player records: the local player's own record, a list of every player in the
 * match, and a dictionary that caches lookups by id. Most setters go through GetOrAddPlayer, which
 * creates a record through AddPlayer the first time an id is seen and then caches it. Score
 * changes set a dirty flag, and ResetPlayerRank re-sorts and re-ranks only while that flag is set,
 * then refreshes the game UI. Reset empties both collections between matches and resets the same
 * self record in place.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using lib;
using lib.singleton;
using UnityEngine;
using lib.utils;
using Lib.Data;
using Lib.Define;
using Assets.Scripts.UI.Login;
using Assets.Scripts.Data;

namespace Assets.Scripts.UI.RoleData
{
    public class PlayerDataManager : Singleton<PlayerDataManager>
    {
        #region 玩家各项属性
        /// <summary>
        /// Reads a value from the local player's record, not from the list.
        /// </summary>
        public int testFlag
        {
            get
            {
                return selfData.info.test_flag;
            }
        }
        /// <summary>
        /// Reads and writes the event id stored on the local player's record.
        /// </summary>
        public int myRecordEvent
        {
            get { return selfData.info.event_id; }
            set { selfData.info.event_id = value; }
        }
        #endregion
        public PlayerData selfData
        {
            get { return this.mSelfData; }
        }
        /// <summary>
        /// The same instance is kept for the manager's lifetime, because Reset clears it in place;
        /// AddPlayer puts this instance into the list when the ids match.
        /// </summary>
        private PlayerData mSelfData;
        /// <summary>
        /// Holds every player in the match, in the order of the last score sort; ranks are written
        /// onto these objects.
        /// </summary>
        private List<PlayerData> mPlayerDataList = new List<PlayerData>();
        /// <summary>
        /// Filled only by GetOrAddPlayer, so a player added through SetScore or AddScore enters it
        /// on the first GetOrAddPlayer call for that id.
        /// </summary>
        public Dictionary<int, PlayerData> mPlayerDic = new Dictionary<int, PlayerData>();
        /// <summary>
        /// Dirty flag: set by score changes and Reset, cleared after ResetPlayerRank recomputes
        /// ranks.
        /// </summary>
        private bool mNeedRecheck = true;
        /// <summary>
        /// Once set, AddScore ignores further points until Reset.
        /// </summary>
        public bool hasWin = false;

        #region 构造函数
        public PlayerDataManager()
        {
            InitSelfData();
        }
        #endregion

        #region 初始化数据
        public void InitSelfData()
        {
            mSelfData = new PlayerData();
            // Mobile builds mark the local player with client mode 1; other platforms keep the
            // PlayerData default.
            if(Application.isMobilePlatform)
            {
                mSelfData.clientMode = 1;
            }
        }
        #endregion

        #region 设置玩家名字
        public void SetPlayerName(int _playerId, string _name)
        {
            PlayerData player = GetOrAddPlayer(_playerId);
            player.name = _name;
            
            UIManager.instance.UpdateUI(UIDefine.GameUI);
        }
        #endregion

        #region 设置玩家客户端模式
        public void SetClientMode(int _playerId, int _mode)
        {
            PlayerData player = GetOrAddPlayer(_playerId);
            player.clientMode = _mode;
        }
        #endregion

        #region 设置玩家备战经验值
        public void SetDifficultExp(int _playerId, int _count)
        {
            PlayerData player = GetOrAddPlayer(_playerId);
            player.difficultStarCount = _count;
        }
        #endregion

        #region 设置星星数量
        public void SetRankStar(int _playerId, int _count)
        {
            // For the local player the server's star count is only compared with the local one and
            // logged on mismatch, never stored; other players take the server value.
            if(_playerId == LoginDataManager.instance.playerId)
            {
                if(selfData.curStar != _count)
                {
                    Debug.LogError("发过来的玩家自己的星星数不对！！玩家星星数：" + selfData.curStar + "  服务器数量：" + _count);
                }
            }
            else
            {
                PlayerData player = GetOrAddPlayer(_playerId);
                player.curStar = _count;
            }
        }
        #endregion

        #region 增加角色
        /// <summary>
        /// No duplicate check is done here, so callers look the id up first.
        /// </summary>
        public void AddPlayer(int _pId)
        {
            // The local player's id reuses selfData so list entries and selfData stay one object;
            // any other id gets a new record with a default name built from the id.
            if(_pId == selfData.id)
            {
                mPlayerDataList.Add(selfData);
            }
            else
            {
                PlayerData player = new PlayerData
                {
                    id = _pId,
                    name = "玩家" + _pId.ToString()
                };
                mPlayerDataList.Add(player);
            }
            
            UIManager.instance.UpdateUI(UIDefine.GameUI);
        }
        #endregion

        #region 设置分数
        public void SetScore(int _playerId, int _score)
        {
            PlayerData player = mPlayerDataList.FirstOrDefault(delegate (PlayerData _player)
            {
                return _player.id == _playerId;
            });
            // A missing player is added first; the second search then returns the object AddPlayer
            // stored, which is selfData when the id matches it.
            if(player == null)
            {
                AddPlayer(_playerId);
            }
            player = mPlayerDataList.FirstOrDefault(delegate (PlayerData _player)
            {
                return _player.id == _playerId;
            });
            player.curScore = _score;
            // Marks ranks stale; nothing is re-sorted until ResetPlayerRank runs.
            mNeedRecheck = true;
        }
        #endregion

        #region 获取或创建角色
        public PlayerData GetOrAddPlayer(int _playerId)
        {
            // Cache hit returns at once; otherwise the list is searched, and a missing id is
            // added, looked up again and cached before returning.
            if(mPlayerDic.ContainsKey(_playerId))
            {
                return mPlayerDic[_playerId];
            }
            else
            {
                PlayerData player = mPlayerDataList.FirstOrDefault(delegate (PlayerData _player)
                {
                    return _player.id == _playerId;
                });
                if(player == null)
                {
                    AddPlayer(_playerId);
                }
                else
                {
                    mPlayerDic.Add(_playerId, player);
                    return player;
                }
                player = mPlayerDataList.FirstOrDefault(delegate (PlayerData _player)
                {
                    return _player.id == _playerId;
                });
                mPlayerDic.Add(_playerId, player);
                return player;
            }
        }
        #endregion

        #region 加分
        public void AddScore(int _playerId, int _score)
        {
            // After a win, scoring stops so the final standings stay fixed.
            if(hasWin)
            {
                return;
            }
            PlayerData player = mPlayerDataList.FirstOrDefault(delegate (PlayerData _player)
            {
                return _player.id == _playerId;
            });
            if(player == null)
            {
                Debug.LogError("玩家" + _playerId + "之前未被添加！！");
                AddPlayer(_playerId);
            }
            player = mPlayerDataList.FirstOrDefault(delegate (PlayerData _player)
            {
                return _player.id == _playerId;
            });
            player.curScore += _score;
            mNeedRecheck = true;
            
        }
        #endregion

        #region 重新排序排名
        /// <summary>
        /// Ranks follow competition style: equal scores share a rank and the next distinct score
        /// takes its list position plus one. Example: sorted scores 50, 50, 30 give ranks 1, 1, 3.
        /// </summary>
        public void ResetPlayerRank()
        {
            if(!mNeedRecheck)
            {
                return;
            }
            mPlayerDataList.Sort(PlayerData.SortByScore);
            // Starting at -1 means the first entry normally opens a new score group with rank 1.
            int curScore = -1;
            int curRank = 1;
            for (int i = 0; i < mPlayerDataList.Count; i++)
            {
                if(mPlayerDataList[i].curScore == curScore)
                {
                    mPlayerDataList[i].rank = curRank;
                }
                else
                {
                    curScore = mPlayerDataList[i].curScore;
                    curRank = i + 1;
                    mPlayerDataList[i].rank = curRank;
                }
            }
            UIManager.instance.UpdateUI(UIDefine.GameUI);
            mNeedRecheck = false;
        }
        #endregion

        #region 获得玩家名次
        public int GetPlayerRank(int _pId)
        {
            PlayerData player = GetOrAddPlayer(_pId);
            return player.rank;
        }
        #endregion

        public int GetClientMode(int _pId)
        {
            PlayerData player = GetOrAddPlayer(_pId);
            return player.clientMode;
        }

        #region 获取玩家列表
        /// <summary>
        /// Returns the live list, not a copy, so callers see later sorts and additions.
        /// </summary>
        public List<PlayerData> GetPlayerList()
        {
            return mPlayerDataList;
        }
        #endregion

        #region 重置数据
        public void Reset()
        {
            mPlayerDataList.Clear();
            mPlayerDic.Clear();
            mSelfData.Reset();
            hasWin = false;
            // Forces the next ResetPlayerRank to recompute even if no score changes arrive.
            mNeedRecheck = true;
        }
        #endregion
    }
}
