/*
 * Owns every player in the fight, real and AI, and routes per-player input and frame ticks to
 * them. AddPlayer and AddAI give each player a random unused spawn point and the next free team.
 * Once accumulated logic time passes 100, OnLogicFrame requests player info once and, when
 * GlobalDefine.AddPlayer is on, tops the roster up with AI players. Lookups by id, the full role
 * list and each player's list of others are cached and rebuilt lazily; roster changes call
 * ClearCache so these caches stay current. ClearAllPlayer destroys the players and resets spawn,
 * team and timing state for another match.
 */
using System.Collections.Generic;
using System.Linq;
using Lib.Fight.Manager;
using Lib.Role;
using lib.exportConfig;
using lib.singleton;
using UnityEngine;
using lib.Manager;
using lib.utils;
using AIPlayerData;
using lib.resource;
using WELDAREX.UI.Component.Data;

namespace lib.Manager
{
    public class PlayerManager : Singleton<PlayerManager>, ITick
    {
        /// <summary>
        /// Source list of players; its order is the tick order and the base for every cache below.
        /// </summary>
        private List<Player> m_playerList = new List<Player>();
        /// <summary>
        /// The player whose id matches the logged-in id; null until that player is added.
        /// </summary>
        public Player m_mainPlayer
        {
            get;
            set;
        }

        public GameObject mPrefab;

        /// <summary>
        /// Cache of all other players as IRole, keyed by player id; filled by GetOtherPlayerList
        /// and emptied by ClearCache.
        /// </summary>
        public Dictionary<int, IRole[]> mOtherPlayerList = new Dictionary<int, IRole[]>();
        public Dictionary<int, Player> mPlayerDic = new Dictionary<int, Player>();

        private EnemyTreeManager mTreeManager;

        /// <summary>
        /// Logic time accumulated since the last ClearAllPlayer; the AI filling and the info
        /// request wait until it exceeds 100.
        /// </summary>
        private int mAddPlayerCount;
        private bool mHasAddPlayer;

        /// <summary>
        /// Hands out team numbers 0 to 15 in order, so each of the first 16 players gets its own
        /// team; the 17th call refills the pool and gets 0 again.
        /// </summary>
        int GetTeam(int _id)
        {
            if (restTeam == null || restTeam.Count <= 0)
            {
                restTeam = new List<int>();
                for (int i = 0; i < 16; i++)
                {
                    restTeam.Add(i);
                }
            }

            int _result = restTeam[0];
            restTeam.RemoveAt(0);
            return _result;
        }

        //更新玩家的外形
        public void UpdatePlayerView(int _playerId)
        {
            Player _role = this.GetPlayer(_playerId);
            if (_role != null)
            {
                _role.ResetSuit();
            }
        }

        public int playerCount
        {
            get { return m_playerList.Count; }
        }

        public List<IRole> mPlayerList;

        private List<int> restTeam;

        /// <summary>
        /// 生成敌人后的出生地点缓存
        /// </summary>
        private List<Assets.Scripts.Scene.Vo.PointVo> restPosition;

        /// <summary>
        /// Draws a random spawn point without replacement from the map's player points; once all
        /// are used, the pool refills, so with 12 points a 13th player can share a point.
        /// </summary>
        Vector2 GetPosition()
        {
            if (restPosition == null || restPosition.Count <= 0)
            {
                restPosition = new List<Assets.Scripts.Scene.Vo.PointVo>();
                restPosition.AddRange(lib.singleton.Singleton<Assets.Scripts.Scene.MapDataMgr>.instance.mapData.listPlayerPoint);
                Debug.LogError("玩家出生点的数量：" + restPosition.Count);
            }

            Assets.Scripts.Scene.Vo.PointVo _point =
                restPosition[lib.utils.RandomUtils.Range(0, restPosition.Count)];

            // Removing the drawn point keeps a second player from spawning there until the pool is
            // refilled.
            restPosition.Remove(_point);

            return new Vector2(_point.posX,_point.posY);
        }

        public Vector3 GetMyPosition()
        {
            if (m_mainPlayer == null)
            {
                return Vector3.zero;
            }

            return m_mainPlayer.position;
        }

        public void RemovePlayer(Player _player)
        {
            m_playerList.Remove(_player);
            Lib.Define.GlobalDefine.ChangeWalkRange(m_playerList.Count);
            ClearCache();
        }

        public void Init()
        {
            mTreeManager = EnemyTreeManager.instance;
        }

        /// <summary>
        /// Adds a real player; the passed position is replaced by one from GetPosition.
        /// </summary>
        public void AddPlayer(int _id, Vector3 _origionPos)
        {
            // The random seed is reset from the player's id before the spawn draw, so the draw
            // that follows is tied to this id.
            lib.utils.RandomUtils.ResetSeedByPlayerId(_id);
            _origionPos = GetPosition();
            Debug.LogError("增加玩家：" + _id);

            Player _player = new Player(_id, null, 1, 0);
            _player.SetPosition(_origionPos);
            _player.TeamId=GetTeam(_id);
            m_playerList.Add(_player);

            if (_id == Assets.Scripts.UI.Login.LoginDataManager.instance.playerId)
            {
                m_mainPlayer = _player;
                // During playback the recorded local player is not treated as self.
                if (Lib.Fight.Data.GameRecordData.IsPlayRecord)
                {
                    m_mainPlayer.isSelf = false;
                }
            }

            ClearCache();
        }

        /// <summary>
        /// Adds an AI player whose difficulty level is looked up from the star count; it gets a
        /// random name, and AIPlayerDataManager tracks its id.
        /// </summary>
        public void AddAI(int _id, Vector3 _origionPos,int _starCount)
        {
            lib.exportConfig.LevelConfig levelConfig = Assets.Scripts.Data.LevelItem.GetLevelConfigByExp(_starCount);
            Debug.LogError("增加AI：难度" + levelConfig.titleLevel + " 星星数：" + _starCount);
            Player _player = new Player(_id, new Assets.Lib.Fight.Action.PlayerAI.PlayerAI(), levelConfig.titleLevel, _starCount);
            _origionPos = GetPosition();
            _player.SetPosition(_origionPos);
            m_playerList.Add(_player);


            Assets.Scripts.UI.RoleData.PlayerDataManager.instance.SetPlayerName(_id, lib.utils.NameUtils.RandomName2());

            _player.TeamId=GetTeam(_id);

            AIPlayerDataManager.instance.AddAI(_id);

            ClearCache();
        }

        private List<int> mAIDifficult; //AI当前设置的难度
        private bool mHasRequestPlayerInfo;

        public void OnLogicFrame(int _deltaTime)
        {
            Lib.DebugUtils.FightLog.StartPath("PlayerLogic");

            // The delta accumulates every frame and is reset only by ClearAllPlayer; e.g. with
            // deltas of 33, the threshold is passed on the fourth frame, at 132.
            mAddPlayerCount += _deltaTime;
            if (mAddPlayerCount > 100 && !mHasRequestPlayerInfo)
            {
                mHasRequestPlayerInfo = true;
                Assets.Scripts.GameProgress.GameProgressManager.instance.RequestPlayerInfo();

            }
            if (mAddPlayerCount > 100 && !mHasAddPlayer && Lib.Define.GlobalDefine.AddPlayer)
            {
                AIPlayerDataManager.instance.Clear();
                mHasAddPlayer = true;

                Assets.Lib.config.PlayerName.mBoyName = true;

                mAIDifficult = new List<int>();
                foreach (Player _player in m_playerList)
                {
                    Assets.Scripts.Data.PlayerData _playerData = Assets.Scripts.UI.RoleData.PlayerDataManager.instance.GetOrAddPlayer(_player.id);
                    // Each existing player adds two candidate star counts, half and full; a count
                    // of 75 gives 37 and 75, since the division is integer.
                    mAIDifficult.Add(_playerData.difficultStarCount / 2);
                    mAIDifficult.Add(_playerData.difficultStarCount);
                }

                // With fewer than 9 players, three AIs with random star counts are added first,
                // their upper bounds rising from 200 to 400.
                if (m_playerList.Count < 9)
                {
                    // AI ids are the negated player count at call time, so with 3 players the
                    // three calls give -3, -4 and -5; with no players the first id is 0.
                    AddAI(-1 * m_playerList.Count, Vector3.zero, RandomUtils.Range(10, 200));
                    AddAI(-1 * m_playerList.Count, Vector3.zero, RandomUtils.Range(10, 300));
                    AddAI(-1 * m_playerList.Count, Vector3.zero, RandomUtils.Range(10, 400));
                }
                // Then AIs are added until there are 12 players, each taking a star count from the
                // candidates gathered above, so their difficulty follows the players present
                // before the filling.
                while (m_playerList.Count < 12)
                {
                    AddAI(-1 * m_playerList.Count, Vector3.zero,mAIDifficult[RandomUtils.Range(0,mAIDifficult.Count)]);
                }
                AIPlayerDataManager.instance.StartRandomSuit();
                
            }


            // mTreeManager is set by Init, so Init must run before the first logic frame; each
            // player is then handed to it and ticked, in list order.
            for (int i = 0; i < m_playerList.Count; i++)
            {
                mTreeManager.AddEnemy(m_playerList[i]);
                m_playerList[i].OnLogicFrame(_deltaTime);
            }
            Lib.DebugUtils.FightLog.EndPath();

        }

        public void OnDisplayFrame(int _deltaTime)
        {
            for (int i = 0; i < m_playerList.Count; i++)
            {
                m_playerList[i].OnDisplayFrame(_deltaTime);
            }
        }

        public void OnDisplayFrameEnd()
        {
        }

        public void OnNatureFrame(int _deltaTime)
        {
            for (int i = 0; i < m_playerList.Count; i++)
            {
                m_playerList[i].OnNatureFrame(_deltaTime);
            }
        }

        /// <summary>
        /// This and the following input handlers find the player through GetPlayer and do nothing
        /// for unknown ids.
        /// </summary>
        public void OnKeyDown(int _playerId, int _keyCode)
        {
            Player _player = this.GetPlayer(_playerId);
            if (_player == null)
            {
                return;
            }
            _player.OnKeyDown(_keyCode);
        }

        public void OnKeyUp(int _playerId, int _keyCode)
        {
            Player _player = this.GetPlayer(_playerId);
            if (_player == null)
            {
                return;
            }
            _player.OnKeyUp(_keyCode);
        }

        public void SetMoveTo(int _playerId, float _x, float _y)
        {
            Player _player = this.GetPlayer(_playerId);
            if (_player == null)
            {
                return;
            }

            _player.SetMoveTo(_x, _y);
        }

        public void SetEmotion(int _playerId, int _emotion)
        {
            Player _player = this.GetPlayer(_playerId);
            if (_player == null)
            {
                return;
            }

            _player.SetEmotion(_emotion);
        }

        public void SetTalk(int _playerId, int _talk)
        {
            Player _player = this.GetPlayer(_playerId);
            if (_player == null)
            {
                return;
            }

            _player.SetTalk(_talk);
        }

        public void UseSkill(int _playerId, int _skill)
        {
            Player _player = this.GetPlayer(_playerId);
            if (_player == null)
            {
                return;
            }
            _player.UseSkill(_skill);
        }

        public void OnMouseDown(int _playerId, float _x, float _y)
        {
            Player _player = this.GetPlayer(_playerId);
            if (_player == null)
            {
                return;
            }

            _player.OnMouseDown(_x, _y, false);
        }

        public void SetShooting(int _playerId, bool _value)
        {
            Player _player = this.GetPlayer(_playerId);
            if (_player == null)
            {
                return;
            }

            _player.SetShoot(_value);
        }

        public void SetMoveDir(int _playerId, float _x, float _y)
        {
            Player _player = this.GetPlayer(_playerId);
            if (_player == null)
            {
                return;
            }

            _player.SetMoveDir(_x, _y);
        }

        public void SetProtectShield(int _playerId, bool _hasShield)
        {
            Player _player = this.GetPlayer(_playerId);
            if (_player == null)
            {
                return;
            }

            _player.SetProtectShield(_hasShield);
        }

        public void MainPlayerMouseDown(float _x, float _y)
        {
            if (m_mainPlayer == null)
            {
                return;
            }

            m_mainPlayer.OnClientMouseDown(_x, _y);
        }

        /// <summary>
        /// Misses are cached too: a null result stays until ClearCache, which AddPlayer, AddAI and
        /// RemovePlayer call, so a newly added id is found.
        /// </summary>
        public Player GetPlayer(int _id)
        {
            if (!mPlayerDic.ContainsKey(_id))
            {
                mPlayerDic.Add(_id, m_playerList.FirstOrDefault(player => player.id == _id));
            }

            return mPlayerDic[_id];
        }

        /// <summary>
        /// Returns a cached IRole copy of the list; it is rebuilt after ClearCache, so holders of
        /// an older copy do not see later changes.
        /// </summary>
        public List<IRole> GetPlayerList()
        {
            if (mPlayerList == null)
            {
                mPlayerList = m_playerList.Cast<IRole>().ToList();
            }

            return mPlayerList;
        }

        /// <summary>
        /// Built once per id from all players except that id, then served from the cache until
        /// ClearCache.
        /// </summary>
        public IRole[] GetOtherPlayerList(int _id)
        {
            if (!mOtherPlayerList.ContainsKey(_id))
            {
                IRole[] _result = m_playerList.Where(_player => _player.id != _id).Cast<IRole>().ToArray();
                mOtherPlayerList.Add(_id, _result);
            }

            return mOtherPlayerList[_id];
        }

        /// <summary>
        /// Resets the team and spawn pools and the timer and flag that gate AI filling, then
        /// destroys every player.
        /// </summary>
        public void ClearAllPlayer()
        {
            restTeam = null;
            restPosition = null;
            mAddPlayerCount = 0;
            mHasAddPlayer = false;


            // The loop walks the separate list built by GetPlayerList, so changes to m_playerList
            // during Destroy do not disturb it.
            List<IRole> _list = GetPlayerList();
            foreach (IRole _role in _list)
            {
                _role.Destroy();
            }

            ClearCache();
            Lib.Define.GlobalDefine.ChangeWalkRange(m_playerList.Count);
        }

        /// <summary>
        /// Drops the id lookup, full-list and others caches; call it after any change to
        /// m_playerList.
        /// </summary>
        public void ClearCache()
        {
            mPlayerList = null;
            mOtherPlayerList.Clear();
            mPlayerDic.Clear();
        }
    }
}
