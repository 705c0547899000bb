/*
 * Small capability contracts a UI widget can take on: reading a numeric value and hearing when it
 * changes, driving automatic scrolling, and naming the side of an enter or exit animation. Exits
 * go only to the left or right.
 */
namespace WELDAREX.UI
{
    /// <summary>
    /// 数值计数器：当前值和值变化事件
    /// </summary>
    public interface IXMNumberCounter
    {
        NumberEvent onValueChanged { get; }
        float value { get; }
    }

    /// <summary>
    /// 自动滚动：开始、暂停、继续、停止和速度
    /// </summary>
    public interface IXMAutoMove
    {
        void MoveStart();
        void MovePause();
        void MoveResume();
        void MoveStop();
        void SetMoveSpeed(float _speed);
        void SetMoveValueSpeed(float _percent);
        void StopDrag();
    }

    /// <summary>
    /// 进出场动画的方向
    /// </summary>
    public enum AnimationType
    {
        EnterFromLeft,
        EnterFromRight,
        EnterFromBottom,
        EnterFromTop,
        ExitToLeft,
        ExitToRight,
    }
}
