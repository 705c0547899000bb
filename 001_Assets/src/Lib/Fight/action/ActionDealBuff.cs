/*
 * On each logic frame, advances every current buff and then removes the buffs that report they are
 * complete. Nature frames only advance the buffs and never remove any.
 */
using System.Collections.Generic;
using Assets.Lib.Fight.Data.Player;

namespace Lib.Fight.action
{
    public class ActionDealBuff : AbsAction<PlayerBuffData>
    {
        public override void OnLogicFrame(int _deltaTime)
        {
            List<IBuff> curBuff = mData.GetCurBuff();

            // Finished buffs are collected first and removed after the loop, so the buff list does
            // not change while it is being enumerated.
            List<IBuff> removeList = new List<IBuff>();

            foreach (IBuff buff in curBuff)
            {
                buff.OnLogicFrame(_deltaTime);
                if (buff.isComplete)
                {
                    removeList.Add(buff);
                }
            }

            foreach (IBuff buff in removeList)
            {
                mData.RemoveBuff(buff);
            }
        }

        public override void OnNatureFrame(int _deltaTime)
        {
            List<IBuff> curBuff = mData.GetCurBuff();

            foreach (IBuff buff in curBuff)
            {
                buff.OnNatureFrame(_deltaTime);
            }
        }
    }
}
