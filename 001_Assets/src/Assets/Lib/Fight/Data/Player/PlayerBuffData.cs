/*
 * Keeps the buffs on one battle player, grouped by buff type, where only the last entry of each
 * type's list acts on the player. Each change calls RemoveFromPlayer on the current top of that
 * type, edits the list, then calls ActToPlayer on whatever is now on top. Weapons stack, so
 * removing one brings back the one beneath it; other types hold a single entry. SetBattlePlayer,
 * ClearAllBuff and RemoveBuff refill an empty weapon list with a default weapon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lib.Data;
using Lib.Fight.action;
using Assets.Lib.Fight.Data.Player;
using Assets.Lib.Fight.Data.Player.Buff;

namespace Assets.Lib.Fight.Data.Player
{
    public class PlayerBuffData : IActionData
    {
        /// <summary>
        /// Player that buffs are applied to and removed from; SetBattlePlayer sets it.
        /// </summary>
        private BattlePlayerData mPlayerData;
        /// <summary>
        /// The last element of each list is the active buff. After AddBuff, non-weapon lists hold
        /// at most one entry.
        /// </summary>
        private Dictionary<BuffType, List<IBuff>> mBuffDic = new Dictionary<BuffType, List<IBuff>>();
        /// <summary>
        /// Created on first need and kept, so the same instance is re-added every time the weapon
        /// list empties.
        /// </summary>
        private IBuff defaultWeapon;

        public PlayerBuffData()
        {
        }

        /// <summary>
        /// Calls RemoveFromPlayer on each type's active buff before dropping all lists, then
        /// re-adds the default weapon.
        /// </summary>
        public void ClearAllBuff()
        {
            foreach (KeyValuePair<BuffType, List<IBuff>> kv in mBuffDic)
            {
                RemoveCurBuff(kv.Key);
            }
            mBuffDic.Clear();
            CheckDefaultWeapon();
        }

        /// <summary>
        /// 获取当前随从上的所有buff
        /// </summary>
        /// <returns></returns>
        public List<IBuff> GetCurBuff()
        {
            List<IBuff> buffList = new List<IBuff>();
            foreach (KeyValuePair<BuffType, List<IBuff>> kv in mBuffDic)
            {
                if (kv.Value.Count > 0 )
                {
                    // Only the top entry per type is returned, so weapons stacked beneath it are
                    // left out.
                    buffList.Add(kv.Value[kv.Value.Count - 1]);
                }
            }
            return buffList;
        }
        /// <summary>
        /// 添加buff
        /// </summary>
        /// <param name="_buff"></param>
        public void AddBuff(IBuff _buff)
        {
            if (!mBuffDic.ContainsKey(_buff.buffType))
            {
                mBuffDic.Add(_buff.buffType, new List<IBuff>());
            }
            // Deactivation has to come before the list changes, because RemoveCurBuff always
            // targets the current last element.
            RemoveCurBuff(_buff.buffType);//先移除当前buff
            // Example: weapons hold [default]; adding weapon A removes default from the player,
            // the list becomes [default, A], and A is activated.
            if (_buff.buffType == BuffType.Weapon)//武器类型加到队尾，其他情况处理为单列
            {
                mBuffDic[_buff.buffType].Add(_buff);//队尾添加
            }
            else
            {
                // The old entry was already deactivated above, so clearing replaces it with the
                // new buff.
                mBuffDic[_buff.buffType].Clear();
                mBuffDic[_buff.buffType].Add(_buff);//队尾添加
            }
            ActToCurBuff(_buff.buffType);//激活当前buff
        }

        /// <summary>
        /// 移除buff
        /// </summary>
        /// <param name="_buff"></param>
        public void RemoveBuff(IBuff _buff)
        {

            if (!mBuffDic.ContainsKey(_buff.buffType))
            {
                return;
            }
            // The top is deactivated even when _buff sits lower in the stack; ActToCurBuff below
            // reactivates the top. Example: [default, A], removing A leaves [default], and default
            // is activated.
            RemoveCurBuff(_buff.buffType);//先移除当前buff
            mBuffDic[_buff.buffType].Remove(_buff);

            if (_buff.buffType == BuffType.Weapon)
            {
                // If the weapon list is now empty, the default weapon is added back and activated
                // through AddBuff.
                CheckDefaultWeapon();
            }//检查默认武器情况

            ActToCurBuff(_buff.buffType);//激活当前buff
            
        }


        //检查随从上是否有武器，如果没有添加默认武器
        public void CheckDefaultWeapon()
        {
            if (!mBuffDic.ContainsKey(BuffType.Weapon))
            {
                mBuffDic.Add(BuffType.Weapon, new List<IBuff>());
            }
            if (mBuffDic[BuffType.Weapon].Count < 1)
            {
                if (defaultWeapon == null)
                {
                    // Config id 3 is fixed here; the instance is built once.
                    defaultWeapon = new BuffWeapon(new WeaponData(3));//拳头
                }
                AddBuff(defaultWeapon);
            }
        }

        private void RemoveCurBuff(BuffType _type)
        {
            if (mBuffDic.ContainsKey(_type) )
            {
                List<IBuff> buffList = mBuffDic[_type];
                if(buffList.Count > 0)
                {
                    buffList[buffList.Count - 1].RemoveFromPlayer(mPlayerData);
                }
            }
        }

        private void ActToCurBuff(BuffType _type)
        {
            if (mBuffDic.ContainsKey(_type))
            {
                List<IBuff> buffList = mBuffDic[_type];
                if (buffList.Count > 0)
                {
                    buffList[buffList.Count - 1].ActToPlayer(mPlayerData);
                }
            }
        }

        /// <summary>
        /// AddBuff and RemoveBuff pass this player to every buff. Setting it also makes sure the
        /// player has a weapon.
        /// </summary>
        public void SetBattlePlayer(BattlePlayerData _data)
        {
            mPlayerData = _data;
            CheckDefaultWeapon();
        }

        /// <summary>
        /// 根据类型获取当前随从buff
        /// </summary>
        /// <param name="_type"></param>
        /// <returns></returns>
        public IBuff GetCurBuffByType(BuffType _type)
        {
            // Returns null when the type was never added or its list is empty.
            if (mBuffDic.ContainsKey(_type) && mBuffDic[_type].Count > 0)
            {
                return mBuffDic[_type][mBuffDic[_type].Count - 1];
            }
            return null;

        }
    }
}
