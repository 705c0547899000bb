/*
 * Builds an Enemy from a monster id, position and facing. _AI defaults to -1 and the leader
 * defaults to null.
 */
using UnityEngine;
using Lib.Role;

namespace Assets.Lib.Fight.Factory
{
    /// <summary>
    /// 怪物工厂
    /// </summary>
    public interface IMonsterFactory
    {
        Enemy CreateMonster(int _id, Vector3 _position, float _face, int _AI = -1, IRole _leader = null);
    }
}
