/*
 * Sends an AI-controlled player towards the crown while a PlayerAIRandomShoot fires at nearby
 * roles, ending when the path follower ends. The crown position is read once, on the first logic
 * frame, so later moves of the crown are not followed; both helpers are created then and share
 * mData.
 */
using Assets.Lib.Fight.Manager.Event;
using lib.singleton;
using UnityEngine;

namespace  Assets.Lib.Fight.Action.PlayerAI.SubAI
{
   public class PlayerAISearchCrown : AbsPlayerAI
    {
       private PlayerAIToTargetPosition mAIGo;
       private PlayerAIRandomShoot mRandomShoot;

       public PlayerAISearchCrown()
       {
 

       }
       public override void OnLogicFrame(int _deltaTime)
       {
           base.OnLogicFrame(_deltaTime);
           if (null == mAIGo)
           {
               mAIGo = new PlayerAIToTargetPosition(Singleton<CrownBossEventManager>.instance.GetCrownPosition());
               mAIGo.SetData(mData);
           }
           if (null == mRandomShoot)
           {
               mRandomShoot = new PlayerAIRandomShoot();
               mRandomShoot.SetData(mData);
           }
           mAIGo.OnLogicFrame(_deltaTime);
           mRandomShoot.OnLogicFrame(_deltaTime);
           if (mAIGo.AIEnd)
           {
               AIEnd = true;
           }
       }
    }
}
