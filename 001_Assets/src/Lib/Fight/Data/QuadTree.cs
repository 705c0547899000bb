/*
 * One node of a spatial tree over roles. AddEnemy pushes a role down into a child when it stays
 * clear of both center lines, and otherwise keeps it in this node. HitTest hands each node to
 * CollisionData, which tests that node's objects and decides whether to descend. Clear and
 * GetObjectCount walk every child. Positions, sizes, bounds and nodes are filled in from outside.
 */
using UnityEngine;
using Lib.Role;

namespace Lib.Fight.Data
{
    public class QuadTree
    {
        public int level = 1;
        public float x;
        public float y;
        public float z;
        public float halfX;
        public float halfY;
        public Vector2 halfVector;
        public float EnemySize = 0.5f;
        public ObjectArr<AbsRole> objects = new ObjectArr<AbsRole>();//每次遍历大于5 有性能问题
        /// <summary>
        /// As InBounds reads it: x is min X, y is min Y, z is max X, w is max Y.
        /// </summary>
        public Vector4 bounds;

        /// <summary>
        /// Null on a leaf; HitTest and AddEnemy read exactly four children.
        /// </summary>
        public QuadTree[] nodes;

        public void HitTest(CollisionData _collisionData)
        {
            if (_collisionData.HitTest(this))
            {
                if (nodes != null)
                {
                    for (int i = 0; i < 4; ++i )
                    {
                        nodes[i].HitTest(_collisionData);
                    }
                }
            }
        }
        public void AddEnemy(AbsRole _enemy, float _x, float _y, float _size)
        {
            // A role within _size of either center line stays in this node, since it may reach
            // into several children.
            if (nodes != null && !InCenter(_x, _y, _size))
            {
                for (int i = 0; i < 4; ++i)
                {
                    if (nodes[i].InBounds(_x, _y, _size))
                    {
                        // Goes to the first child whose bounds overlap the role, padded by _size.
                        nodes[i].AddEnemy(_enemy, _x, _y, _size);
                        return;
                    }
                }
                return;
            }

            objects.AddObject(_enemy);
        }

        /// <summary>
        /// Overlap test between the square of half-size _size around the point and bounds.
        /// </summary>
        public bool InBounds(float _x, float _y ,float _size)
        {
            if( _x + _size < bounds.x)
            {
                return false;
            }

            if (_x - _size > bounds.z)
            {
                return false;
            }

            if (_y + _size < bounds.y)
            {
                return false;
            }

            if (_y - _size > bounds.w)
            {
                return false;
            }

            return true;
        }

        public bool InCenter(float _x, float _y, float _size)
        {
            // Example: center (0,0), _size 0.5 and a role at (2, 0.3) give |0 - 0.3| < 0.5, so it
            // counts as central.
            if( Mathf.Abs(x - _x) < _size)
            {
                return true;
            }
            if ( Mathf.Abs(y - _y) < _size)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empties every node's objects but keeps the tree structure.
        /// </summary>
        public void Clear()
        {
            objects.Clear();
            if(nodes != null)
            {
                for (int i = 0; i < nodes.Length; ++i)
                {
                    nodes[i].Clear();
                }
            }
        }

        /// <summary>
        /// Sums this node's objects and all descendants' objects recursively.
        /// </summary>
        public int GetObjectCount()
        {
            int num = objects.GetLength();
            if(nodes != null)
            {
                for (int i = 0; i < nodes.Length; ++i)
                {
                    num += nodes[i].GetObjectCount();
                }
            }
            return num;
        }
    }
}
