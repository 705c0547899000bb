namespace Lib.Define
{
    /// <summary>
    /// Input mode ids as plain ints, so any stored or compared value must use these exact numbers.
    /// </summary>
    public class InputDefine
    {
        /// <summary>
        /// PC模式
        /// </summary>
        public const int PCMode = 0;

        /// <summary>
        /// 双摇杆
        /// </summary>
        public const int DoubleJoystick = 1;

        /// <summary>
        /// 拖动移动
        /// </summary>
        public const int DragMove = 2;

        /// <summary>
        /// 重力陀螺仪
        /// </summary>
        public const int GravityMode = 3;
    }
}
