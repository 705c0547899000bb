namespace Lib.Role
{
    /// <summary>
    /// 射击操作模式（PlayerData.clientMode）
    /// </summary>
    public class ShootClientMode
    {
        /// <summary>
        /// 自动瞄准，绘制瞄准线
        /// </summary>
        public const int Auto = 0;
        /// <summary>
        /// 手动指定射击方向
        /// </summary>
        public const int Assign = 1;
    }
}
