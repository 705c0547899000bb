using UnityEngine;
namespace Lib.Fight.Data.EffectXml
{
    /// <summary>
    /// Bullet visual effect settings read from data.
    /// </summary>
    public class BulletEffectXml
    {
        /// <summary>
        /// 路径
        /// </summary>
        public string path;
        /// <summary>
        /// 类型 1 lineRendrer 2 trail
        /// </summary>
        public int type;
        /// <summary>
        /// 持续时间
        /// </summary>
        public float time;
        /// <summary>
        /// 开始颜色
        /// </summary>
        public Color startColor;
        /// <summary>
        /// 结束颜色，只对 lineRendrer 有效
        /// </summary>
        public Color endColor;
        /// <summary>
        /// 大小
        /// </summary>
        public float size;


    }
}
