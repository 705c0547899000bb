/*
 * Base class for combat roles, whose HP lives in the role's data. Damage arrives through Attacked,
 * which records the last attacker and tallies player damage per attacker. When HP first drops to
 * zero or below, Attacked calls Die and then AddReward. AddReward updates kill streaks and
 * statistics for player victims, builds the kill and shutdown hint texts, and splits the role's
 * reward among the killer and the top damage dealers. Actions added with AddAction are registered
 * with ActionManager and removed from it again in Destroy.
 */
using UnityEngine;
using Lib.Fight.action;
using WELDAREX.UI.Component.Data;
using System.Collections.Generic;
using lib.singleton;
using lib.Manager;
using lib.utils;
using Lib.Define;
using Assets.Scripts.UI.RoleData;
using Assets.Scripts.UI.Game;
using System;
using Assets.Lib.Fight.Data;
using Assets.Scripts.UI.Login;
using Assets.Scripts.Scene;
using Assets.Scripts.UI.Dead;
using Assets.Scripts.Data;

namespace Lib.Role
{
    abstract public class AbsRole : IRole
    {
        /// <summary>
        /// Marks player victims for the special handling in AddReward and AddSupportScore, and is
        /// reported to statistics as the death type.
        /// </summary>
        protected RoleType curType;
        public Lib.Fight.action.IRoleData data { get; protected set; }

        /// <summary>
        /// Sum of damage from player attackers only; the assist threshold in AddReward is 20% of
        /// it.
        /// </summary>
        protected int mTotalDamage;

        /// <summary>
        /// Shines on every unshielded hit.
        /// </summary>
        protected IRoleView m_avatar;

        protected Vector3 mLastAttackDirect;
        /// <summary>
        /// 添加Action到ActionManagerr进行管理。由ActionManager进行Add和Update和Remove
        /// </summary>
        /// <param name="_action">_action.</param>
        public void AddAction(IAction _action)
        {
            if(mActionList.Contains(_action))
            {
                Debug.LogError("重复添加Action");
            }
            mActionList.Add(_action);
            ActionManager.instance.AddAction(_action);
        }
        public abstract int id
        {
            get;
			protected set;
		}

        public abstract Vector3 position
        {
            get;
		}
        public abstract void Die();


        /// <summary>
        /// A shielded role ignores the hit; otherwise it is handled as a plain hit, and position
        /// and speed are not used.
        /// </summary>
        public virtual void Attacked(int _damage, RoleType _attackerType, int _attacker, Vector3 _position,Vector3 _speed)
        {
            if(data.hasShield)
            {
                return;
            }
            Attacked(_damage, _attackerType, _attacker);
        }
        /// <summary>
        /// The avatar shines even when the role is already dead, but a role at zero HP or below
        /// takes no more damage, so Die and AddReward run once per death. Every accepted hit
        /// overwrites the last attacker, so the final blow decides the kill credit.
        /// </summary>
        public virtual void Attacked(int _damage, RoleType _attackerType, int _attacker)
        {
            if (data.hasShield)
            {
                return;
            }
            m_avatar.Shine();
            if (Hp <= 0)
            {
                return;
            }
            Hp -= _damage;
            lastKillId = _attacker;
            lastAttackType = _attackerType;
            if (_attackerType == RoleType.Player)
            {
                mTotalDamage += _damage;
    			if(data.damageDic.ContainsKey(_attacker))
    			{
    				data.damageDic[_attacker] = data.damageDic[_attacker]+_damage;
    			}
    			else
    			{
    				data.damageDic.Add(_attacker,_damage);
    			}
            }
            // Die runs before AddReward, and the reward step still reads damageDic, which includes
            // the killing blow.
            if (Hp <= 0)
            {
                StatisticManager.instance.SetCurDieType(curType);
                Die();
                AddReward();
            }
            OnHPChange();
        }


        private void AddReward()
    	{
    		int _reward = reward;
            // Decides whether _hintText is broadcast at the end: it is set when the victim or the
            // killer is the local player, or for a streak message.
            bool isPlayerSelfKilled = false;
    		string _hintText="";
			string _ultraText = "";
            //1.被杀死这块逻辑
            if (curType==RoleType.Player)
            {
                if (id == LoginDataManager.instance.playerId)
                {
                    isPlayerSelfKilled = true;
                }

                PlayerData _deader = PlayerDataManager.instance.GetOrAddPlayer(id);

                //杀手是小怪
                if (lastAttackType==RoleType.Monster)
                {
                    _hintText = _hintText + TeamColorDefine.GetNameRichText(_deader) + " 被小怪杀死了 ";
                    //终结
                    if (_deader.killCount > 3)
                    {
                        _ultraText = _ultraText + TeamColorDefine.GetNameRichText(_deader) + " 的 "+NameUtils.GetTitle(_deader.killCount)+"被 小怪 终结";
                    }
                }
                //杀手是玩家
                else if(lastAttackType==RoleType.Player)
                {
                    if (lastKillId==LoginDataManager.instance.playerId)
                    {
                        isPlayerSelfKilled = true;
                    }
                    PlayerData _killer = PlayerDataManager.instance.GetOrAddPlayer(lastKillId);

					Player player = PlayerManager.instance.GetPlayer(lastKillId);
					// The weapon score is only added while the killer's Player object is present.
					if (player != null)
					{
						_killer.AddWeaponScore(player.GetData().curWeapon, 1);
					}
                    _killer.killCount+=1;
                    _killer.totalKill+=1;
                    StatisticManager.instance.AddWeaponScore(_killer.id,1);

                    if (player != null)
                    {
                        player.AddMaterial(2,1);
                    }
                    StatisticManager.instance.AddKillPlayerCount(lastKillId);
                    StatisticManager.instance.AddTitleCount(lastKillId, _killer.killCount);

                    _hintText = _hintText + TeamColorDefine.GetNameRichText(_killer) + " 杀死了 " + TeamColorDefine.GetNameRichText(_deader);
                    //连杀
                    if (_killer.killCount >= 5 && id!=LoginDataManager.instance.playerId)
                    {
                        //连击消息对局内所有人都可见 杀自己时不可见
                        isPlayerSelfKilled = true;
                        _hintText = _hintText +" "+ NameUtils.GetTitleDesc(_killer.killCount) ;
                        if(player!=null)
                        {
                            AddScoreToPlayer(lastKillId,GlobalDefine.GetKillAdditionScore(_killer.killCount),player);
                        }
                    }
                    //终结
                    if (_deader.killCount > 3)
                    {
                        _ultraText = _ultraText + TeamColorDefine.GetNameRichText(_killer) + " 终结了 " + TeamColorDefine.GetNameRichText(_deader) + " 的 "+NameUtils.GetTitle(_deader.killCount);
                        AddScoreToPlayer(lastKillId,GlobalDefine.GetKilledScore(_deader.killCount));
                    }
                }

                //死亡弹出界面
                if (id == LoginDataManager.instance.playerId)
                {
                    UnityEngine.Debug.LogError("玩家被杀 打开死亡界面");

                    BattlePlayerData playerData = data as BattlePlayerData;
                    if (playerData != null)
                    {
                        UnityEngine.Debug.LogError("玩家被杀 打开死亡界面:总杀人数："+_deader.totalKill+" 当前杀人数："+_deader.killCount);
                        DeadUIDataManager.instance.totalKillCount = _deader.totalKill;
                        DeadUIDataManager.instance.curKillCount = _deader.killCount;
                        DeadUIDataManager.instance.killHint = _hintText;
                    }
                }
                // The reset comes after every read above, so the death UI and the shutdown checks
                // still see the old streak.
                _deader.killCount=0;
            }
            //2.加分
            if (_reward <= 50)
            {
                AddScoreToPlayer(lastKillId, _reward);
                data.damageDic.Clear();
                return ;
            }
    		// Above 50, a player killer takes 60%, e.g. 100 gives 60 and 75 gives 45 after
    		// truncation; a killer of any other type takes nothing here.
    		if(lastAttackType==RoleType.Player)
    		{
                AddScoreToPlayer(lastKillId, (int)(_reward * 0.6f));
    		}
    		
    		//3.drop 助攻
    		// Sort the dictionary  
            List<KeyValuePair<int, int>> myList = new List<KeyValuePair<int, int>>();  
            // Only attackers with at least 20% of mTotalDamage are kept, insertion-sorted by
            // damage in descending order, with ties broken by the larger id first. With damage A
            // 50, B 30 and C 20 out of 100, all three pass (20 is not below 20) in the order A, B,
            // C.
            foreach (KeyValuePair<int, int> pair in data.damageDic)  
            {  
    			if(pair.Value<mTotalDamage*0.2f)
    			{
    				continue;
    			}
                bool hasIn = false;
                for (int i = 0; i < myList.Count; i++)  
                {  
                    if (myList[i].Value < pair.Value)  
                    {  
                        myList.Insert(i, pair);  
                        hasIn = true;  
                        break;  
                    }
                    else if(myList[i].Value == pair.Value)  
                    {
                        if (myList[i].Key < pair.Key)
                        {
                            myList.Insert(i, pair);
                            hasIn = true;
                            break;
                        }  
                    }
                }  
                if (!hasIn)  
                {  
                    myList.Add(pair);  
                }   
    		}
    		// Assist shares of the reward: one assister gets 40%; two get 25% and 15%; with three
    		// or more, only the top three get 20%, 12% and 8%. The killer may be among them and is
    		// then scored again, and for a reward of 100 with A, B and C the shares are 20, 12 and
    		// 8.
    		if(myList.Count==1)
    		{
                AddSupportScore(myList[0].Key, (int)(_reward * 0.4f));
    		}
    		else if(myList.Count==2)
    		{
                AddSupportScore(myList[0].Key, (int)(_reward * 0.25f));
                AddSupportScore(myList[1].Key, (int)(_reward * 0.15f));
    		}
    		else if(myList.Count>=3)
    		{
                AddSupportScore(myList[0].Key, (int)(_reward * 0.2f));
                AddSupportScore(myList[1].Key, (int)(_reward * 0.12f));
                AddSupportScore(myList[2].Key, (int)(_reward * 0.08f));
    		}


            //4.广播连杀，终结，助攻
            if (curType==RoleType.Player)
            {
                if (isPlayerSelfKilled)
                {
                    GameDataManager.instance.sequenceKill.AddHintText(_hintText);
                }
            }
            if(!string.IsNullOrEmpty(_ultraText))
            {
                GameDataManager.instance.sequenceKill.AddHintText(_ultraText);
            }
            // Clears the per-attacker damage and the total, so the next life starts from zero.
            data.damageDic.Clear();
            mTotalDamage = 0;
    	}

        /// <summary>
        /// For a player victim, each listed attacker's assist count goes up, except the killer when
        /// the kill was not by a player; the score is added in all cases.
        /// </summary>
        private void AddSupportScore(int _id,int _score)
    	{
            if (curType==RoleType.Player)
            {
                int killId = lastKillId;
                RoleType type = lastAttackType;
                if (_id != killId || type == RoleType.Player)
                {
                    StatisticManager.instance.AddSupportCount(_id);
                }
            }
            AddScoreToPlayer(_id,_score);
    	}

        /// <summary>
        /// Returns the attacker's rich-text name with a leading space, or an empty string when
        /// _checkSame is set and the id is the killer's.
        /// </summary>
        private string GetSupport(int _id, bool _checkSame)
        {
            if (_checkSame)
            {
                int killId = lastKillId;
                if (_id == killId)
                {
                    return "";
                }
            }
            PlayerData _player = PlayerDataManager.instance.GetOrAddPlayer(_id);
            return " " + TeamColorDefine.GetNameRichText(_player);
        }
        private void AddScoreToPlayer(int _id,int _reward)
        {
            AddScoreToPlayer(_id, _reward, this);
        }
        /// <summary>
        /// A null _role is replaced by this role, and the score itself is added by id through
        /// PlayerDataManager.
        /// </summary>
        private void AddScoreToPlayer(int _id, int _reward, IRole _role)
        {
            if (_role == null)
            {
                _role = this;
            }
            PlayerDataManager.instance.AddScore(_id,_reward);
        }
        protected int lastKillId
        {
            get;
            set;
        }
        protected RoleType lastAttackType
        {
            get;
            set;
        }

        virtual protected void OnHPChange()
        {
        }

        /// <summary>
        /// Reads and writes go straight to data.HP.
        /// </summary>
        public int Hp {
            get
            {
                return data.HP;
            }
            set
            {
                data.HP = value;
            }
        }
        public bool canBeTarget
        {
            get
            {
                // A role can be targeted only while alive and not shielded.
                return Hp > 0 && !data.hasShield;
            }
        }
        public MapGrid grid { get; set; }
    	public virtual int reward{get{ return data.reward; }}

        /// <summary>
        /// Unregisters every action this role added from ActionManager and empties the list.
        /// </summary>
        public virtual void Destroy()
        {
            foreach (IAction _action in mActionList)
            {
				ActionManager.instance.RemoveAction(_action);
            }
            mActionList.Clear();
        }

        public virtual void OnLogicFrame(int _deltaTime)
        {
        }

        public virtual void OnDisplayFrame(int _deltaTime)
        {
        }

        public virtual void OnDisplayFrameEnd()
        {
        }

        public virtual void OnNatureFrame(int _deltaTime)
        {
        }

        /// <summary>
        /// Initialised inline, so AddAction works from construction onward.
        /// </summary>
        protected List<IAction> mActionList = new List<IAction>();
    }
}
