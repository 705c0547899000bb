namespace WELDAREX.UI.Component.Data
{
    /// <summary>
    /// A system driven by TickManager: logic frames (lockstep), display frames and nature
    /// (real time) frames.
    /// </summary>
    public interface ITick
    {
        void OnLogicFrame(int _deltaTime);
        void OnDisplayFrame(int _deltaTime);
        void OnDisplayFrameEnd();
        void OnNatureFrame(int _deltaTime);
    }

    /// <summary>
    /// 逻辑帧
    /// </summary>
    public interface ILogicItem
    {
        void OnLogicFrame(int _deltaTime);
    }

    /// <summary>
    /// 显示帧
    /// </summary>
    public interface IDisplayItem
    {
        void OnDisplayFrame(int _deltaTime);
        void OnDisplayFrameEnd();
    }

    /// <summary>
    /// 自然帧动画
    /// </summary>
    public interface INatureAnimation
    {
        void OnNatureFrame(int _deltaTime);
    }

    /// <summary>
    /// An object kept in ObjectPool: Reset when taken out, Clear when recycled.
    /// </summary>
    public interface IPool
    {
        void Reset();
        void Clear();
    }
}
