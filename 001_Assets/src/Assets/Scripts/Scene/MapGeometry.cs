/*
 * Plain data holders for map geometry. They cover grid cells with their blocks, float points,
 * segments, four-corner rectangles, and the result records of the circle-rectangle and
 * line-rectangle intersection tests. None of these holders does any computation itself.
 */
using System.Collections.Generic;
using lib.singleton;
using Assets.Scripts.Scene.Vo;

namespace Assets.Scripts.Scene
{
    public class BlockCeil
    {
        public int x = 0;
        public int y = 0;
        /// <summary>
        /// Created together with the cell, so the list is non-null from the start and can hold
        /// several blocks.
        /// </summary>
        public List<BlockVo> blocks = new List<BlockVo>();
    }

    public class PointF
    {
        public float x;
        public float y;


        /// <summary>
        /// Leaves both coordinates at 0.
        /// </summary>
        public PointF()
        {
        }

        public PointF(float x,float y)
        {
            this.x = x;
            this.y = y;
        }

        public PointF(UnityEngine.Vector2 pos)
        {
            x = pos.x;
            y = pos.y;
        }
    }

    public class LineF
    {
        public PointF start;
        public PointF end;
    }

    public class RectF
    {
        public PointF point1;
        public PointF point2;
        public PointF point3;
        public PointF point4;
    }

    public class CircleIntersectRectangleData
    {
        public bool isIntersect;
        public float offsetX;
        public float offsetY;
    }

    public class LineIntersectRectangleData
    {
        public bool isIntersect;
        public float IntersecX;
        public float IntersecY;
    }
}
