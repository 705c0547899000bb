/*
 * A buff contract. The buff changes BattlePlayerData when it takes effect and when it leaves, and
 * it is advanced by both logic-frame and nature-frame ticks.
 */
namespace Assets.Lib.Fight.Data.Player
{
    /// <summary>
    /// 随从身上的buff：生效时作用到玩家数据，移除时还原
    /// </summary>
    public interface IBuff
    {
        BuffType buffType { get; }

        /// <summary>
        /// 逻辑时间用完
        /// </summary>
        bool isComplete { get; }

        void ActToPlayer(BattlePlayerData _data);

        void RemoveFromPlayer(BattlePlayerData _data);

        void OnLogicFrame(int _deltaTime);

        void OnNatureFrame(int _deltaTime);
    }
}
