/*
 * Heads an AI-controlled player straight for a dropped item, re-aiming its move direction at the
 * item every logic frame without path finding, while a lazily created PlayerAIRandomShoot fires at
 * nearby roles. It ends only when the item reports mDestroyed, so reaching the spot does not end
 * it by itself.
 */
using Assets.Lib.Fight.Effect;
using lib.singleton;
using Lib.Role;
using UnityEngine;
namespace Assets.Lib.Fight.Action.PlayerAI.SubAI
{
    public class PlayerAIGetDropItem : AbsPlayerAI
    {
        private DropItem mItem;
        private IRole mTarget;
        private

        PlayerAIRandomShoot mAIShoot;

        public PlayerAIGetDropItem(DropItem _item)
        {
            mItem = _item;


        }

        public override void OnLogicFrame(int _deltaTime)
        {
            base.OnLogicFrame(_deltaTime);
            if (mItem.mDestroyed)
            {
                AIEnd = true;
                return;
            }
            mData.SetMoveDir((mItem.position - mData.logicMoveData.position).normalized);
            if (null == mAIShoot)
            {
                mAIShoot = new PlayerAIRandomShoot();
                mAIShoot.SetData(mData);
            }
            mAIShoot.OnLogicFrame(_deltaTime);
        }
    }

}
