/*
 * Values are 0 and 1 in declaration order, so Normal is the enum default.
 */
namespace Assets.Scripts.Scene
{
    /// <summary>
    /// 障碍类型（BlockVo.type）：Normal挡人也挡子弹，BulletCanPass只挡人
    /// </summary>
    public enum BlockType
    {
        Normal,
        BulletCanPass
    }
}
