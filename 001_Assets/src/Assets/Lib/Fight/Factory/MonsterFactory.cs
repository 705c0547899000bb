/*
 * Spawns enemies from configuration. CreateMonsterTeam looks up a team config and either lays out
 * its followers around a given point, or first spawns a leader there and lays the followers out
 * around the leader, linking each to it. Every spawn gets a fresh EnemyData from
 * GetOneMonsterData, is given a position and a facing vector, and is registered with EnemyManager.
 * Follower layout is picked by posType: 1 is a ring, 2 a square grid and 3 a line behind the
 * facing direction; any other value spawns no followers.
 */
using UnityEngine;
using lib.config;
using lib.singleton;
using lib.Manager;
using lib;
using lib.exportConfig;
using Lib.Role;
using lib.Data;
using Lib.Fight.action;
using Assets.Lib.Fight.Manager;

namespace Assets.Lib.Fight.Factory
{
    public class MonsterFactory : IMonsterFactory
    {
    	public void CreateMonsterTeam(int _team,Vector3 _position, float _face)
    	{
    		MonsterTeamConfig _config = ConfigManager.instance.GetConfigByKey<MonsterTeamConfig>(ConfigIndex.MonsterTeam,_team);
    		if(_config == null)
    		{
    			Debug.LogError("要创建的队伍不存在:"+_team);
    			return;
    		}
            // Without a leader, the followers are placed around _position and get no leader link.
            if (string.IsNullOrEmpty(_config.Leader))
            {
                CreateFollow(_config.Follow,_config.FollowType, _config.posType, _config.count, _config.param1, _config.param2, _position, _face);
            }
            else
            {
                // CreateLeader returns null when the name does not resolve, and then no
                // followers are spawned.
                Enemy _leader = CreateLeader(_config.Leader, _position, _face);
                if (_leader == null)
                {
                    return;
                }
                CreateFollow(_config.Follow, _config.FollowType, _config.posType, _config.count, _config.param1, _config.param2, _leader, _face);
            }
    	}
        /// <summary>
        /// Spawns the leader with its configured AI and no leader link of its own.
        /// </summary>
        private Enemy CreateLeader(string _leader, Vector3 _position, float _face)
        {
            int _define = MonsterDefine.GetDefineByName(_leader);
            if (_define <= 0)
            {
                Debug.LogError("要生成的Leader不存在！！"+_leader);
                return null;
            }
            EnemyData _data = GetOneMonsterData(_define, _position, _face);
            if (_data == null)
            {
                return null;
            }
            Enemy _mine = new Enemy(_data);
            // Facing is given in degrees and turned into a unit vector in the XY plane, e.g. 90
            // gives (0, 1).
            _mine.SetOrigionState(_position, new Vector3(Mathf.Cos(_face / 180f * Mathf.PI), Mathf.Sin(_face / 180f * Mathf.PI)));
            EnemyManager.instance.AddEnemy(_mine);
            return _mine;
        }
        /// <summary>
        /// _followType names the monster and _AI overrides its AI when positive; this overload
        /// centres the layouts on a fixed point.
        /// </summary>
        private void CreateFollow(string _followType, int _AI, int _posType, int _count, int _param1, int _param2, Vector3 _position, float _face)
        {
            if (string.IsNullOrEmpty(_followType))
            {
                return;
            }
            int _define = MonsterDefine.GetDefineByName(_followType);
            if (_define <= 0)
            {
                Debug.LogError("要生成的Follow不存在！！" + _followType);
                return ;
            }
            switch (_posType)
            {
                // Ring of radius _param1/1000 with even angular spacing: a count of 4 with _param1
                // 2000 gives offsets (2,0), (0,2), (-2,0) and (0,-2).
                case 1:
                    for (int _index = 0; _index < _count; _index++)
                    {
                        float _rad = 2 * Mathf.PI / _count * _index;
                        Vector3 _settingPos = _position + _param1 / 1000f * new Vector3(Mathf.Cos(_rad), Mathf.Sin(_rad));
                        CreateMonster(_define, _settingPos, _face, _AI);
                    }
                    break;
                case 2:
                     // Grid with side ceil(sqrt(count)), at least 2, whose rows span _param2/1000
                     // in total and which is moved along Y by -_param1/1000; cells fill column by
                     // column until count monsters exist. A count of 5 with _param2 2000 gives a
                     // 3x3 grid with step 1 and offsets of -1.5, -0.5 and 0.5, and only the first
                     // five cells are used.
                     int _n=Mathf.CeilToInt(Mathf.Sqrt(_count));
                     int _created=0;
                     if(_n<=1)
                     {
                         _n=2;
                     }
                     float _step = _param2 / 1000f / (_n-1);
                     for(int _i=0;_i<_n;_i++)
                     {
                         for(int _j=0;_j<_n;_j++)
                         {
                             _created ++;
                             if(_created<=_count)
                             {
                                 Vector3 _settingPos = _position + new Vector3((_i - _n / 2f) * _step, (_j - _n / 2f) *_step-_param1/1000f, 0);
                                 CreateMonster(_define, _settingPos, _face,_AI);
                             }
                         }
                     }
                    break;
                case 3:
                    // Single file behind the facing direction, with the first monster one spacing
                    // of _param1/1000 back: _param1 500 at face 0 gives (-0.5,0), (-1,0) and so
                    // on.
                    for (int _index = 0; _index < _count; _index++)
                    {
                        float _space = _param1*(_index+1) / 1000f;
                        Vector3 _settingPos = _position-_space * new Vector3(Mathf.Cos(_face / 180f * Mathf.PI), Mathf.Sin(_face / 180f * Mathf.PI));
                        CreateMonster(_define, _settingPos, _face, _AI);
                    }
                    break;
            }
        }
		/// <summary>
		/// Same layouts as the other overload, but offsets are taken from the leader's position at
		/// the time of the call, and each follower gets _leader as its leader.
		/// </summary>
		private void CreateFollow(string _followType, int _AI,int _posType, int _count,int _param1,int _param2,Enemy _leader,float _face)
		{
            if (string.IsNullOrEmpty(_followType))
            {
                return;
            }
            int _define = MonsterDefine.GetDefineByName(_followType);
            if (_define <= 0)
            {
                Debug.LogError("要生成的Follow不存在！！" + _followType);
                return;
            }
            switch (_posType)
            {
                case 1:
                    for (int _index = 0; _index < _count; _index++)
                    {
                        float _rad = 2 * Mathf.PI / _count * _index;
                        Vector3 _settingPos = _leader.position + _param1 / 1000f * new Vector3(Mathf.Cos(_rad), Mathf.Sin(_rad));
                        CreateMonster(_define, _settingPos, _face, _AI, _leader);
                    }
                    break;
                case 2:
                     int _n=Mathf.CeilToInt(Mathf.Sqrt(_count));
                     int _created=0;
                     if(_n<=1)
                     {
                         _n=2;
                     }
                     float _step = _param2 / 1000f / (_n - 1);
                     for(int _i=0;_i<_n;_i++)
                     {
                         for(int _j=0;_j<_n;_j++)
                         {
                             _created ++;
                             if(_created<=_count)
                             {
                                 Vector3 _settingPos = _leader.position + new Vector3((_i - _n / 2f) * _step, (_j - _n / 2f) *_step-_param1/1000f, 0);
                                 CreateMonster(_define, _settingPos, _face, _AI, _leader);
                             }
                         }
                     }
                    break;
                case 3:
                    for (int _index = 0; _index < _count; _index++)
                    {
                        float _space = _param1*(_index+1) / 1000f;
                        Vector3 _settingPos = _leader.position - _space * new Vector3(Mathf.Cos(_face / 180f * Mathf.PI), Mathf.Sin(_face / 180f * Mathf.PI));
                        CreateMonster(_define, _settingPos, _face, _AI, _leader);
                    }
                    break;
            }
		}
    	
    	/// <summary>
    	/// An _AI of zero or less keeps the AI from the monster config. GetOneMonsterData may
    	/// return null, and then nothing is spawned and null is returned.
    	/// </summary>
    	public Enemy CreateMonster(int _id, Vector3 _position, float _face, int _AI = -1, IRole _leader = null)
        {
            EnemyData _data = GetOneMonsterData(_id, _position, _face);
            if (_data == null)
            {
                return null;
            }
    		// The leader link and any AI override are written into the data before the Enemy is
    		// built from it.
    		_data.leader=_leader;
            if (_AI > 0)
            {
                _data.SetAI(_AI);
            }
            Enemy _mine = new Enemy(_data);
            _mine.SetOrigionState(_position, new Vector3(Mathf.Cos(_face / 180f * Mathf.PI), Mathf.Sin(_face / 180f * Mathf.PI)));
            EnemyManager.instance.AddEnemy(_mine);
    		return _mine;
        }

		/// <summary>
		/// Only _id selects the config; the caller applies position and facing afterwards through
		/// SetOrigionState. A missing config is logged and yields null.
		/// </summary>
		public EnemyData GetOneMonsterData(int _id, Vector3 _position, float _face)
		{
			MonsterConfig _config = ConfigManager.instance.GetConfigByKey<MonsterConfig>(ConfigIndex.Monster,_id);
			if(_config==null)
			{
				Debug.LogError("怪物配置不存在！！" + _id);
				return null;
			}
			return new EnemyData(_config);
		}
	}
}
