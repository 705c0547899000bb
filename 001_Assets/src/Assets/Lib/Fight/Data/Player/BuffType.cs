/*
 * Buff kinds; each buff reports exactly one kind through IBuff.buffType.
 */
namespace Assets.Lib.Fight.Data.Player
{
    /// <summary>
    /// buff类型，每种类型在随从身上只有一个生效
    /// </summary>
    public enum BuffType
    {
        Weapon,
        Speed,
        CrownBoss,
        ProtectShield,
        Shield,
        Stop
    }
}
