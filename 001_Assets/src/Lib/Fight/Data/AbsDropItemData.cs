/*
 * Base data for an item lying on the battlefield: its move state, icon, effect prefab and
 * remaining life, plus the config it came from. Subclasses fill cfg or cfgMaterial and decide in
 * OnAddToPlayer what adding the item to a player does.
 */
using Assets.Lib.Fight.Data;
using lib.Data;

namespace Lib.Fight.Data
{
    public abstract class AbsDropItemData : Lib.Fight.action.IActionData
    {
        public MoveData logicMoveData { set; get; }
        public MoveData displayMoveData { set; get; }
        public int type { set; get; }
        public string icon { set; get; }
        public bool hasBg { set; get; }

        /// <summary>
        /// 特效预设地址
        /// </summary>
        /// <value>The prefab.</value>
        public string prefab { set; get; }
        /// <summary>
        /// 掉落表生存时间
        /// </summary>
        public const int LiftTime = 10000;
        public int lifeTime { get; set; }

        public int lifeTimeDisplay { get; set; }
        public lib.exportConfig.BuffConfig cfg;
        public lib.exportConfig.MaterialConfig cfgMaterial;
        protected AbsDropItemData()
        {
            // Both counters start at LiftTime (10000); subclasses may raise them, as DropItemCrown
            // does.
            lifeTime = LiftTime;
            lifeTimeDisplay = LiftTime;
            hasBg = true;
        }

        public abstract void OnAddToPlayer(BattlePlayerData _player);
    }
}
