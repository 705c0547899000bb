/*
 * Defines the empty IActionData marker and AbsRoleData, the state shared by every role: identity,
 * health, speed, reward, shield, collision range and two MoveData copies, one for logic and one
 * for display. The constructor gives both copies one WalkAction and the same blocking rules, so
 * both collide with the same block types.
 */
using lib.Data;
using System.Collections.Generic;
using UnityEngine;
using WELDAREX.UI.Component.Data;
using Assets.Scripts.Scene;

namespace Lib.Fight.action
{

    /// <summary>
    /// The data an action runs on (AbsAction&lt;T&gt;).
    /// </summary>
    public interface IActionData
    {
    }

    public abstract class AbsRoleData : IRoleData
    {
        public bool Visible
        {
            get;
            set;
        }
        /// <summary>
        ///  受到对方玩家的伤害值
        /// </summary>
        public Dictionary<int, int> damageDic { get; set; }
        /// <summary>
        /// role id
        /// </summary>
        public int id
        {
             set;get;
        }
        /// <summary>
        /// 生命值
        /// </summary>
        public int HP
        {
            set;get;
        }
        /// <summary>
        /// 最大生命值
        /// </summary>
        public int MaxHP
        {
            set;get;
        }
        /// <summary>
        /// 移动速度
        /// </summary>
        public float speed
        {
            set;get;
        }

        public SpriteAnimationGroup curAnimation { get; set; }
        /// <summary>
        /// 奖励
        /// </summary>
        public int reward { set; get;}
        /// <summary>
        /// 是否有防护罩
        /// </summary>
        public bool hasShield { get; set; }

        private float m_range;

        /// <summary>
        /// 碰撞大小
        /// </summary>
        public float range
        {
            get { return m_range; }
            set
            {
                // The setter writes the radius into both move data, which the constructor creates
                // first; WalkAction uses MoveData.range as the radius of its collision circle.
                m_range = value;
                logicMoveData.range = m_range;
                displayMoveData.range = m_range;
            }
        }
        public MoveData logicMoveData { set; get; }
        public MoveData displayMoveData { set; get; }

        /// <summary>
        /// 死亡
        /// </summary>
        public bool isDead { set; get; }

        protected AbsRoleData()
        {
            logicMoveData = new MoveData();
            displayMoveData = new MoveData();

            // One WalkAction serves both copies; this works because WalkAction.Update takes the
            // MoveData to advance as a parameter.
            var walkAction = new WalkAction();

            logicMoveData.walkAction = walkAction;
            displayMoveData.walkAction = walkAction;

            // Smooth blocking makes WalkAction slide along the edge of a block instead of stopping
            // at the hit point.
            logicMoveData.isBlockSmootchMove = true;
            displayMoveData.isBlockSmootchMove = true;
            //退出地图设计如果碰到 玩家限定死亡 和 错误道具 则会死亡，所以碰到此道具也是不可穿越的
            logicMoveData.blockList = new List<int>();
            logicMoveData.blockList.Add((int)BlockType.Normal);
            logicMoveData.blockList.Add((int)BlockType.BulletCanPass);

            // Each copy gets its own list object holding Normal and BulletCanPass, so changing one
            // list leaves the other as it is.
            displayMoveData.blockList = new List<int>();
            displayMoveData.blockList.Add((int)BlockType.Normal);
            displayMoveData.blockList.Add((int)BlockType.BulletCanPass);

            damageDic = new Dictionary<int, int>();

            Visible = true;

        }


    }
}
