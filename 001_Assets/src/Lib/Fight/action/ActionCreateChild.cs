/*
 * Spawns a child enemy at the owner's logic position each time the accumulated frame time exceeds
 * createTime.
 */
using lib;
using lib.Data;
using lib.Manager;
using lib.singleton;

namespace Lib.Fight.action
{
    public class ActionCreateChild : AbsAction<EnemyData>
    {
        private CreateChildData mCreateData;
        private int mCurTime = 0;

        public ActionCreateChild(CreateChildData _data)
        {
            mCreateData = _data;
        }

        public override void OnLogicFrame(int _deltaTime)
        {
            mCurTime += _deltaTime;
            if (mCurTime > mCreateData.createTime)
            {
                // Subtracting keeps the overshoot: with createTime 1000 and 1200 ms accumulated,
                // 200 ms carry into the next interval. At most one enemy spawns per frame.
                mCurTime -= mCreateData.createTime;
                Singleton<EnemyManager>.instance.CreateOneEnemy(mCreateData.childId, mData.logicMoveData.position);
            }
        }
    }
}
