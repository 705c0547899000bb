using UnityEngine;
using Assets.Scripts.Scene;

namespace Lib.Role
{
    /// <summary>
    /// 攻击者类型
    /// </summary>
    public enum RoleType
    {
        Player,
        Enemy,
        // Monsters attack as Enemy and the death hint asks for Monster: one kind under two names.
        Monster = Enemy,
    }

    /// <summary>
    /// 怪物类型，Enemy.type 按配置算出一次
    /// </summary>
    public enum EnemyType
    {
        NoSet,
        NormalEnemy,
        WeaponBag,
        SecureBag,
        UpgradeBag,
        BossFollow,
        BossCrown,
        BossNormal,
    }

    /// <summary>
    /// A role in the fight (player or enemy): can be hit, targeted and placed in a map grid.
    /// </summary>
    public interface IRole
    {
        int id { get; }
        Vector3 position { get; }
        Lib.Fight.action.IRoleData data { get; }
        int Hp { get; set; }
        bool canBeTarget { get; }
        MapGrid grid { get; set; }

        void Attacked(int _damage, RoleType _attackerType, int _attacker, Vector3 _position, Vector3 _speed);
        void Attacked(int _damage, RoleType _attackerType, int _attacker);
        void Destroy();
    }
}
