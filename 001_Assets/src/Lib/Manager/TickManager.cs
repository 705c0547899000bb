/*
 * Drives the game clock for registered ITick managers in three passes: logic, display and nature
 * frames. Each pass marks the list as updating, forwards the frame time multiplied by TIME_SCALE
 * to every manager in order of registration, and clears the mark. Only the logic pass advances the
 * logic clock, reseeds randomness, clears the enemy quad tree, resets player ranks and checks
 * whether game time is up.
 */
using WELDAREX.UI.Component.Data;
using UnityEngine;
using Lib.List;
using Lib.Fight.Manager;
using System.Collections.Generic;
using Lib.DebugUtils;
using lib.utils;
using lib.singleton;
using Lib.Define;
using Assets.Scripts.UI.RoleData;

namespace lib.Manager
{
    public class TickManager : Singleton<TickManager>
    {
        private ListForUpdate<ITick> mMgrList = new ListForUpdate<ITick>();

		public MoveManager mMoveMgr;

        public EnemyTreeManager mTreeManager;


        private int _count = 0; 


		public void AddTick(ITick _tick){
            if (!mMgrList.list.Contains(_tick)) {
                // The same ITick added twice is rejected with an error log rather than ticked
                // twice per frame.
                mMgrList.Add(_tick);
            } else {
                Debug.LogError(_tick + " 多次添加！！");
            }
		}

        public void RemoveTick(ITick _tick)
        {
            mMgrList.Remove(_tick);
        }

        public void Clear()
        {
            // Resets only the counter; registered ticks stay in the list.
            _count = 0;
        }

        public void OnLogicFrame(int _deltaTime){
            TimeUtils.GetStartTime(ProfilerTime.TickLogic);
            DateTimeUtils.logicTime += _deltaTime;
            RandomUtils.SetRandomSeed();
            mTreeManager.ClearQuadTree();
            PlayerDataManager.instance.ResetPlayerRank();

            // Game time is compared in unscaled logic time; for example, GameTime 180000 with
            // TIME_SCALE 2 ends the game once logicTime passes 90000. Managers still receive this
            // frame after EndGame is called.
            if (DateTimeUtils.logicTime > GlobalDefine.GameTime / GlobalDefine.TIME_SCALE)
            {
                PlayerDataManager.instance.hasWin = true;
                Debug.Log("显示GameEndUI");
                Assets.Scripts.UI.Game.GameEndDataManager.instance.ShowStarAnimation();
                GameControl.instance.EndGame();
            }

            mMgrList.isUpdate = true;
            foreach (ITick _mgr in mMgrList.list)
			{

                // The scaled time is cast to int, so for example a delta of 33 with scale 2
                // becomes 66.
                _mgr.OnLogicFrame((int) (_deltaTime * (GlobalDefine.TIME_SCALE)));
			}
			mMgrList.isUpdate = false;
			ProfilerTime.TickLogicTime = TimeUtils.GetDeltaTime(ProfilerTime.TickLogic);
		}

		public void ResetDisplayData(){
			// Snaps the display clock back to the logic clock so display interpolation restarts
			// from the latest logic state.
			DateTimeUtils.displayTime = DateTimeUtils.logicTime;
			mMoveMgr.ResetDisplayDatas();
		}

        public void OnDisplayFrame(int _deltaTime){
			// The display clock advances by the raw delta, while managers receive the scaled
			// delta.
			DateTimeUtils.displayTime += _deltaTime;
			mMgrList.isUpdate = true;
			foreach (ITick mgr in mMgrList.list)
			{
				mgr.OnDisplayFrame((int) (_deltaTime * (GlobalDefine.TIME_SCALE)));
			}
			mMgrList.isUpdate = false;
		}

		public void OnNatureFrame(int _deltaTime){
			mMgrList.isUpdate = true;
			foreach (ITick mgr in mMgrList.list)
			{
				mgr.OnNatureFrame((int) (_deltaTime * (GlobalDefine.TIME_SCALE)));
			}
			mMgrList.isUpdate = false;
		}
	}
}
