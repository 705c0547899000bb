/*
 * An animation driven by a time point that the caller sets, and whose length is totalTime.
 */
namespace Assets.Lib.Animation
{
    /// <summary>
    /// 按时间点驱动的动画：SetTime 设置当前时间，AnimationEnd 直接播放到结束
    /// </summary>
    public interface ITimePointAnimation
    {
        float totalTime
        {
            get;
        }
        void AnimationEnd();
        void SetTime(float _time);
    }
}
