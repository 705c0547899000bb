/*
 * On the first frame it looks up the sequence config for mAction. If one is found, it sets the
 * owner's animation so that the config's frame range plays across mTime. From then on it counts
 * mTotalTime down and ends once it reaches zero or below.
 */
using Lib.Role;
using lib.exportConfig;
using lib.config;
using lib.singleton;

using Assets.Lib.Fight.Action.EnemyAI.SubAI;

namespace Assets.Lib.Fight.Action.EnemyAI.SubAI
{
    public class SubAIPlayAction : AbsSubAI
    {
        private int mAction;
        private int mTime;
        private int mTotalTime;
        private bool mCycle;

        public SubAIPlayAction(int _action, int _time, bool _cycle, int _totalTime)
        {
            mAction = _action;
            mTime = _time;
            mCycle = _cycle;
            mTotalTime = _totalTime;
        }

        private bool mHasInit;

        public override void OnLogicFrame(int _deltaTime)
        {
            if (!mHasInit)
            {
                mHasInit = true;

                SequenceConfig config = Singleton<ConfigManager>.instance.GetConfigByKey<SequenceConfig>(ConfigIndex.Sequence, mAction);
                if (config != null)
                {
                    // The frame count is inclusive. An action of [10, 19] gives 10 frames, and
                    // with mTime 500 (0.5 s) that is 20 frames per second.
                    float _framesPerSecond = (config.action[1] - config.action[0] + 1) / (mTime / 1000f);
                    mData.curAnimation = new SpriteAnimationGroup() { cfg = config, cycle = mCycle, framesPerSecond = _framesPerSecond };
                }
            }

            // mTotalTime itself is consumed, so an instance runs only once.
            mTotalTime -= _deltaTime;

            if(mTotalTime <= 0)
            {
                AIEnd = true;
            }
        }
    }
}
