/*
 * On each logic frame, counts down a player's skill cooldown in milliseconds. When the request
 * flag is set and the cooldown has run out, it applies the skill chosen by curSkill. A request
 * made during the cooldown is cleared and logged, not queued.
 */
using Assets.Lib.Fight.Data.Player.Buff;
using lib.singleton;
using Lib.Fight.action;
using Lib.Role;
using UnityEngine;

namespace Assets.Lib.Fight.Action
{
    public class ActionUseSkill: AbsAction<Data.BattlePlayerData>
    {
        public override void OnLogicFrame(int _deltaTime)
        {
            mData.skillCountDown -= _deltaTime;
            // Clamped at zero so the counter stops falling while the player is idle.
            if (mData.skillCountDown < 0)
                mData.skillCountDown = 0;

            if (mData.UseSkill == true)
            {
                if (mData.skillCountDown <= 0)
                {
                    mData.UseSkill = false;
                    UseSkill();
                }
                else
                {
                    mData.UseSkill = false;
                    Debug.LogError("想要使用技能但是CD未到");
                }

            }
        }

        public void UseSkill()
        {
            // A dead player cannot use a skill, and the cooldown is not restarted in that case.
            if (mData.HP <= 0)
                return;
            int curSkill = mData.curSkill;
            Player player = lib.singleton.Singleton<lib.Manager.PlayerManager>.instance.GetPlayer(mData.id);
            switch (curSkill)
            {
                case 1:
                    {
                        mData.buffData.AddBuff(new BuffChangeSpeed(5000, 9.9f));
                        Singleton<lib.Manager.EffectManager>.instance.AddSpeedEffect(player.GetUnChangeTransform());
                        break;
                    }
                case 2:
                    {
                        mData.buffData.AddBuff(new BuffProtectShield(3000));
                        break;
                    }
                case 3:
                    {
                        Enemy enemy = lib.singleton.Singleton<lib.Manager.EnemyManager>.instance.CreateOneEnemy(102, mData.logicMoveData.position,0);
                        enemy.SetOwner(player);
                        break;
                    }
                case 4:
                {
                        
                    break;
                }
            }
            // Every use restarts the cooldown at 21000 ms of logic time, including skill 4 and any
            // number no case matches.
            mData.skillCountDown = 21 * 1000;
        }
    }
}
