namespace lib.config
{
    /// <summary>
    /// 配置相关的常量
    /// </summary>
    public class ConfigDefines
    {
        /// <summary>
        /// 碰撞检测类型：按起点到终点的线段检测（其它类型只检测起点周围）
        /// </summary>
        public const int CHECK_HIT_LINE = 0;

        /// <summary>
        /// 游戏文字表（提示语等）
        /// </summary>
        public const int PAO_ID_GRAPHIC_WORDS = ConfigIndex.GameText;
    }
}
