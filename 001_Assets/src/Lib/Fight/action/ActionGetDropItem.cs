/*
 * On each logic frame, hands a living player (HP above zero) to the drop item manager's
 * RoleGetDetDropItem; dead players are skipped.
 */
using Assets.Lib.Fight.Data;
using lib.singleton;

namespace Lib.Fight.action
{
    public class ActionGetDropItem : AbsAction<BattlePlayerData>
    {
        public override void OnLogicFrame(int _deltaTime)
        {
            if(mData.HP <= 0)
                return;
            Singleton<lib.Manager.DropItemManager>.instance.RoleGetDetDropItem(mData);
        }
    }
}
