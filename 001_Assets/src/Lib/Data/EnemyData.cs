/*
 * Holds an enemy's combat and AI tuning on top of AbsRoleData, filled from a MonsterConfig when
 * one is given and otherwise left at the field defaults with range 0.5. Config distances and speed
 * in thousandths are divided by 1000, and a config with a Child id also yields a CreateChildData.
 * Each new instance takes the next id from a static counter, and SetDirect turns a direction into
 * speed and facing on both move states.
 */
using Lib.Fight.action;
using lib.exportConfig;
using UnityEngine;
using Lib.Role;

namespace lib.Data
{
    public class EnemyData : AbsRoleData
    {
        /// <summary>
        /// Shared counter pre-incremented per enemy, so the first enemy gets id 2.
        /// </summary>
        public static int EnemyId = 1;
        private MonsterConfig mConfig;

        public bool showHP
        {
            get;
            set;
        }

        public bool showCrown
        {
            get;
            set;
        }

        public IRole owner { get; set; }

        public void SetOwner(IRole _role)
        {
            owner = _role;
        }

        public float viewRange = 10; //视野
        public float searchRange = 3; //侦测范围
        public float outRange = 5; //失去target的距离
        public float attackRange = 1; //允许攻击的距离
        public int damage = 12; //伤害
        public int thinkTime = 100; //怪物决策时间
        public int walkTime = 3000; //行走时间
        public int damageTime = 100; //受伤持续时间
        public int attackAnimationTime = 250; //攻击时间
        public int attackTime = 500; //攻击时间
        public IRole leader;

        /// <summary>
        /// outRange is searchRange plus 2, e.g. config searchRange 3000 gives 3 and outRange 5;
        /// speed gets a further 1.2 factor, e.g. 2000 becomes 2.4. The id is assigned with or
        /// without a config.
        /// </summary>
        public EnemyData(MonsterConfig _config = null) : base()
        {
            if (_config != null)
            {
                damage = _config.ATK;
                attackRange = (float)_config.atkRange / 1000f;
                searchRange = (float)_config.searchRange / 1000f;
                outRange = searchRange + 2;
                speed = (float)_config.speed / 1000f * 1.2f;
                MaxHP = _config.HP;
                HP = _config.HP;
                damage = _config.ATK;
                SetAI(_config.DefaultAI);

                if (_config.Child > 0)
                {
                    createChildData = new CreateChildData { childId = _config.Child, createTime = _config.CreateTime };
                }

                range = (float)_config.range / 1000f;
                reward = _config.reward;
                viewRange = (float)_config.viewRange / 1000f;
                mConfig = _config;
            }
            else
            {
                range = 0.5f;
            }

            id = ++EnemyId;
        }

        public MonsterConfig cfg
        {
            get
            {
                return mConfig;
            }
        }

        public int aiType { get; set; }

        public void SetAI(int _type)
        {
            if (_type > AIType.AIMax || _type < AIType.AIMin)
            {
                _type = AIType.Normal;
            }

            aiType = _type;
        }

        /// <summary>
        /// Atan2 gives the angle in degrees, e.g. (0, 1) gives 90 and (-1, 0) gives 180, written as
        /// face and faceTo on both move states. Only the logic state gets speed, normalized
        /// direction / 1000 * speed; a zero direction gives zero speed and angle 0.
        /// </summary>
        public void SetDirect(Vector3 _direct)
        {
            float _angle = Mathf.Atan2(_direct.y, _direct.x);
            float _angleDegrees = _angle / 3.1415927f * 180f;
            logicMoveData.speed = _direct.normalized / 1000f * speed;
            displayMoveData.faceTo = _angleDegrees;
            logicMoveData.faceTo = _angleDegrees;

            displayMoveData.face = _angleDegrees;
            logicMoveData.face = _angleDegrees;
        }

        public bool moveAfterDie { get; set; }

        public bool needDestroy { get; set; }

        public bool hasDealDamage;

        public CreateChildData createChildData;
    }

    /// <summary>
    /// Only created when the config's Child is above zero.
    /// </summary>
    public class CreateChildData
    {
        public int createTime;
        public int childId;
    }
}
