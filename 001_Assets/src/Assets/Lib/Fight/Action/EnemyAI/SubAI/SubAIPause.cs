/*
 * Waits until the accumulated frame time exceeds pauseTime, then resets the counter and ends.
 */
namespace Assets.Lib.Fight.Action.EnemyAI.SubAI
{
    public class SubAIPause : AbsSubAI
    {
        public int pauseTime;

        public override void OnLogicFrame(int _deltaTime)
        {
            bp += _deltaTime;

            if (bp > pauseTime)
            {
                bp = 0;
                AIEnd = true;
            }
        }
    }
}
