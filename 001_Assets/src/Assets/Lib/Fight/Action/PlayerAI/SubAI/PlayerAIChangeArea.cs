/*
 * Walks an AI-controlled player along a map path, waypoint by waypoint, while a lazily created
 * PlayerAIRandomShoot fires at nearby roles, and ends once every waypoint has been reached. The
 * constructor flattens the path chain into mPosList, and each logic frame either consumes the
 * front waypoint or steers towards it.
 */
using Assets.Lib.Fight.Manager;
using Assets.Scripts.Scene;
using lib.singleton;
using UnityEngine;

namespace Assets.Lib.Fight.Action.PlayerAI.SubAI
{
    public class PlayerAIChangeArea : AbsPlayerAI
    {

        private PlayerAIRandomShoot mAIShoot;
        public System.Collections.Generic.List<Vector3> mPosList = new System.Collections.Generic.List<Vector3>();

        public PlayerAIChangeArea(MapPath _path)
        {
            string str = "";
            // Each node links to its predecessor, so the walk starts at the destination; inserting
            // at index 0 leaves the list ordered from start to destination.
            while (_path != null)
            {
                mPosList.Insert(0, _path.grid.position);
                str += _path.grid.position + " ";
                _path = _path.prePath;
            }
        }


        public override void OnLogicFrame(int _deltaTime)
        {
            base.OnLogicFrame(_deltaTime);
            if (mPosList.Count <= 0)
            {
                AIEnd = true;
                return;
            }
            Vector3 pos = mPosList[0];
            float dis = Vector3.Distance(pos, mData.logicMoveData.position);
            // A waypoint counts as reached within one frame's travel, speed times milliseconds
            // over 1000: speed 5 and a 40 ms frame give 0.2 units. On that frame the previous move
            // direction is kept.
            if (dis <= _deltaTime / 1000f * mData.speed)
            {
                mPosList.RemoveAt(0);
            }
            else
            {
                Vector2 moveDir = (pos - mData.logicMoveData.position).normalized;
                mData.SetMoveDir(moveDir);
            }
            if (null == mAIShoot)
            {
                mAIShoot = new PlayerAIRandomShoot();
                mAIShoot.SetData(mData);
            }
            mAIShoot.OnLogicFrame(_deltaTime);
        }
    }
}
