using lib.exportConfig;

namespace Assets.Lib.Fight.Action.EnemyAI.SubAI
{
    /// <summary>
    /// One attack cycle: damage lands once after damageTime, and the step ends after attackTime.
    /// </summary>
    public class SubAIAttack : AbsSubAI
    {
        public override void OnLogicFrame(int _deltaTime)
        {
            base.OnLogicFrame(_deltaTime);
            if (_myTarget.Hp <= 0)
            {
                _myTarget = null;
                bp = 0;
                mData.hasDealDamage = false;
                AIEnd = true;
                return;
            }

            bp += _deltaTime;
            // hasDealDamage is stored on the shared data and cleared only when the cycle
            // completes or ends early, so one hit lands per cycle.
            if(bp > mData.damageTime && !mData.hasDealDamage)
            {
                _myTarget.Attacked(mData.damage, global::Lib.Role.RoleType.Enemy, mData.id);
                mData.hasDealDamage = true;
            }

            if (bp > mData.attackTime)
            {
                bp = 0;
                mData.hasDealDamage = false;
                AIEnd = true;
            }
        }
    }
}
