/*
 * Base for the player bot behaviours; it adds the AIEnd flag that PlayerAI reads to decide when to
 * re-plan.
 */
using Lib.Fight.action;
using Assets.Lib.Fight.Data;

namespace Assets.Lib.Fight.Action.PlayerAI.SubAI
{
    public abstract class AbsPlayerAI : AbsAction<BattlePlayerData>
    {
        public override void OnLogicFrame(int _deltaTime)
        {
            base.OnLogicFrame(_deltaTime);
        }

        public bool AIEnd { get; set; }
    }
}
